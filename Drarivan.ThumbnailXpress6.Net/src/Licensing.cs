using System;
using System.Text;
using System.Reflection;
using System.IO;

namespace Drarivan.ThumbnailXpressSdk {
	/// <summary>
	/// Holds license settings for one native worker instance. The PDF settings only work after
	/// AccessPdfXpress has loaded the PDF library.
	/// </summary>
	public class Licensing {
		internal int pdfXpressVersionUsed;
		/// <summary>
		/// Stays null until LoadPdfXpress succeeds. The PDF setters test this field to decide
		/// whether AccessPdfXpress has run.
		/// </summary>
		private object/*PDFXpress*/ objWinFormsPDFXpress = null;
		private IntPtr WorkerId = IntPtr.Zero;
		internal const int SN_MAX_SIZE = 256;

		internal Licensing(System.IntPtr instanceId) {
			WorkerId = instanceId;
		}

		/// <summary>
		/// This method is used to assign a Solution Name. No properties or methods will execute until the
		/// SolutionName has been properly assigned. If the SolutionName is invalid, a ThumbnailXpressException
		/// will be thrown when the first call is made against any ThumbnailXpress method or property.
		/// </summary>
		/// <param name="solutionName">A string to identify the license being used.</param>
		public void SetSolutionName(string solutionName) {
			WorkerImports.TN_SetSolutionName(WorkerId, solutionName);
		}

		/// <summary>
		/// This method is used to assign a Solution Key. No properties or methods will execute until the
		/// SolutionKey has been properly assigned. If the SolutionKey is invalid, a ThumbnailXpressException
		/// will be thrown when the first call is made against any ThumbnailXpress method or property.
		/// </summary>
		/// <param name="key1">Part 1 of the key.</param>
		/// <param name="key2">Part 2 of the key.</param>
		/// <param name="key3">Part 3 of the key.</param>
		/// <param name="key4">Part 4 of the key.</param>
		public void SetSolutionKey(long key1, long key2, long key3, long key4) {
			// Each key part must fit in 32 bits: values from Int32.MinValue to UInt32.MaxValue are
			// accepted. A negative part is passed as its two's-complement bit pattern, so -1
			// reaches the worker as 0xFFFFFFFF, the same as 4294967295.
			if (key1 < 0) {
				if (key1 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key1", "Please use a supplied solution key.");
			} else
				if (key1 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key1", "Please use a supplied solution key.");

			if (key2 < 0) {
				if (key2 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key2", "Please use a supplied solution key.");
			} else
				if (key2 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key2", "Please use a supplied solution key.");

			if (key3 < 0) {
				if (key3 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key3", "Please use a supplied solution key.");
			} else
				if (key3 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key3", "Please use a supplied solution key.");

			if (key4 < 0) {
				if (key4 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key4", "Please use a supplied solution key.");
			} else
				if (key4 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key4", "Please use a supplied solution key.");

			// The casts cannot lose bits here because every part has already been range-checked
			// above.
			WorkerImports.TN_SetSolutionKey(WorkerId, (uint)key1, (uint)key2, (uint)key3, (uint)key4);
		}

		/// <summary>
		/// This method is used to assign an OEM Key. No properties or methods will execute until the
		/// OEMKey has been properly assigned. If the OEMKey is invalid, a ThumbnailXpressException
		/// will be thrown when the first call is made against any ThumbnailXpress method or property.
		/// </summary>
		/// <param name="oemKey">The OEM license key.</param>
		public void SetOEMLicenseKey(string oemKey) {
			WorkerImports.TN_SetOEMLicenseKey(WorkerId, oemKey);
		}

		/// <summary>
		/// Enumerated value indicating if evaluation mode is in effect.
		/// </summary>
		/// <value>Set to either evaluation method: popup trial (or licensing) dialog or watermark.</value>
		public EvaluationMode EvaluationMode {
			get {
				// The switch below maps only 0 and 1. Any other value from the worker falls
				// through, and TrialDialog is returned.
				int WrappedEvalMode = 0;
				EvaluationMode ReturnEvalMode = EvaluationMode.TrialDialog;
				WorkerImports.TN_GetEvalMode(WorkerId, out WrappedEvalMode);
				try {
					switch (WrappedEvalMode) {
						case 0 : ReturnEvalMode = EvaluationMode.TrialDialog; break;
						case 1 : ReturnEvalMode = EvaluationMode.Watermark ; break;
					}
					return ReturnEvalMode;
				} catch (Exception) {
					throw ErrorHandler.HandleLibraryError(InternalConstants.TN_ERROR_INVALID_PARAMETER, "Invalid evaluation mode value.");
				}
			}
			set {
				// The cast relies on the enum's numeric values matching the worker's codes, which
				// the getter reads back as 0 and 1.
				WorkerImports.TN_SetEvalMode(WorkerId, (int)value);
			}
		}

		/// <summary>
		/// This method is used to assign a Solution Name. No properties or methods will execute until the
		/// SolutionName has been properly assigned. If the SolutionName is invalid, a ThumbnailXpressException
		/// will be thrown when the first call is made against any ThumbnailXpress method or property.
		/// </summary>
		/// <param name="solutionName">A string to identify the license being used.</param>
		public void SetIXSolutionName(string solutionName) {
			WorkerImports.TN_SetIXSolutionName(WorkerId, solutionName);
		}

		/// <summary>
		/// This method is used to assign a Solution Key. No properties or methods will execute until the
		/// SolutionKey has been properly assigned. If the SolutionKey is invalid, a ThumbnailXpressException
		/// will be thrown when the first call is made against any ThumbnailXpress method or property.
		/// </summary>
		/// <param name="key1">Part 1 of the key.</param>
		/// <param name="key2">Part 2 of the key.</param>
		/// <param name="key3">Part 3 of the key.</param>
		/// <param name="key4">Part 4 of the key.</param>
		public void SetIXSolutionKey(long key1, long key2, long key3, long key4) {
			// This uses the same 32-bit range rule as SetSolutionKey, but applies it to the image
			// library key.
			if (key1 < 0) {
				if (key1 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key1", "Please use a supplied solution key.");
			} else
				if (key1 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key1", "Please use a supplied solution key.");

			if (key2 < 0) {
				if (key2 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key2", "Please use a supplied solution key.");
			} else
				if (key2 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key2", "Please use a supplied solution key.");

			if (key3 < 0) {
				if (key3 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key3", "Please use a supplied solution key.");
			} else
				if (key3 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key3", "Please use a supplied solution key.");

			if (key4 < 0) {
				if (key4 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key4", "Please use a supplied solution key.");
			} else
				if (key4 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key4", "Please use a supplied solution key.");

			WorkerImports.TN_SetIXSolutionKey(WorkerId, (uint)key1, (uint)key2, (uint)key3, (uint)key4);
		}

		/// <summary>
		/// This method is used to assign an OEM Key. No properties or methods will execute until the
		/// OEMKey has been properly assigned. If the OEMKey is invalid, a ThumbnailXpressException
		/// will be thrown when the first call is made against any ThumbnailXpress method or property.
		/// </summary>
		/// <param name="oemKey">The OEM license key.</param>
		public void SetIXOEMLicenseKey(string oemKey) {
			WorkerImports.TN_SetIXOEMLicenseKey(WorkerId, oemKey);
		}

		/// <summary>
		/// This method is used to assign a Solution Name. No properties or methods will execute until the
		/// SolutionName has been properly assigned. If the SolutionName is invalid, a ThumbnailXpressException
		/// will be thrown when the first call is made against any ThumbnailXpress method or property.
		/// </summary>
		/// <param name="solutionName">A string to identify the license being used.</param>
		public void SetPDFXSolutionName(string solutionName) {
			// The PDF key calls are refused until the PDF library has been loaded and bound to the
			// worker.
			if (objWinFormsPDFXpress == null) {
				throw ErrorHandler.HandleLibraryError("AccessPdfXpress() must be successfully called before calling SetPDFXSolutionName().");
			}
			WorkerImports.TN_SetPDFXSolutionName(WorkerId, solutionName);
		}

		/// <summary>
		/// This method is used to assign a Solution Key. No properties or methods will execute until the
		/// SolutionKey has been properly assigned. If the SolutionKey is invalid, a ThumbnailXpressException
		/// will be thrown when the first call is made against any ThumbnailXpress method or property.
		/// </summary>
		/// <param name="key1">Part 1 of the key.</param>
		/// <param name="key2">Part 2 of the key.</param>
		/// <param name="key3">Part 3 of the key.</param>
		/// <param name="key4">Part 4 of the key.</param>
		public void SetPDFXSolutionKey(long key1, long key2, long key3, long key4) {
			if (objWinFormsPDFXpress == null) {
				throw ErrorHandler.HandleLibraryError("AccessPdfXpress() must be successfully called before calling SetPDFXSolutionKey().");
			}
			if (key1 < 0) {
				if (key1 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key1", "Please use a supplied solution key.");
			} else
				if (key1 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key1", "Please use a supplied solution key.");

			if (key2 < 0) {
				if (key2 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key2", "Please use a supplied solution key.");
			} else
				if (key2 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key2", "Please use a supplied solution key.");

			if (key3 < 0) {
				if (key3 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key3", "Please use a supplied solution key.");
			} else
				if (key3 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key3", "Please use a supplied solution key.");

			if (key4 < 0) {
				if (key4 < Int32.MinValue)
					throw new ArgumentOutOfRangeException("key4", "Please use a supplied solution key.");
			} else
				if (key4 > UInt32.MaxValue)
					throw new ArgumentOutOfRangeException("key4", "Please use a supplied solution key.");

			WorkerImports.TN_SetPDFXSolutionKey(WorkerId, (uint)key1, (uint)key2, (uint)key3, (uint)key4);
		}

		/// <summary>
		/// This method is used to assign an OEM Key. No properties or methods will execute until the
		/// OEMKey has been properly assigned. If the OEMKey is invalid, a ThumbnailXpressException
		/// will be thrown when the first call is made against any ThumbnailXpress method or property.
		/// </summary>
		/// <param name="oemKey">The OEM license key.</param>
		public void SetPDFXOEMLicenseKey(string oemKey) {
			if (objWinFormsPDFXpress == null) {
				throw ErrorHandler.HandleLibraryError("AccessPdfXpress() must be successfully called before calling SetPDFXOEMLicenseKey().");
			}
			WorkerImports.TN_SetPDFXOEMLicenseKey(WorkerId, oemKey);
		}

		/// <summary>
		/// This method is used to begin using the PDF Xpress licensing.
		/// </summary>
		public void AccessPdfXpress(int majorVersion) {
			AccessPdfXpress(majorVersion, string.Empty, string.Empty);
		}
		/// <summary>
		/// This method is used to begin using the PDF Xpress licensing.
		/// </summary>
		/// <param name="majorVersion">Major version number of Drarivan.PdfXpress.Net.dll.</param>
		/// <param name="fontFolder">Location where the required font mapping files are stored (ie: "C:\Program Files\Drarivan\PDFXpressSDK6\NET\fontUrwDemo").</param>
		/// <param name="cmapFolder">Location where the font CMap data files are stored (ie: "C:\Program Files\Drarivan\PDFXpressSDK6\NET\fontData").</param>
		public void AccessPdfXpress(int majorVersion, string fontFolder, string cmapFolder) {
			// Versions below 5 are rejected before any assembly load is attempted.
			if (majorVersion < 5) {
				throw new ArgumentException("Only versions 5 or greater are supported at this time.");
			}

			LoadPdfXpress(majorVersion, fontFolder, cmapFolder);
			// The version is recorded only after LoadPdfXpress returns without throwing.
			pdfXpressVersionUsed = majorVersion;
		}


		/// <summary>
		/// This runs only once per instance. While the object is set, later calls skip loading,
		/// even if a different major version is passed.
		/// </summary>
		private void LoadPdfXpress(int majorVersion, string FontFolder, string CMapFolder) {
			string className = "Drarivan.PdfXpressSdk.PdfXpress";
			// The assembly name includes the version number. For example, version 6 gives
			// "Drarivan.PdfXpress6.Net".
			string assemblyName = "Drarivan.PdfXpress" + majorVersion + ".Net";

			if (objWinFormsPDFXpress == null) {
				Assembly pdfXpressSDK;
				try {
					pdfXpressSDK = Assembly.Load(assemblyName + ", Culture=\"\", PublicKeyToken=80d669b8b606a2da");
					objWinFormsPDFXpress = pdfXpressSDK.CreateInstance(className);
				} catch (FileNotFoundException) {
					throw ErrorHandler.HandleLibraryError("Error, cannot find " + assemblyName + ".dll");
				} catch (Exception e) {
					StringBuilder errorBuilder = new StringBuilder(1024);
					errorBuilder.Append("Error, exception occurred attempting to find, load, or instantiate " + className + ". Description = ");
					errorBuilder.Append(e.ToString());
					throw ErrorHandler.HandleLibraryError(errorBuilder.ToString());
				}

				// The value of the library's "Worker" property is passed to the native worker as a
				// string. This lets the native worker attach to that PDF instance.
				StringBuilder workerIdString = new StringBuilder(260);
				bool foundIt = false;
				object objValue;
				try {
					foreach (PropertyInfo pinfo in objWinFormsPDFXpress.GetType().GetProperties()) {
						if (pinfo.Name == "Worker") {
							objValue = pinfo.GetValue(objWinFormsPDFXpress, null);
							workerIdString.Append(objValue.ToString());
							foundIt = true;
							break;
						}
					}
				} catch (Exception e) {
					// The field is reset to null on each failure path. This keeps the PDF setters
					// locked and lets a later call retry the load.
					objWinFormsPDFXpress = null;
					StringBuilder errorBuilder = new StringBuilder(1024);
					errorBuilder.Append("Error, exception occurred attempting to find or retrieve a value from the PDFXpress 'Worker' property in " + className + ". Description = ");
					errorBuilder.Append(e.ToString());
					throw ErrorHandler.HandleLibraryError(errorBuilder.ToString());
				}

				if (!foundIt) {
					objWinFormsPDFXpress = null;
					throw ErrorHandler.HandleLibraryError("Error, cannot find PDFXpress 'Worker' property in " + className);
				}
				ErrorInfo errorInfo = new ErrorInfo();
				// FontFolder and CMapFolder must not be null, because ToString is called on them.
				// The one-argument overload passes empty strings.
				int ret = WorkerImports.TN_SetPDFWorkerDLL(WorkerId, workerIdString.ToString(), FontFolder.ToString(), CMapFolder.ToString(), 0, majorVersion, errorInfo, IntPtr.Zero);
				// Keeps this object alive until the native call has returned.
				GC.KeepAlive(this);
				if (ret == 0) {
					objWinFormsPDFXpress = null;
					throw ErrorHandler.HandleLibraryError(errorInfo);
				}
			}
		}


		/// <summary>
		/// Forces the SDK to use PdfXpress to open only files with extensions .pdf, .ps or .prn.
		/// </summary>
		/// <value>Set to True if you want PdfXpress to be the only method used to read PDF files.</value>
		public bool UsePdfXpressForPDFsOnly {
			get {
				int iRet = 0;
				bool bUsePdfXpressForPDFsOnly = false;
				iRet = WorkerImports.TN_GetUsePdfXpressForPDFsOnly(WorkerId, out bUsePdfXpressForPDFsOnly);
				GC.KeepAlive(this);
				if (0 == iRet) {
					throw ErrorHandler.HandleLibraryError("Get UsePdfXpressForPDFsOnly failed.");
				}
				return bUsePdfXpressForPDFsOnly;
			}
			set {
				// Reading this property needs no PDF library, but setting it does.
				if (objWinFormsPDFXpress == null) {
					throw ErrorHandler.HandleLibraryError("AccessPdfXpress() must be successfully called before setting UsePdfXpressForPDFsOnly.");
				}
				int iRet = 0;
				ErrorInfo errorInfo = new ErrorInfo();
				iRet = WorkerImports.TN_SetUsePdfXpressForPDFsOnly(WorkerId, value);
				GC.KeepAlive(this);
				if (0 == iRet) {
					throw ErrorHandler.HandleLibraryError(errorInfo);
				}
			}
		}
	}
}
