/*
 * Declares the entry points of one native worker library and manages loading and unloading it,
 * with a count kept per AppDomain. Every import names the same file, built from a fixed prefix,
 * the version constant and the extension constant. LoadWorkerDllFromResource hands that same name,
 * a GUID and an embedded-resource name to a WorkerLoader; UnloadWorkerDll lets the loader go. Each
 * successful load call must be paired with one unload call. Both methods lock on the WorkerImports
 * type, so the count, the loaded flag and the shared loader change together. Nearly every import
 * returns an int status and hands results back through out parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Drarivan.Loader.Net;
using System.IO;
namespace Drarivan.ISISXpressSdk
{
	/// <summary>
	/// This is the main wrapper class used to call into the ISS worker .dll file
	/// that provides all of the ISS functionality.
	/// </summary>
	internal class WorkerImports
	{
		/// <summary>
		/// When passed to WrkrWorkspaceInit, this delegate becomes a native function pointer. The
		/// marshaller keeps it alive only for the duration of that call, so if native code keeps
		/// the pointer, the caller must hold its own reference to the delegate.
		/// </summary>
		internal delegate bool DesignRunProc(IntPtr dwID);
		/// <summary>
		/// Passed to WrkrScanSetNotify together with an int user value, under the same rule on
		/// keeping the delegate referenced while native code may call it.
		/// </summary>
		internal delegate int NotifyProc(IntPtr dwID, int dwMsg, int dwData);

		/// <summary>
		/// This constant and dllExtension must be const, because attribute arguments must be
		/// compile-time constants. Changing either one renames the import target and, through
		/// GetWorkerDllName, the name given to the loader at the same time.
		/// </summary>
		private const string isisDllVersion = "7.4.0.25";
		private const string dllExtension = ".ssm";

		//This is the appDomain-wide unique GUID that we use for locking/unlocking the dll resources
		private const string isisGuid = "{7C4856E1-97EF-4E78-AA1C-299A69354D37}";

		/// <summary>
		/// Replaced only when a real load starts. The failure handler in LoadWorkerDllFromResource
		/// and the final UnloadWorkerDll both read it.
		/// </summary>
		private static WorkerLoader workerLoader;
		/// <summary>
		/// Set only after WorkerLoaderInitialize returns without throwing, and cleared only when
		/// the count reaches zero on unload.
		/// </summary>
		private static bool workerDllLoaded = false;
		// Counter of WorkerLoaders in use within an AppDomain
		private static int _instanceCount;

		// These are the calls used to call into the worker .dll
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrScanInit(out IntPtr dwID, int dwMode, IntPtr workSpace);

		/// <summary>
		/// The workspace comes back through the out parameter. pfnDR and pUser pass straight
		/// through to native code.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrWorkspaceInit(out IntPtr workSpace, string componentName, int controlType,
													 DesignRunProc pfnDR, IntPtr pUser);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrWorkspaceDestroy(IntPtr workSpace);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSetRuntime(IntPtr dwID, int dwMode);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrScanDestroy(IntPtr dwID);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrScanSetNotify(IntPtr dwID, NotifyProc pfnNP, int dwUser);

		/// <summary>
		/// MarshalAs(UnmanagedType.Bool) marshals these flags as a 4-byte Win32 BOOL: zero is false
		/// and any nonzero value is true.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetDebug(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutDebug(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetErrorLevel(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutErrorLevel(IntPtr dwID, int newVal);

		/// <summary>
		/// Text getters declared with out IntPtr get only a raw native pointer. The marshaller
		/// neither converts nor frees it, so reading the text and handling its lifetime fall to the
		/// caller.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanName(IntPtr dwID, out IntPtr pVal);

		/// <summary>
		/// No CharSet is set on this or most other imports, so string arguments are marshalled as
		/// ANSI by default. Only the debug-log-file imports ask for Unicode.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutScanName(IntPtr dwID, string newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSetScanName(IntPtr dwID, IntPtr hWnd);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSetScanNameConnected(IntPtr dwID, IntPtr hWnd);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrLoadPipe(IntPtr dwID);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetUseCompression(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutUseCompression(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSaveSettings(IntPtr dwID, string szFileName);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrLoadSettings(IntPtr dwID, string szFileName);

		/// <summary>
		/// The window handle and options are declared as Int32, which matches the 32-bit-only
		/// restriction enforced when the library is loaded.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSettingsDialog(IntPtr dwID, Int32 WindowHandle, Int32 SetupOptions);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScannerLoaded(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrScanBatch(IntPtr dwID);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrScanSingle(IntPtr dwID);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrCancel(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrClearScanAheadPages(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetDriverDirectory(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutDriverDirectory(IntPtr dwID, string newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetDriverDirectoryDefault(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanFileName(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutScanFileName(IntPtr dwID, string newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetSaveFileType(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutSaveFileType(IntPtr dwID, int newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanFileDir(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutScanFileDir(IntPtr dwID, string newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanFileRoot(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutScanFileRoot(IntPtr dwID, string newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanFileSchema(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutScanFileSchema(IntPtr dwID, string newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetCreateFile(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutCreateFile(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetUseSchema(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutUseSchema(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanMultiPage(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutScanMultiPage(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetCreateDib(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutCreateDib(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);

		/// <summary>
		/// Returns the image handle as a raw pointer. The method argument is passed through without
		/// being checked.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGethDib(IntPtr dwID, out IntPtr pVal, int method);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetFlipDib(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutFlipDib(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetIWidth(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetIHeight(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanSetting(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutScanSetting(IntPtr dwID, int newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanChoiceType(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetSettingSupported(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanSettingAscii(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutScanSettingAscii(IntPtr dwID, string newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanSettingLong(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutScanSettingLong(IntPtr dwID, int newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanChoiceMin(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanChoiceMax(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanNumChoices(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSetListIndex(IntPtr dwID, int newVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanChoiceAscii(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanChoiceLong(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetAdvanced(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutAdvanced(IntPtr dwID, int newVal);

		/// <summary>
		/// A rational value travels as two ints. For example, one half goes in as Numerator 1 and
		/// Denominator 2, and the getters fill the same pair of out ints.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetRational(IntPtr dwID, out int pNumerator, out int pDenominator);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutRational(IntPtr dwID, int Numerator, int Denominator);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetRationalStep(IntPtr dwID, out int pNumerator, out int pDenominator);
		
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetRangeMinimumRational(IntPtr dwID, out int pNumerator, out int pDenominator);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetRangeMaximumRational(IntPtr dwID, out int pNumerator, out int pDenominator);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanChoiceRational(IntPtr dwID, out int pNumerator, out int pDenominator);

		/// <summary>
		/// Unlike the plain getters, this default getter and WrkrGetRationalDefault also take an
		/// index, which is passed through unchanged.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanSettingLongDefault(IntPtr dwID, out int pVal, int index);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanSettingAsciiDefault(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetRationalDefault(IntPtr dwID, out int pNumerator, out int pDenominator, int index);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetScanErrorString(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSetSolutionName(IntPtr pWrkId, string solutionName);

		/// <summary>
		/// The key is passed as four separate 32-bit unsigned words, in the order given.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSetSolutionKey(IntPtr pWrkId, uint pw0, uint pw1, uint pw2, uint pw3);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSetOEMLicenseKey(IntPtr pWrkId, string OEMkey);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetEvalMode(IntPtr dwID);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrSetEvalMode(IntPtr dwID, EvaluationChoice mode);

		/// <summary>
		/// Each call in this family returns two raw pointers, one for the driver and one for the
		/// scanner model, with the same caller-side handling as the other IntPtr text getters.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetFirstDriverAndScanner(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetNextDriverAndScanner(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetFirstConnectedDriverAndScanner(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetNextConnectedDriverAndScanner(IntPtr dwID, out IntPtr driverPtr, out IntPtr scannerModelPtr);

		/// <summary>
		/// Returns a bitmap handle as a raw pointer. Nothing on the managed side owns or releases
		/// it.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetHBitmap(IntPtr dwID, out IntPtr hBitmap);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGethDibXResolutionPels(IntPtr dwId, out int xResolution);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGethDibYResolutionPels(IntPtr dwId, out int yResolution);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGethDibBitDepth(IntPtr dwId, out int bitDepth);
		
		/// <summary>
		/// CharSet.Unicode changes only string parameters, so it matters for WrkrSetDebugLogFile.
		/// Here the result still comes back as a raw pointer.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension, CharSet = CharSet.Unicode)]
		internal static extern int WrkrGetDebugLogFile(IntPtr dwId, out IntPtr debugLogPtr);

		/// <summary>
		/// The path is marshalled as UTF-16 here, while string arguments to the other imports go
		/// out as ANSI.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension, CharSet = CharSet.Unicode)]
		internal static extern int WrkrSetDebugLogFile(IntPtr dwId, string debugLogFile);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetUsingNetworkedScanner(IntPtr dwId, [MarshalAs(UnmanagedType.Bool)] out bool usingNetworkedScanner);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutUsingNetworkedScanner(IntPtr dwId, [MarshalAs(UnmanagedType.Bool)] bool usingNetworkedScanner);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrUnloadScanner(IntPtr dwId);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetCreateFileInMemory(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] out bool pVal);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrPutCreateFileInMemory(IntPtr dwID, [MarshalAs(UnmanagedType.Bool)] bool newVal);

		/// <summary>
		/// Returns a pointer to the image created in memory and its size in the second out
		/// parameter. Any copy into managed memory must read exactly sizeImage bytes from that
		/// pointer.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrGetCreateFileInMemoryImage(IntPtr dwID, out IntPtr pVal, out int sizeImage);

		/// <summary>
		/// The tag buffer pointer and its size come back together. The pointer is later handed to
		/// WrkrReleaseSupportedTags by ref, so the two calls are meant to be used as a pair.
		/// </summary>
		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrQuerySupportedTags(IntPtr dwID, out IntPtr pVal, out uint supportedTagsSize);

		[DllImport("Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension)]
		internal static extern int WrkrReleaseSupportedTags(IntPtr dwID, ref IntPtr pVal);

		/// <summary>
		/// Must produce the same string the DllImport attributes use, so the loader prepares the
		/// same file name the imports resolve.
		/// </summary>
		private static string GetWorkerDllName()
		{
			return "Drarivan.ISISXpress7.Common." + isisDllVersion + dllExtension;
		}

		/// <summary>
		/// Adds the namespace prefix in front of the file name. With the current constants this
		/// yields "Drarivan.ISISXpressSdk.Drarivan.ISISXpress7.Common.7.4.0.25.ssm".
		/// </summary>
		private static string GetWorkerDllResourceName()
		{
			return "Drarivan.ISISXpressSdk." + GetWorkerDllName();
		}

		/// <summary>
		/// Every call raises the count, but only the first call while nothing is loaded creates a
		/// WorkerLoader and initializes it. Later calls return after just the increment. For
		/// example, three callers leave the count at 3 with one loader.
		/// </summary>
		internal static void LoadWorkerDllFromResource()
		{
			// Locking on the Type object serializes this method with UnloadWorkerDll. It also
			// shares the lock with any other code that locks on typeof(WorkerImports).
			lock (typeof(WorkerImports))
			{
				// The count goes up before anything can throw. A call that fails gives it back
				// before it throws, so each successful call here must be matched by one
				// UnloadWorkerDll call.
				Interlocked.Increment(ref _instanceCount);

				try
				{
					if (!workerDllLoaded)
					{
						// Only a real load replaces the shared loader, so unloading later ends
						// through the loader that loaded the library.
						workerLoader = new WorkerLoader();
						// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one. The check
						// runs after the new loader is assigned but before it is initialized. Its
						// exception goes to the general catch below, which gives back the count
						// and rethrows.
						if (IntPtr.Size == 8)
						{
							throw new PlatformNotSupportedException("ISISXpress doesn't support 64-bit, please target x86 in your application.");
						}
						// If this throws, workerDllLoaded stays false, so the next call tries a
						// fresh load with a new WorkerLoader.
						workerLoader.WorkerLoaderInitialize(GetWorkerDllName(), isisGuid, GetWorkerDllResourceName());
						// only get here if no exception was thrown
						workerDllLoaded = true;
					}
				}
				catch (WorkerLoaderException ex)
				{
					// The count taken at entry is returned first. If a file exists at the loader's
					// extraction path, the failure is reported as an IsisDriverException carrying
					// installation guidance. Otherwise the loader's own exception is rethrown.
					Interlocked.Decrement(ref _instanceCount);
					if (File.Exists(workerLoader.GetExtractionNameAndPath()))
					{
						throw new IsisDriverException("Could not initialize ISIS Xpress, please ensure the PixTools dependency files have been properly installed on this machine, please seee \"Distributing ISIS Xpress\" in the help file for more details.");
					}
					throw ex;
				}
				catch (System.Exception ex)
				{
					// Handles every other failure, including the 64-bit
					// PlatformNotSupportedException. The count is returned before rethrowing, so a
					// failed call needs no matching unload.
					Interlocked.Decrement(ref _instanceCount);
					throw ex;
				}
			}
		}

		/// <summary>
		/// Calls made while nothing is loaded change nothing. Otherwise each call drops the count
		/// by one, and only the call that reaches zero tears the library down. For example, after
		/// two loads the first unload leaves 1 and does nothing more, and the second reaches 0 and
		/// terminates.
		/// </summary>
		internal static void UnloadWorkerDll()
		{
			lock (typeof(WorkerImports))
			{
				// The count goes down only while the library is loaded.
				if (workerDllLoaded)
				{
					// shut down the .dll if we were the last ISIS instance
					if (Interlocked.Decrement(ref _instanceCount) == 0)
					{
						// Termination and clearing the flag both happen inside the lock. A
						// concurrent load therefore waits, then sees the flag false and builds a
						// new loader.
						workerLoader.WorkerLoaderTerminate();
						workerDllLoaded = false;
					}
				}
			}
		}
	}
}
