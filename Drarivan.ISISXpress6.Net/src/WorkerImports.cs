/*
 * Declares the entry points of a native scanning library and controls when that library is loaded
 * and released. LoadWorkerDllFromResource has WorkerLoader set the library up from an embedded
 * resource on the first call, counting every successful call; UnloadWorkerDll gives one count back
 * and terminates the loader when the count returns to zero. Both run under one lock on the type,
 * so loading and unloading from different threads are serialized. Going by the signatures,
 * WrkrWorkspaceInit yields a workspace handle that WrkrScanInit takes to yield an ID, and that ID
 * is the first argument of most other imports. Nearly every import returns an int status and
 * passes values back through out parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.IO;

using Drarivan.Loader.Net;

namespace Drarivan.ISISXpressSdk
{
	/// <summary>
	/// Static holder with no instances: the imports, the two name helpers and the load counter all
	/// live on the type, so every caller in the process shares one loaded library.
	/// </summary>
	internal class WorkerImports
	{
		/// <summary>
		/// Passed unchanged as the second argument of WorkerLoaderInitialize, between the library
		/// file name and the resource name.
		/// </summary>
		const string isisGuid = "{6C3153C4-477A-41C9-97F6-2B81E90EC9E0}";

		/// <summary>
		/// Becomes true only after WorkerLoaderInitialize returns without throwing, and is reset
		/// when the count drops to zero. It is read and written only inside the lock on the type.
		/// </summary>
		static bool workerDllLoaded = false;
		/// <summary>
		/// Replaced each time a load starts from the unloaded state. The failure handler asks it
		/// for the extraction path, so it is assigned before anything in the try block can throw.
		/// </summary>
		static WorkerLoader workerLoader;
		/// <summary>
		/// Number of successful LoadWorkerDllFromResource calls not yet matched by UnloadWorkerDll;
		/// the library stays loaded while it is above zero.
		/// </summary>
		static int _instanceCount = 0;
			
		// Wrkr*
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrScanInit(out IntPtr dwID, int dwMode, IntPtr workSpace);
		/// <summary>
		/// The callback is marshalled to a native function pointer, and that pointer does not keep
		/// the managed delegate alive. The caller must hold a reference to pfnDR for as long as the
		/// native side may call it back, or the delegate can be collected first.
		/// </summary>
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrWorkspaceInit(out IntPtr workSpace, string componentName, int controlType, DesignRunProc pfnDR, IntPtr pUser);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrWorkspaceDestroy(IntPtr workSpace);

		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrSetRuntime(IntPtr dwID, int dwMode);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrScanDestroy(IntPtr dwID);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrScanSetNotify(IntPtr dwID, NotifyProc pfnNP, int dwUser);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetDebug(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutDebug(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetErrorLevel(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutErrorLevel(IntPtr dwID, int newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanName(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutScanName(IntPtr dwID, string newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrSetScanName(IntPtr dwID, IntPtr hWnd);
        [DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
        internal static extern int WrkrSetScanNameConnected(IntPtr dwID, IntPtr hWnd);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrLoadPipe(IntPtr dwID);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetUseCompression(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutUseCompression(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrSaveSettings(IntPtr dwID, string szFileName);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrLoadSettings(IntPtr dwID, string szFileName);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrSettingsDialog(IntPtr dwID, int WindowHandle, int SetupOptions);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScannerLoaded(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrScanBatch(IntPtr dwID);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrScanSingle(IntPtr dwID);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrCancel(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrClearScanAheadPages(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetDriverDirectory(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutDriverDirectory(IntPtr dwID, string newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetDriverDirectoryDefault(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanFileName(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutScanFileName(IntPtr dwID, string newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetSaveFileType(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutSaveFileType(IntPtr dwID, int newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanFileDir(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutScanFileDir(IntPtr dwID, string newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanFileRoot(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutScanFileRoot(IntPtr dwID, string newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanFileSchema(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutScanFileSchema(IntPtr dwID, string newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetCreateFile(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutCreateFile(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetUseSchema(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutUseSchema(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanMultiPage(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutScanMultiPage(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetCreateDib(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutCreateDib(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGethDib(IntPtr dwID, out IntPtr pVal, int method);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetFlipDib(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutFlipDib(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetIWidth(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetIHeight(IntPtr dwID, out int pVal);	
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanSetting(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutScanSetting(IntPtr dwID, int newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanChoiceType(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetSettingSupported(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanSettingAscii(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutScanSettingAscii(IntPtr dwID, string newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanSettingLong(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutScanSettingLong(IntPtr dwID, int newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanChoiceMin(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanChoiceMax(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanNumChoices(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrSetListIndex(IntPtr dwID, int newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanChoiceAscii(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanChoiceLong(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetAdvanced(IntPtr dwID, out int pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutAdvanced(IntPtr dwID, int newVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetRational(IntPtr dwID, out int pNumerator, out int pDenominator);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutRational(IntPtr dwID, int Numerator, int Denominator);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetRationalStep(IntPtr dwID, out int pNumerator, out int pDenominator);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetRangeMinimumRational(IntPtr dwID, out int pNumerator, out int pDenominator);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetRangeMaximumRational(IntPtr dwID, out int pNumerator, out int pDenominator);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanChoiceRational(IntPtr dwID, out int pNumerator, out int pDenominator);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanSettingLongDefault(IntPtr dwID, out int pVal, int index);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanSettingAsciiDefault(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetRationalDefault(IntPtr dwID, out int pNumerator, out int pDenominator, int index);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetScanErrorString(IntPtr dwID, out IntPtr pVal);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrSetSolutionName(IntPtr pWrkId, string solutionName);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrSetSolutionKey(IntPtr pWrkId, uint pw0, uint pw1, uint pw2, uint pw3);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrSetOEMLicenseKey(IntPtr pWrkId, string OEMkey);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetEvalMode(IntPtr dwID);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrSetEvalMode(IntPtr dwID, EvaluationChoice mode);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetFirstDriverAndScanner(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetNextDriverAndScanner(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetFirstConnectedDriverAndScanner(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetNextConnectedDriverAndScanner(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetHBitmap(IntPtr dwID, out IntPtr hBitmap); //get windows bitmap
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGethDibXResolutionPels(IntPtr dwId, out int xResolution);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGethDibYResolutionPels(IntPtr dwId, out int yResolution);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGethDibBitDepth(IntPtr dwId, out int bitDepth);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm", CharSet=CharSet.Unicode)]
		internal static extern int WrkrGetDebugLogFile(IntPtr dwId, out IntPtr debugLogPtr);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm", CharSet=CharSet.Unicode)]
		internal static extern int WrkrSetDebugLogFile(IntPtr dwId, string debugLogFile);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrGetUsingNetworkedScanner(IntPtr dwId, [MarshalAs(UnmanagedType.Bool)] out bool usingNetworkedScanner);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrPutUsingNetworkedScanner(IntPtr dwId, [MarshalAs(UnmanagedType.Bool)] bool usingNetworkedScanner);
		[DllImport("Drarivan.ISISXpress6.Common.6.0.1.15.ssm")]
		internal static extern int WrkrUnloadScanner(IntPtr dwId);

		/// <summary>
		/// Must be the same file name as in every DllImport above, because the loader is told to
		/// provide the library under this name.
		/// </summary>
		private static String GetWorkerDllName()
		{
			return "Drarivan.ISISXpress6.Common.6.0.1.15.ssm";
		}

		private static String GetWorkerDllResourceName()
		{
			// Embedded resource names are the namespace, a dot and the file name, so this gives
			// "Drarivan.ISISXpressSdk.Drarivan.ISISXpress6.Common.6.0.1.15.ssm".
			return "Drarivan.ISISXpressSdk" +  "." + "Drarivan.ISISXpress6.Common.6.0.1.15.ssm";
		}
		
		/// <summary>
		/// Must succeed before any Wrkr import is used. On failure it either throws a driver
		/// exception or throws the caught exception again, and in every failing case the count is
		/// back to its value before the call.
		/// </summary>
		internal static void LoadWorkerDllFromResource()
		{
			// Locking on the type object makes a load and an unload on different threads unable to
			// interleave between the flag check and the count change.
			lock(typeof(WorkerImports))
			{
				// Every call counts as one user, even when the library is already loaded, so each
				// successful call must be matched by one UnloadWorkerDll call or the native library
				// is never released. A failed call gives its count back before it throws.
				System.Threading.Interlocked.Increment(ref _instanceCount);
			
				//Load the SSM DLL, if needed.
				try
				{
					// Only the first caller, or the first one after a full unload, creates a
					// loader. Later callers just add to the count.
					if (!workerDllLoaded)
					{
						workerLoader = new WorkerLoader();
						// IntPtr.Size is 8 in a 64-bit process. The exception thrown here falls to
						// the general catch below, which gives back the count, and workerDllLoaded
						// stays false.
						if (IntPtr.Size == 8)
						{
							// Our 32-bit libs are an ease to load error free, their 64-bit versions are not due to dlls and 
							// dependency constraints, so we'll not allow 64-bit since we can't load it.
							throw new PlatformNotSupportedException("ISISXpress doesn't support 64-bit, please target x86 in your application.");
						}

						// The arguments are the library file name, the GUID and the resource name,
						// in that order.
						workerLoader.WorkerLoaderInitialize(GetWorkerDllName(), isisGuid, GetWorkerDllResourceName());
						
						// Set last, so any throw above leaves the flag false and the next call
						// tries the whole setup again.
						workerDllLoaded = true;
					}
				}
				catch (WorkerLoaderException e)
				{
					// Undoes the increment made at the start of the method.
					System.Threading.Interlocked.Decrement(ref _instanceCount);
					// If the extracted file is on disk, extraction succeeded and initialisation
					// failed after it, so a driver exception pointing at missing dependency files
					// is thrown. Otherwise the loader's own exception is thrown again.
					if (File.Exists(workerLoader.GetExtractionNameAndPath()))
					{
						throw new IsisDriverException("Could not initialize ISIS Xpress, please ensure the PixTools dependency files have been properly installed on this machine, please seee \"Distributing ISIS Xpress\" in the help file for more details.");
					}
					else
					{
						throw e;
					}
				}
				catch (Exception e)
				{
					//Any other type of exception, just pass it along.
					System.Threading.Interlocked.Decrement(ref _instanceCount);
					throw e;
				}
			}
		}
		
		/// <summary>
		/// Each call matches one successful load. It terminates the loader only when the count
		/// comes back to zero.
		/// </summary>
		internal static void UnloadWorkerDll()
		{
			lock(typeof(WorkerImports))
			{
				// When nothing is loaded, the count is left alone and the call does nothing.
				if (workerDllLoaded)
				{
					// Example: two loads bring the count to 2. The first unload brings it to 1 and
					// the library stays. The second brings it to 0, which terminates the loader.
					if (System.Threading.Interlocked.Decrement(ref _instanceCount) == 0)
					{
						// Terminated before the flag is cleared, under the lock, so no load can
						// see false while the old loader is still active.
						workerLoader.WorkerLoaderTerminate();
						workerDllLoaded = false;
					}
				}
			}
		}

		/// <summary>
		/// The bool result is marshalled as a 4-byte BOOL, the default for delegate return values.
		/// </summary>
		internal delegate bool DesignRunProc(IntPtr dwID);
		/// <summary>
		/// Matches the notification callback signature: the ID, a message code and one int of data,
		/// returning an int to native code.
		/// </summary>
		internal delegate int NotifyProc(IntPtr dwID, int dwMsg, int dwData);
	}
}
