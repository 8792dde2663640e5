/*
 * Declares the native entry points of a TWAIN worker library and manages loading that library from
 * an embedded resource. The static extern methods cover the worker lifecycle, TWAIN sessions,
 * capability negotiation, image retrieval, file saving and caption settings. Almost every call
 * takes the handle that WorkerInitializeTwainPro hands back and returns an Int32 status.
 * LoadWorkerDllFromResource and UnloadWorkerDll share one static loader and a loaded flag, both
 * guarded by a lock on this type. The load must succeed before any extern here can bind to the
 * library.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Resources;

using Drarivan.Loader.Net;

//////////////////////////////////////////////////////////////////////////////
// WorkerImports

namespace Drarivan.TwainProSdk
{
	/// <summary>
	/// Only static members, so the class is a holder for the imports and for the process-wide
	/// loader state below.
	/// </summary>
	internal class WorkerImports
	{
		/// <summary>
		/// Passed unchanged to the loader's initialize call as its unique id; it is used nowhere
		/// else in this class.
		/// </summary>
		private const	string			TPGUID = "{89E5A3FD-D8AD-4702-96FE-EC72EF1A188F}";

		/// <summary>
		/// Set to true only after the loader initializes without throwing, and back to false only
		/// after it terminates, so it tells whether workerLoader currently holds a live load.
		/// </summary>
		static private bool				workerDllLoaded = false;
		/// <summary>
		/// Replaced on each real load and used again by UnloadWorkerDll and by the extraction-path
		/// check in the load error handler.
		/// </summary>
		static private WorkerLoader		workerLoader;

		/// <summary>
		/// Callback signature handed to WorkerInitialize. Native code may call it later, so whoever
		/// passes a delegate must keep a managed reference to it for as long as the native side can
		/// call it. Otherwise the garbage collector may reclaim it.
		/// </summary>
		internal delegate	bool	DesignRunProc(IntPtr dwID );
		/// <summary>
		/// Callback signature registered through WorkerSetNotify with a message code and a data
		/// value. As with DesignRunProc, the delegate instance has to stay referenced while it is
		/// registered.
		/// </summary>
		internal delegate	Int32	NOTIFYPROC(IntPtr dwID, Int32 dwMsg, Int32 dwData );

		/// <summary>
		/// Creates a workspace and returns its handle through workspaceId. componentName has no
		/// CharSet, so it is marshalled as ANSI by the DllImport default, unlike the setters below
		/// that declare CharSet.Unicode.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerInitialize")]
		internal static extern Int32 WorkerInitialize(out IntPtr workspaceId, string componentName, Int32 controlType, DesignRunProc pfnDR, System.IntPtr pUser);

		/// <summary>
		/// Takes no handle, so the answer covers the library as a whole rather than one workspace.
		/// The bool return is marshalled as a four-byte Win32 BOOL by default.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerCanDestroy")]
		internal static extern bool WorkerCanDestroy();

		/// <summary>
		/// Releases a workspace created by WorkerInitialize; the handle should not be used
		/// afterwards.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerDestroyWorkspace")]
		internal static extern Int32 WorkerDestroyWorkspace(IntPtr workspaceId);

		/// <summary>
		/// Creates the per-control object inside a workspace and returns the handle (dwID) that
		/// nearly every other import takes as its first argument.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerInitializeTwainPro")]
		internal static extern Int32 WorkerInitializeTwainPro(IntPtr workspaceId, out IntPtr twainproID);

		/// <summary>
		/// Counterpart of WorkerInitializeTwainPro for the dwID handle.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerDestroyTwainPro")]
		internal static extern Int32 WorkerDestroyTwainPro(IntPtr dwID );

		/// <summary>
		/// The Get/Set pairs from here on follow one pattern: the getter writes through an out
		/// parameter, the setter takes the new value, and both return an Int32 status.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetDebug")]
		internal static extern Int32 WorkerGetDebug(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetDebug")]
		internal static extern Int32 WorkerSetDebug(IntPtr dwID, int newVal);

		/// <summary>
		/// The log file path comes back as a BSTR that the marshaller turns into a managed String,
		/// because of the MarshalAs BStr attribute on the out parameter.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerGetDebugLogFile")]
		internal static extern Int32 WorkerGetDebugLogFile(IntPtr dwID, [Out, MarshalAs(UnmanagedType.BStr)] out String pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSetDebugLogFile")]
		internal static extern Int32 WorkerSetDebugLogFile(IntPtr dwID, String newVal);

		/// <summary>
		/// Error level is an int whose values are defined by the native side.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetErrorLevel")]
		internal static extern Int32 WorkerGetErrorLevel(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetErrorLevel")]
		internal static extern Int32 WorkerSetErrorLevel(IntPtr dwID, int newVal);

		/// <summary>
		/// The solution name and OEM key strings carry no CharSet, so they are passed as ANSI.
		/// These calls take the workspace handle (pWrkId), not the dwID handle.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSolutionName")]
		internal static extern Int32 WorkerSetSolutionName(IntPtr pWrkId, String solutionName);

		/// <summary>
		/// The key is passed as four separate unsigned 32-bit parts.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSolutionKey")]
		internal static extern Int32 WorkerSetSolutionKey(IntPtr pWrkId, uint pw0, uint pw1, uint pw2, uint pw3);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetOEMLicenseKey")]
		internal static extern Int32 WorkerSetOEMLicenseKey(IntPtr pWrkId, String OEMkey);

		/// <summary>
		/// dwMode is forwarded as a plain int; its meaning is defined natively.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetRunTime")]
		internal static extern Int32 WorkerSetRunTime(IntPtr dwID, int dwMode);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetEvaluationMode")]
		internal static extern Int32 WorkerGetEvaluationMode(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetEvaluationMode")]
		internal static extern Int32 WorkerSetEvaluationMode(IntPtr dwID, int newVal);

		/// <summary>
		/// Both the getter and the setter carry the flag as a default-marshalled bool, which is
		/// four bytes on the native side.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCloseSessionAfterAcquisition")]
		internal static extern Int32 WorkerGetCloseSessionAfterAcquisition(IntPtr dwID, out bool closeSession);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCloseSessionAfterAcquisition")]
		internal static extern Int32 WorkerSetCloseSessionAfterAcquisition(IntPtr dwID, bool closeSession);

		/// <summary>
		/// Calls taking dsmVersion and an out dsmVersionInUse pass a requested Data Source Manager
		/// version in. The version actually used comes back out, and it may differ from the one
		/// requested.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerOpenSession")]
		internal static extern Int32 WorkerOpenSession(IntPtr dwID, Int32 dsmVersion, out Int32 dsmVersionInUse);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerStartSession")]
		internal static extern Int32 WorkerStartSession(IntPtr dwID, Int32 dsmVersion, out Int32 dsmVersionInUse);

		/// <summary>
		/// Hands a native window handle to the worker, for example a form's Handle.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetAppWindow")]
		internal static extern Int32 WorkerSetAppWindow(IntPtr dwID, IntPtr hWnd);

		/// <summary>
		/// Takes the workspace handle and returns a new window handle through the out parameter.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerCreateHelperWindow")]
		internal static extern Int32 WorkerCreateHelperWindow(IntPtr workspaceId, out IntPtr hWnd);

		/// <summary>
		/// Registers a NOTIFYPROC together with a window handle. The delegate must outlive the
		/// registration, as noted on NOTIFYPROC.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetNotify")]
		internal static extern Int32 WorkerSetNotify(IntPtr dwID, NOTIFYPROC callback, IntPtr hWnd);

		/// <summary>
		/// These save calls pass the file name as Unicode and return only a status, so the file is
		/// written on the native side.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSaveTwainProCompressedFile")]
		internal static extern Int32 WorkerSaveTwainProCompressedFile(IntPtr dwID, String fileName);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSaveFileBroken")]
		internal static extern Int32 WorkerSaveFileBroken(IntPtr dwID, String fileName);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSaveSourceToFile")]
		internal static extern Int32 WorkerSaveSourceToFile(IntPtr dwID, String fileName);

		/// <summary>
		/// Saving and loading settings both go through a file name and a DSM version, in the same
		/// way as the session calls.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSaveSettings")]
		internal static extern Int32 WorkerSaveSettings(IntPtr dwID, String fileName, Int32 dsmVersion, out Int32 dsmVersionInUse);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerLoadSettings")]
		internal static extern Int32 WorkerLoadSettings(IntPtr dwID, String fileName, Int32 dsmVersion, out Int32 dsmVersionInUse);

		/// <summary>
		/// The image queries below read properties of the current image: resolution as float, and
		/// width, height, bits per pixel, pixel type and compression as int.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetIResX")]
		internal static extern Int32 WorkerGetIResX(IntPtr dwID, out float pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetIResY")]
		internal static extern Int32 WorkerGetIResY(IntPtr dwID, out float pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetIWidth")]
		internal static extern Int32 WorkerGetIWidth(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetIHeight")]
		internal static extern Int32 WorkerGetIHeight(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetIBPP")]
		internal static extern Int32 WorkerGetIBPP(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetIPixelType")]
		internal static extern Int32 WorkerGetIPixelType(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetICompression")]
		internal static extern Int32 WorkerGetICompression(IntPtr dwID, out int pVal);

		/// <summary>
		/// Returns a native image handle through pVal. The extra method argument chooses how the
		/// handle is produced; its values are defined natively.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGethDib")]
		internal static extern Int32 WorkerGethDib(IntPtr dwID, out IntPtr pVal, Int32 method);

		/// <summary>
		/// These three calls and WorkerGethBitmap return a native handle or pointer through an out
		/// IntPtr. The managed caller has to convert or release it with the matching calls, such as
		/// WorkerLockBuffer or WorkerDisposeGDIResource.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCompressedImageBroken")]
		internal static extern Int32 WorkerGetCompressedImageBroken(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetTwainProCompressedImage")]
		internal static extern Int32 WorkerGetTwainProCompressedImage(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetSourceCompressedImage")]
		internal static extern Int32 WorkerGetSourceCompressedImage(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGethBitmap")]
		internal static extern Int32 WorkerGethBitmap(IntPtr dwID, out IntPtr pVal);

		/// <summary>
		/// Takes a GDI object handle, such as one from WorkerGethBitmap, and hands it back to the
		/// worker to dispose.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerDisposeGDIResource")]
		internal static extern Int32 WorkerDisposeGDIResource(IntPtr dwID, IntPtr gdiObject);

		/// <summary>
		/// Identity getters return strings as raw IntPtr that the caller must marshal itself. The
		/// matching setters pass ANSI strings because no CharSet is declared.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetProductName")]
		internal static extern Int32 WorkerGetProductName(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetProductName")]
		internal static extern Int32 WorkerSetProductName(IntPtr dwID, String newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetProductFamily")]
		internal static extern Int32 WorkerGetProductFamily(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetProductFamily")]
		internal static extern Int32 WorkerSetProductFamily(IntPtr dwID, String newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetManufacturer")]
		internal static extern Int32 WorkerGetManufacturer(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetManufacturer")]
		internal static extern Int32 WorkerSetManufacturer(IntPtr dwID, String newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetVersionInfo")]
		internal static extern Int32 WorkerGetVersionInfo(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetVersionInfo")]
		internal static extern Int32 WorkerSetVersionInfo(IntPtr dwID, String newVal);

		/// <summary>
		/// Brings up source selection using the same requested and in-use DSM version pair as the
		/// session calls.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSelectSource")]
		internal static extern Int32 WorkerSelectSource(IntPtr dwID, Int32 dsmVersion, out Int32 dsmVersionInUse);

		/// <summary>
		/// Maximum number of images to acquire, stored as an int.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetMaxImages")]
		internal static extern Int32 WorkerGetMaxImages(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetMaxImages")]
		internal static extern Int32 WorkerSetMaxImages(IntPtr dwID, int newVal);

		/// <summary>
		/// Takes only the handle and returns a status.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerCloseSession")]
		internal static extern Int32 WorkerCloseSession(IntPtr dwID);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetShowUI")]
		internal static extern Int32 WorkerGetShowUI(IntPtr dwID, out bool pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetShowUI")]
		internal static extern Int32 WorkerSetShowUI(IntPtr dwID, bool newVal);

		/// <summary>
		/// JPEG save options are write-only here; no getter is imported for them.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveJPEGLumFactor")]
		internal static extern Int32 WorkerSetSaveJPEGLumFactor(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveJPEGChromFactor")]
		internal static extern Int32 WorkerSetSaveJPEGChromFactor(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveJPEGSubSampling")]
		internal static extern Int32 WorkerSetSaveJPEGSubSampling(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveJPEGProgressive")]
		internal static extern Int32 WorkerSetSaveJPEGProgressive(IntPtr dwID, bool newVal);

		/// <summary>
		/// Passed as ANSI, unlike the FTP and proxy strings that follow, which declare
		/// CharSet.Unicode.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetPICPassword")]
		internal static extern Int32 WorkerSetPICPassword(IntPtr dwID, String newVal);

		/// <summary>
		/// Credentials and the proxy server are set one string per call, and no getters are
		/// imported for them.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSetFTPUserName")]
		internal static extern Int32 WorkerSetFTPUserName(IntPtr dwID, String newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSetFTPPassword")]
		internal static extern Int32 WorkerSetFTPPassword(IntPtr dwID, String newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSetProxyServer")]
		internal static extern Int32 WorkerSetProxyServer(IntPtr dwID, String newVal);

		/// <summary>
		/// WorkerGetPendingXfers reads the count of transfers still pending, and
		/// WorkerCancelPendingXfers cancels them.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerCancelPendingXfers")]
		internal static extern Int32 WorkerCancelPendingXfers(IntPtr dwID);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetPendingXfers")]
		internal static extern Int32 WorkerGetPendingXfers(IntPtr dwID, out int pVal);

		/// <summary>
		/// TIFF, PDF and JBIG2 save options are plain ints or bools forwarded to the worker; their
		/// encodings are defined natively.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveTIFFCompression")]
		internal static extern Int32 WorkerSetSaveTIFFCompression(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSavePDFCompression")]
		internal static extern Int32 WorkerSetSavePDFCompression(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSavePDFSwapBlackAndWhite")]
		internal static extern Int32 WorkerSetSavePDFSwapBlackAndWhite(IntPtr dwID, bool newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveJBIG2EncodeModeCompression")]
		internal static extern Int32 WorkerSetSaveJBIG2EncodeModeCompression(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveJBIG2FileOrgCompression")]
		internal static extern Int32 WorkerSetSaveJBIG2FileOrgCompression(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveJBIG2InvertedRegion")]
		internal static extern Int32 WorkerSetSaveJBIG2InvertedRegion(IntPtr dwID, bool newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveJBIG2LoosenessCompression")]
		internal static extern Int32 WorkerSetSaveJBIG2LoosenessCompression(IntPtr dwID, int newVal);

		/// <summary>
		/// PNG save options are write-only flags and ints. The colors are passed as a single int
		/// each.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSavePNGInterlaced")]
		internal static extern Int32 WorkerSetSavePNGInterlaced(IntPtr dwID, bool interlaced);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSavePNGSwapRedAndBlue")]
		internal static extern Int32 WorkerSetSavePNGSwapRedAndBlue(IntPtr dwID, bool swapRedAndBlue);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSavePNGUseTransparencyColor")]
		internal static extern Int32 WorkerSetSavePNGUseTransparencyColor(IntPtr dwID, bool useTransparencyColor);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSavePNGUseBackgroundColor")]
		internal static extern Int32 WorkerSetSavePNGUseBackgroundColor(IntPtr dwID, bool useBackgroundColor);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSavePNGTransparencyColor")]
		internal static extern Int32 WorkerSetSavePNGTransparencyColor(IntPtr dwID, int transparencyColor);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSavePNGBackgroundColor")]
		internal static extern Int32 WorkerSetSavePNGBackgroundColor(IntPtr dwID, int backgroundColor);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSavePNGFilter")]
		internal static extern Int32 WorkerSetSavePNGFilter(IntPtr dwID, int filter);

		/// <summary>
		/// Sets whether saves use multi-page output, passed as a default-marshalled bool.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveMultiPage")]
		internal static extern Int32 WorkerSetSaveMultiPage(IntPtr dwID, bool newVal);

		/// <summary>
		/// Sources are addressed by a zero-based Index. Use the count from WorkerGetDataSourceCount
		/// to bound the calls to WorkerGetDataSourceList and WorkerSetDataSource.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetDataSourceCount")]
		internal static extern Int32 WorkerGetDataSourceCount(IntPtr dwID, out int pVal);

		/// <summary>
		/// Each source name comes back as a raw IntPtr for the caller to marshal.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetDataSourceList")]
		internal static extern Int32 WorkerGetDataSourceList(IntPtr dwID, Int32 Index, out IntPtr pVal);

		/// <summary>
		/// Selects a source by index; WorkerGetCurrentDataSource reads the selected index back.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetDataSource")]
		internal static extern Int32 WorkerSetDataSource(IntPtr dwID, Int32 Index);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCurrentDataSource")]
		internal static extern Int32 WorkerGetCurrentDataSource(IntPtr dwID, out int pVal);

		/// <summary>
		/// WorkerOpenDSM and WorkerSelectDSMVersion both take a requested version and report the
		/// version in use.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerOpenDSM")]
		internal static extern Int32 WorkerOpenDSM(IntPtr dwID, Int32 dsmVersion, out Int32 dsmVersionInUse);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSelectDSMVersion")]
		internal static extern Int32 WorkerSelectDSMVersion(IntPtr dwID, Int32 dsmVersion, out Int32 dsmVersionInUse);

		/// <summary>
		/// Both the get and the set variant take a file name as Unicode input, so the getter
		/// exchanges data through that file rather than through a return value.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerGetCustomDSData")]
		internal static extern Int32 WorkerGetCustomDSData(IntPtr dwID, string customDSDataFileName);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSetCustomDSData")]
		internal static extern Int32 WorkerSetCustomDSData(IntPtr dwID, String customDSDataFileName);

		/// <summary>
		/// Displays the source's user interface and reports the DSM version used, like the other
		/// session calls.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerDisplayUI")]
		internal static extern Int32 WorkerDisplayUI(IntPtr dwID, Int32 dsmVersion, out Int32 dsmVersionInUse);

		/// <summary>
		/// Capability negotiation works on one current capability per handle. WorkerSetCapability
		/// chooses it, and the following getters read its type, support, values and range.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapability")]
		internal static extern Int32 WorkerGetCapability(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapability")]
		internal static extern Int32 WorkerSetCapability(IntPtr dwID, int newVal);

		/// <summary>
		/// Reports the type of the current capability as an int.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapType")]
		internal static extern Int32 WorkerGetCapType(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapSupported")]
		internal static extern Int32 WorkerGetCapSupported(IntPtr dwID, out bool pVal);

		/// <summary>
		/// Value, default, minimum, maximum and step are all carried as float, whatever the
		/// capability's own type.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapValue")]
		internal static extern Int32 WorkerGetCapValue(IntPtr dwID, out float pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapDefault")]
		internal static extern Int32 WorkerGetCapDefault(IntPtr dwID, out float pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapMin")]
		internal static extern Int32 WorkerGetCapMin(IntPtr dwID, out float pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapMax")]
		internal static extern Int32 WorkerGetCapMax(IntPtr dwID, out float pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapStep")]
		internal static extern Int32 WorkerGetCapStep(IntPtr dwID, out float pVal);

		/// <summary>
		/// For list-style capabilities, WorkerGetCapNumItems gives the count. WorkerGetCapItem then
		/// reads each item by an Index within that count.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapNumItems")]
		internal static extern Int32 WorkerGetCapNumItems(IntPtr dwID, out int pVal);

		/// <summary>
		/// Items come back as float, and WorkerGetCapItemString is the string counterpart.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapItem")]
		internal static extern Int32 WorkerGetCapItem(IntPtr dwID, Int32 Index, out float pVal);

		/// <summary>
		/// Use WorkerGetTwainConditionCode and WorkerGetTwainConditionDescription after a failed
		/// call to get a numeric code and a raw description pointer.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetTwainConditionCode")]
		internal static extern Int32 WorkerGetTwainConditionCode(IntPtr dwID, out Int32 pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetTwainConditionDescription")]
		internal static extern Int32 WorkerGetTwainConditionDescription(IntPtr dwID, out IntPtr pVal);

		/// <summary>
		/// The ...Out setters each take one piece of an outgoing capability value.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapTypeOut")]
		internal static extern Int32 WorkerSetCapTypeOut(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapValueOut")]
		internal static extern Int32 WorkerSetCapValueOut(IntPtr dwID, float newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapMinOut")]
		internal static extern Int32 WorkerSetCapMinOut(IntPtr dwID, float newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapMaxOut")]
		internal static extern Int32 WorkerSetCapMaxOut(IntPtr dwID, float newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapStepOut")]
		internal static extern Int32 WorkerSetCapStepOut(IntPtr dwID, float newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapNumItemsOut")]
		internal static extern Int32 WorkerSetCapNumItemsOut(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapItemOut")]
		internal static extern Int32 WorkerSetCapItemOut(IntPtr dwID, Int32 Index, float newVal);

		/// <summary>
		/// Takes only the handle. The values it sends must already have been staged by the ...Out
		/// setters above, so those calls have to come first.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapOut")]
		internal static extern Int32 WorkerSetCapOut(IntPtr dwID);

		/// <summary>
		/// The image layout is exchanged as four floats: left, top, right and bottom.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetImageLayout")]
		internal static extern Int32 WorkerGetImageLayout(IntPtr dwID, out float pImageLeft, out float pImageTop, out float pImageRight, out float pImageBottom);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetImageLayout")]
		internal static extern Int32 WorkerSetImageLayout(IntPtr dwID, float ImageLeft, float ImageTop, float ImageRight, float ImageBottom);

		/// <summary>
		/// Returns a description string pointer for the capability at Index.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapDesc")]
		internal static extern Int32 WorkerGetCapDesc(IntPtr dwID, Int32 Index, out IntPtr pVal);

		/// <summary>
		/// The caption is read as a BSTR marshalled to String and written as Unicode. Its position,
		/// size, alignment, shadow, clipping and color are separate int or bool properties.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerGetCaption")]
		internal static extern Int32 WorkerGetCaption(IntPtr dwID, [Out, MarshalAs(UnmanagedType.BStr)] out String pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", CharSet=CharSet.Unicode, EntryPoint="WorkerSetCaption")]
		internal static extern Int32 WorkerSetCaption(IntPtr dwID, String newVal);

		/// <summary>
		/// Caption left, top, width and height are ints.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCaptionLeft")]
		internal static extern Int32 WorkerGetCaptionLeft(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCaptionLeft")]
		internal static extern Int32 WorkerSetCaptionLeft(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCaptionTop")]
		internal static extern Int32 WorkerGetCaptionTop(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCaptionTop")]
		internal static extern Int32 WorkerSetCaptionTop(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCaptionWidth")]
		internal static extern Int32 WorkerGetCaptionWidth(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCaptionWidth")]
		internal static extern Int32 WorkerSetCaptionWidth(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCaptionHeight")]
		internal static extern Int32 WorkerGetCaptionHeight(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCaptionHeight")]
		internal static extern Int32 WorkerSetCaptionHeight(IntPtr dwID, int newVal);

		/// <summary>
		/// Horizontal and vertical alignment are ints whose values are defined natively.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetHAlign")]
		internal static extern Int32 WorkerGetHAlign(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetHAlign")]
		internal static extern Int32 WorkerSetHAlign(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetVAlign")]
		internal static extern Int32 WorkerGetVAlign(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetVAlign")]
		internal static extern Int32 WorkerSetVAlign(IntPtr dwID, int newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetShadowText")]
		internal static extern Int32 WorkerGetShadowText(IntPtr dwID, out bool pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetShadowText")]
		internal static extern Int32 WorkerSetShadowText(IntPtr dwID, bool newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetClipCaption")]
		internal static extern Int32 WorkerGetClipCaption(IntPtr dwID, out bool pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetClipCaption")]
		internal static extern Int32 WorkerSetClipCaption(IntPtr dwID, bool newVal);
		
		/// <summary>
		/// The fore color is passed as a single int.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetForeColor")]
		internal static extern Int32 WorkerGetForeColor(IntPtr dwID, out int pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetForeColor")]
		internal static extern Int32 WorkerSetForeColor(IntPtr dwID, int newVal);

		/// <summary>
		/// Both clipboard calls act on the handle's current image and return only a status.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerCopyToClipboard")]
		internal static extern Int32 WorkerCopyToClipboard(IntPtr dwID);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerCutToClipboard")]
		internal static extern Int32 WorkerCutToClipboard(IntPtr dwID);

		/// <summary>
		/// Flags for extended capabilities and for closing on cancel use the usual bool getter and
		/// setter pattern.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetEnableExtCaps")]
		internal static extern Int32 WorkerGetEnableExtCaps(IntPtr dwID, out bool pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetEnableExtCaps")]
		internal static extern Int32 WorkerSetEnableExtCaps(IntPtr dwID, bool newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCloseOnCancel")]
		internal static extern Int32 WorkerGetCloseOnCancel(IntPtr dwID, out bool pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCloseOnCancel")]
		internal static extern Int32 WorkerSetCloseOnCancel(IntPtr dwID, bool newVal);

		/// <summary>
		/// Advanced capability data is carried as an Int32 in both directions.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapAdvanced")]
		internal static extern Int32 WorkerGetCapAdvanced(IntPtr dwID, out Int32 pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapAdvanced")]
		internal static extern Int32 WorkerSetCapAdvanced(IntPtr dwID, Int32 newVal);

		/// <summary>
		/// Extended-info setup is done in steps: set a count, then an index, then enable or read
		/// the entry at that index. WorkerGetExtInfo takes only the handle.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapExtInfoCount")]
		internal static extern Int32 WorkerSetCapExtInfoCount(IntPtr dwID, Int32 newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapExtInfoIndex")]
		internal static extern Int32 WorkerSetCapExtInfoIndex(IntPtr dwID, Int32 newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapExtInfoEnabled")]
		internal static extern Int32 WorkerGetCapExtInfoEnabled(IntPtr dwID, out bool newVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapExtInfoEnabled")] 
		internal static extern Int32 WorkerSetCapExtInfoEnabled(IntPtr dwID, bool newVal);

		/// <summary>
		/// Both string getters return raw pointers. WorkerGetCapItemString takes the same Index
		/// range as WorkerGetCapItem.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapString")]
		internal static extern Int32 WorkerGetCapString(IntPtr dwID, out IntPtr pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapItemString")]
		internal static extern Int32 WorkerGetCapItemString(IntPtr dwID, Int32 Index, out IntPtr pVal);

		/// <summary>
		/// Takes only the handle, so it works from the extended-info entries prepared by the calls
		/// above.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetExtInfo")]
		internal static extern Int32 WorkerGetExtInfo(IntPtr dwID);

		/// <summary>
		/// The transfer mode is an Int32 whose values are defined natively.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetTransferMode")]
		internal static extern Int32 WorkerGetTransferMode(IntPtr dwID, out Int32 pVal);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetTransferMode")]
		internal static extern Int32 WorkerSetTransferMode(IntPtr dwID, Int32 newVal);

		/// <summary>
		/// Selects the output file type for the save calls as an int.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveFileType")]
		internal static extern Int32 WorkerSetSaveFileType(IntPtr dwID, int newVal);
		
		/// <summary>
		/// Stages a string for an outgoing capability, passed as ANSI because no CharSet is
		/// declared.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapStringOut")]
		internal static extern Int32 WorkerSetCapStringOut(IntPtr dwID, String newVal);

		/// <summary>
		/// Takes a buffer handle rather than dwID. It returns a pointer to the buffer's data and
		/// its size, and the caller should copy the data out while the buffer is locked.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerLockBuffer")]
		internal static extern Int32 WorkerLockBuffer(IntPtr hBuffer, out IntPtr pBuffer, out Int32 pnSize);

		/// <summary>
		/// The matching release for WorkerLockBuffer. After this the pointer from the lock call no
		/// longer refers to valid data.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerUnlockAndFreeBuffer")]
		internal static extern Int32 WorkerUnlockAndFreeBuffer(IntPtr hBuffer);

		/// <summary>
		/// WorkerSetSaveUseIFDOffset switches IFD-offset use on or off. The other two calls get and
		/// set the offset itself as an Int32.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveUseIFDOffset")]
		internal static extern Int32 WorkerSetSaveUseIFDOffset(IntPtr dwID, bool dwMode);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetSaveIFDOffset")]
		internal static extern Int32 WorkerGetSaveIFDOffset(IntPtr dwID, out Int32 dwMode);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetSaveIFDOffset")]
		internal static extern Int32 WorkerSetSaveIFDOffset(IntPtr dwID, Int32 dwMode);

		/// <summary>
		/// Frame-valued capabilities use four floats, left, top, right and bottom, either per item
		/// at an Index or as one default or current frame.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapItemFrame")]
		internal static extern Int32 WorkerGetCapItemFrame(IntPtr dwID, Int32 Index, out float leftValue, out float topValue, out float rightValue, out float bottomValue);

		/// <summary>
		/// Stages one frame item for an outgoing capability, in the same way as
		/// WorkerSetCapItemOut.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapItemFrameOut")]
		internal static extern Int32 WorkerSetCapItemFrameOut(IntPtr dwID, Int32 Index, float leftValue, float topValue, float rightValue, float bottomValue);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapDefaultFrame")]
		internal static extern Int32 WorkerGetCapDefaultFrame(IntPtr dwID, out float leftValue, out float topValue, out float rightValue, out float bottomValue);

		/// <summary>
		/// Sets how many frame items the outgoing capability will hold. Stage the items themselves
		/// with WorkerSetCapItemFrameOut.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapNumFrameItemsOut")]
		internal static extern Int32 WorkerSetCapNumFrameItemsOut(IntPtr dwID, int newVal);

		/// <summary>
		/// Reads the current frame, and WorkerSetCapFrameOut stages an outgoing one.
		/// </summary>
		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerGetCapFrame")]
		internal static extern Int32 WorkerGetCapFrame(IntPtr dwID, out float leftValue, out float topValue, out float rightValue, out float bottomValue);

		[DllImport("Drarivan.TwainPro8.Common.8.0.1.6.ssm", EntryPoint="WorkerSetCapFrameOut")]
		internal static extern Int32 WorkerSetCapFrameOut(IntPtr dwID, float leftValue, float topValue, float rightValue, float bottomValue);

		/// <summary>
		/// Must return the same file name that every DllImport above names, because the loader is
		/// told this name for the library it provides.
		/// </summary>
		private static string GetWorkerDllName()
		{
			return "Drarivan.TwainPro8.Common.8.0.1.6.ssm";
		}

		/// <summary>
		/// Chooses the embedded resource by process bitness: IntPtr.Size is 8 in a 64-bit process,
		/// which selects the Common64 resource, and 4 in a 32-bit one, which selects the other. The
		/// library name given to the loader stays the same either way.
		/// </summary>
		private static string GetWorkerDllResourceName()
		{
			if( IntPtr.Size == 8 )
				return @"Drarivan.TwainProSdk.Drarivan.TwainPro8.Common64.8.0.1.6.ssm";
			else
				return @"Drarivan.TwainProSdk.Drarivan.TwainPro8.Common.8.0.1.6.ssm";
		}

		/// <summary>
		/// Idempotent: a second call after a successful load does nothing. A call after a failed
		/// load tries again with a new loader, because the flag stays false.
		/// </summary>
		internal static void LoadWorkerDllFromResource()
		{				
			// Serializes loading and unloading across threads, so only one loader can be created
			// while the flag is false.
			lock( typeof( WorkerImports ) )
			{
				try
				{
					// initialize the loader
					if( !workerDllLoaded )
					{
						// A new loader is stored only for a real load, so UnloadWorkerDll
						// terminates the loader that loaded the library.
						workerLoader = new WorkerLoader();
						// Passes the library name, the id and the resource name to the loader. If
						// this throws, the flag below is not set.
						workerLoader.WorkerLoaderInitialize(
							WorkerImports.GetWorkerDllName(),
							TPGUID,		// Unique Guid
							WorkerImports.GetWorkerDllResourceName() );
					
						// Set only after initialization returns normally; a throw above leaves it
						// false.
						workerDllLoaded = true;
					}
				}
				catch( WorkerLoaderException wle )
				{
					// The extraction path tells the two failures apart. If the file exists, the
					// loader failed after extraction, so a general error is raised; otherwise the
					// loader's own exception is passed on.
					if( File.Exists( workerLoader.GetExtractionNameAndPath() ) )
					{
						// Replaces the loader exception with a fixed message; the original
						// exception is not attached.
						throw new InternalErrorException( "Could not initialize TwainPRO, are all of the correct files on this PC?" );
					}
					else
					{
						// Propagates the loader's own exception when no extracted file is found.
						throw wle;
					}
				}
				catch( System.Exception e )
				{
					// Any other exception from construction or initialization propagates unchanged
					// to the caller.
					throw e;
				}
			}
		}

		/// <summary>
		/// Not reference-counted: one call terminates the load no matter how many times
		/// LoadWorkerDllFromResource was called. Calling it while nothing is loaded does nothing.
		/// </summary>
		internal static void UnloadWorkerDll()
		{
			// Takes the same lock as loading, so termination cannot overlap a load in progress.
			lock( typeof( WorkerImports ) )
			{
				// Skips termination when no successful load is recorded, so repeated unload calls
				// are harmless.
				if( workerDllLoaded )
				{
					// Terminates the loader that made the current load, which is the one stored by
					// LoadWorkerDllFromResource.
					workerLoader.WorkerLoaderTerminate();

					// Cleared after termination so that the next LoadWorkerDllFromResource
					// performs a fresh load.
					workerDllLoaded = false;
				}
			}
		}
	}

} // end namespace
