/*
 * Shows a Loading form on its own thread with its own message loop, started once when the class is
 * first used. Show, Hide and Dispose pass requests to that form under one shared lock.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Drarivan.ULF.LicenseManager.Dialogs
{
	/// <summary>
	/// Encapsulation of the Loading form.
	/// </summary>
	public sealed class LoadingSingleton : IDisposable
	{
		private static LoadingSingleton instance;
		private Thread formThread;
		private object formSync = new object();
		private Loading form = new Loading();

		private LoadingSingleton()
		{
			formThread = new Thread(new ParameterizedThreadStart(LoadingProc));
			// The instance is passed as the thread argument so that the static LoadingProc can
			// reach the form, which the field initializer has already built.
			formThread.Start(this);
		}

		private static void LoadingProc(object state)
		{
			LoadingSingleton lsInstance = state as LoadingSingleton;
			// Application.Run blocks this thread while it runs the form's message loop.
			Application.Run(lsInstance.form);
		}

		static LoadingSingleton()
		{
			instance = new LoadingSingleton();
		}

		/// <summary>
		/// Get instance.
		/// </summary>
		public static LoadingSingleton Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Show.
		/// </summary>
		public void Show()
		{
			lock(formSync)
			{
				form.NotifyDelayShow();
			}
		}

		/// <summary>
		/// Hide.
		/// </summary>
		public void Hide()
		{
			lock(formSync)
			{
				form.NotifyHide();
			}
		}

		/// <summary>
		/// Dispose.
		/// </summary>
		public void Dispose()
		{
			lock(formSync)
			{
				form.NotifyClose();
			}
			GC.SuppressFinalize(this);
		}
	}
}
