using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Drarivan.PrintProSdk
{
	/// <summary>
	/// The PrintPro workspace: one native worker, with its licensing and debug settings. Every
	/// <see cref="Printer"/>, <see cref="PrintJob"/> and <see cref="PrintPreviewJob"/> starts from one.
	/// </summary>
	public class PrintPro : IDisposable
	{
		/// <summary>
		/// The worker library that every import in WorkerImports binds to; it is the file this
		/// assembly's WorkerName names.
		/// </summary>
		internal const string PrintProWorkerDLL = Drarivan.Common.WorkerName.workerDLL;

		private const int CONTROL_TYPE_DOTNET = 0;

		/// <summary>
		/// The id of this workspace's native worker, the first argument of every PP_ call. It is a
		/// field because PP_WrkrInit and PP_FreeWorkspace take it by reference, and it is zero
		/// once the workspace is disposed.
		/// </summary>
		internal IntPtr _worker = IntPtr.Zero;

		/// <summary>
		/// The worker keeps a pointer to this delegate, so it is held here for as long as the
		/// worker lives.
		/// </summary>
		private WorkerImports.DesignRunProc _designRun;
		private Licensing _licensing;
		private bool _disposed = false;

		/// <summary>
		/// Pixel layouts that PP_PixelDataToDib accepts. The names are those of the GDI+ pixel
		/// formats they stand for; bitsPerPixel gives the depth, so the value tells layouts of the
		/// same depth apart.
		/// </summary>
		internal enum BitmapToDibPixelFormat
		{
			Format1bppIndexed,
			Format4bppIndexed,
			Format8bppIndexed,
			Format16bppRgb555,
			Format16bppRgb565,
			Format16bppArgb1555,
			Format24bppRgb,
			Format32bppRgb,
			Format32bppArgb,
			Format32bppPArgb
		}

		/// <summary>
		/// Creates a workspace: takes one reference on the worker library and creates a worker on
		/// it, with the default printer selected.
		/// </summary>
		public PrintPro()
		{
			// Each workspace holds one reference on the library, given back in Dispose.
			WorkerImports.LoadWorkerDllFromResource();
			_designRun = new WorkerImports.DesignRunProc(OnDesignRun);
			try
			{
				ErrorHandler.HandleError(IntPtr.Zero, WorkerImports.PP_WrkrInit(out _worker,
					typeof(PrintPro).Assembly.Location, CONTROL_TYPE_DOTNET, _designRun, IntPtr.Zero));
			}
			catch (Exception)
			{
				// Without a worker there is nothing to dispose, so the reference is given back here.
				WorkerImports.UnloadWorkerDll();
				throw;
			}
			// Licensing copies the worker id, so it is made only once the worker exists.
			_licensing = new Licensing(_worker);
		}

		/// <summary>
		/// Answers the worker's question whether it runs in a designer: a workspace never does.
		/// </summary>
		private bool OnDesignRun(int dwID)
		{
			return false;
		}

		/// <summary>
		/// Gets the licensing settings of this workspace.
		/// </summary>
		public Licensing Licensing
		{
			get { return _licensing; }
		}

		/// <summary>
		/// Gets or sets whether the worker writes a debug log.
		/// </summary>
		public bool Debug
		{
			get
			{
				bool debug;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetDebug(_worker, out debug));
				return debug;
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetDebug(_worker, value)); }
		}

		/// <summary>
		/// Gets or sets the file the debug log is written to.
		/// </summary>
		public string DebugLogFile
		{
			get
			{
				string fileName;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetDebugLogFile(_worker, out fileName));
				return fileName;
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetDebugLogFile(_worker, value)); }
		}

		/// <summary>
		/// Gets or sets how much the debug log records.
		/// </summary>
		public DebugErrorLevel DebugErrorLevel
		{
			get
			{
				DebugErrorLevel level;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetErrorLevel(_worker, out level));
				return level;
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetErrorLevel(_worker, value)); }
		}

		/// <summary>
		/// Gets the printers installed on the host. Each Printer the collection creates carries
		/// this workspace's licensing and debug settings as they are now.
		/// </summary>
		public PrinterCollection Printers
		{
			get
			{
				return new PrinterCollection(_worker, _licensing._code1, _licensing._code2, _licensing._code3, _licensing._code4,
					_licensing._solutionName, _licensing._oemKey, DebugLogFile, DebugErrorLevel, Debug, _licensing.EvaluationMode);
			}
		}

		/// <summary>
		/// Frees the worker and gives back this workspace's reference on the worker library. A
		/// job disposes its workspace after its printer has, so a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if (!_disposed)
			{
				_disposed = true;
				WorkerImports.PP_FreeWorkspace(ref _worker);
				_worker = IntPtr.Zero;
				WorkerImports.UnloadWorkerDll();
			}
		}

		/// <summary>
		/// Copies the pixels of the bitmap into a new DIB made by the worker; the caller destroys
		/// it with DestroyDibObtainedFromImage.
		/// </summary>
		internal static IntPtr GetDibFromBitmap(IntPtr worker, Bitmap bitmap)
		{
			string formatName = bitmap.PixelFormat.ToString();
			if (!Enum.IsDefined(typeof(BitmapToDibPixelFormat), formatName))
			{
				throw new ArgumentException(Resources.CannotConvertPixelFormat, "bitmap");
			}
			BitmapToDibPixelFormat pixelFormat = (BitmapToDibPixelFormat)Enum.Parse(typeof(BitmapToDibPixelFormat), formatName);

			// Indexed pixels are only meaningful with their palette, passed as ARGB values.
			int[] palette = null;
			if ((bitmap.PixelFormat & PixelFormat.Indexed) != 0)
			{
				Color[] entries = bitmap.Palette.Entries;
				palette = new int[entries.Length];
				for (int i = 0; i < entries.Length; i++)
				{
					palette[i] = entries[i].ToArgb();
				}
			}

			IntPtr hDib = IntPtr.Zero;
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
			try
			{
				ErrorHandler.HandleError(worker, WorkerImports.PP_PixelDataToDib(data.Scan0, data.Width, data.Height, data.Stride,
					(uint)Image.GetPixelFormatSize(bitmap.PixelFormat), palette, palette == null ? 0 : (uint)palette.Length,
					pixelFormat, out hDib));
			}
			finally
			{
				bitmap.UnlockBits(data);
			}
			return hDib;
		}

		/// <summary>
		/// As GetDibFromBitmap; an image that is not a bitmap (a metafile) is first drawn into a
		/// bitmap of its own width and height.
		/// </summary>
		internal static IntPtr GetDibFromImage(IntPtr worker, Image image)
		{
			Bitmap bitmap = image as Bitmap;
			if (bitmap != null)
			{
				return GetDibFromBitmap(worker, bitmap);
			}

			using (bitmap = new Bitmap(image.Width, image.Height))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.DrawImage(image, 0, 0, image.Width, image.Height);
				}
				return GetDibFromBitmap(worker, bitmap);
			}
		}

		/// <summary>
		/// Destroys a DIB made by GetDibFromBitmap or GetDibFromImage and zeroes the handle. It is
		/// called on error paths before the error is rethrown, so its own result is not checked.
		/// </summary>
		internal static void DestroyDibObtainedFromImage(IntPtr worker, ref IntPtr hDib)
		{
			WorkerImports.PP_DestroyDib(ref hDib);
			hDib = IntPtr.Zero;
		}
	}
}
