using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drarivan.ULF.LicenseManager.Dialogs
{
	/// <summary>
	/// The wait window of web calls. It runs its own message loop on LoadingSingleton's thread and
	/// stays hidden until a call has lasted a moment; the Notify methods may be called from any
	/// thread, also before its window exists.
	/// </summary>
	public class Loading : Form
	{
		private object sync = new object();
		private bool started;
		private bool showWanted;
		private bool closeWanted;
		private bool closed;
		private System.Threading.Timer delayTimer;

		public Loading()
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.Font = new Font("Segoe UI", 9F);
			label.Text = "Contacting the Drarivan License Server, please wait...";
			label.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(label);
			ClientSize = new Size(320, 70);
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Drarivan License Manager";
			TopMost = true;
			delayTimer = new System.Threading.Timer(delegate { Post(true); });
		}

		public void NotifyDelayShow()
		{
			Notify(true, false);
		}

		public void NotifyHide()
		{
			Notify(false, false);
		}

		public void NotifyClose()
		{
			Notify(false, true);
		}

		private void Notify(bool show, bool close)
		{
			lock (sync)
			{
				if (closeWanted)
				{
					return;
				}
				showWanted = show;
				closeWanted = close;
			}
			Post(false);
		}

		/// <summary>
		/// Applies the wanted state on the form's thread, once its window exists and until it is
		/// closed.
		/// </summary>
		private void Post(bool delayPassed)
		{
			lock (sync)
			{
				if (started && !closed)
				{
					BeginInvoke(new MethodInvoker(delegate { Apply(delayPassed); }));
				}
			}
		}

		/// <summary>
		/// On the form's thread: closes, hides, or shows once the delay has passed.
		/// </summary>
		private void Apply(bool delayPassed)
		{
			bool show, close;
			lock (sync)
			{
				show = showWanted;
				close = closeWanted;
			}
			if (close)
			{
				lock (sync)
				{
					closed = true;
				}
				Close();
			}
			else if (!show)
			{
				delayTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				Hide();
			}
			else if (delayPassed)
			{
				Show();
			}
			else if (!Visible)
			{
				delayTimer.Change(500, System.Threading.Timeout.Infinite);
			}
		}

		/// <summary>
		/// The first call, from Application.Run, creates the window but keeps it hidden.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			if (!started)
			{
				CreateHandle();
				lock (sync)
				{
					started = true;
				}
				Post(false);
				value = false;
			}
			base.SetVisibleCore(value);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				delayTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
