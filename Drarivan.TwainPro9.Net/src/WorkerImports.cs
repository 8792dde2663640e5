/*
 * Declares the native entry points of a worker library as static P/Invoke methods, and loads and
 * unloads that library from an embedded resource. LoadWorkerDllFromResource picks a resource name
 * by process bitness and hands it, the library file name and the TPGUID constant to a new
 * WorkerLoader. UnloadWorkerDll terminates that loader. Both run under a lock on the type and
 * share the static workerDllLoaded flag and workerLoader field. Handles flow out of
 * WorkerInitialize, whose workspace id feeds WorkerInitializeTwainPro, WorkerCreateHelperWindow
 * and WorkerDestroyWorkspace; most other imports take an IntPtr named dwID, and all but
 * WorkerCanDestroy return an int.
 */
using System;
using System.Runtime.InteropServices;
using Drarivan.Loader.Net;

using System.Runtime.CompilerServices;

namespace Drarivan.TwainProSdk
{
	/// <summary>
	/// Provides the imports of the native worker library and loads it.
	/// </summary>
	internal class WorkerImports
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkerImports"/> class.
		/// </summary>
		public WorkerImports()
		{
		}

		#region Telemetic

		 /// <summary>
		 /// Callback type passed to WorkerInitialize as pfnDR. The marshaler turns the delegate
		 /// into a native function pointer that stays valid only while the managed delegate is
		 /// reachable, so a caller must keep a reference for as long as the native side may call
		 /// it.
		 /// </summary>
		 internal delegate bool DesignRunProc(System.IntPtr dwID);

		#endregion

		// The GUID for all TwainPro components.
		private	const string		TPGUID			= "{9DC4DC6D-94A5-417D-983F-585E6FA75DC1}";

		/// <summary>
		/// Creates a workspace and writes its handle to workspaceId. This import sets no CharSet,
		/// so componentName is marshaled with the default ANSI encoding rather than UTF-16.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerInitialize" ) ]						internal extern static int WorkerInitialize(out IntPtr workspaceId, string componentName, int controlType, DesignRunProc pfnDR, IntPtr pUser);
		/// <summary>
		/// Takes no handle at all, so whatever it reports can only reflect state the native library
		/// keeps outside any single workspace or instance.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerCanDestroy" ) ]						internal extern static bool WorkerCanDestroy();
		/// <summary>
		/// Expects the workspace handle that WorkerInitialize wrote out, not an instance dwID.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerDestroyWorkspace" ) ]				internal extern static int WorkerDestroyWorkspace(IntPtr workspaceId);

		/// <summary>
		/// Takes a workspace handle from WorkerInitialize and writes a second handle to twainproID;
		/// its IntPtr type matches the dwID parameter used by the instance-level imports below.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerInitializeTwainPro" ) ]				internal extern static int WorkerInitializeTwainPro(IntPtr workspaceId, out IntPtr twainproID);
		/// <summary>
		/// Takes the instance id, the counterpart of the handle WorkerInitializeTwainPro produced.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerDestroyTwainPro" ) ]				internal extern static int WorkerDestroyTwainPro(IntPtr dwID);

		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetDebug" ) ]						internal extern static int WorkerGetDebug(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetDebug" ) ]						internal extern static int WorkerSetDebug(IntPtr dwID, int newVal);
		/// <summary>
		/// The BStr marshaling means the marshaler builds a managed string from the returned BSTR
		/// and frees the native BSTR itself, so the caller receives an ordinary string with nothing
		/// left to release.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerGetDebugLogFile" ) ]				internal extern static int WorkerGetDebugLogFile(IntPtr dwID, [MarshalAs(UnmanagedType.BStr)]out string pVal);
		/// <summary>
		/// CharSet.Unicode makes the file name cross as a UTF-16 wide string, unlike the ANSI
		/// strings of imports that leave CharSet unset.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSetDebugLogFile" ) ]				internal extern static int WorkerSetDebugLogFile(IntPtr dwID, string newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetErrorLevel" ) ]					internal extern static int WorkerGetErrorLevel(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetErrorLevel" ) ]					internal extern static int WorkerSetErrorLevel(IntPtr dwID, int newVal);

		/// <summary>
		/// These licensing imports take a parameter named pWrkId instead of dwID, and their string
		/// arguments use default ANSI marshaling.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSolutionName" ) ]				internal extern static int WorkerSetSolutionName(IntPtr pWrkId, string solutionName);
		/// <summary>
		/// The key is passed as four separate 32-bit unsigned values rather than as an array, so
		/// the native signature must take four matching DWORD-sized arguments in this order.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSolutionKey" ) ]					internal extern static int WorkerSetSolutionKey(IntPtr pWrkId, UInt32 pw0, UInt32 pw1, UInt32 pw2, UInt32 pw3);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetOEMLicenseKey" ) ]				internal extern static int WorkerSetOEMLicenseKey(IntPtr pWrkId, string OEMkey);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetRunTime" ) ]						internal extern static int WorkerSetRunTime(IntPtr dwID, int dwMode);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetEvaluationMode" ) ]				internal extern static int WorkerGetEvaluationMode(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetEvaluationMode" ) ]				internal extern static int WorkerSetEvaluationMode(IntPtr dwID, int newVal);
		/// <summary>
		/// A C# bool marshals by default as a 4-byte Win32 BOOL, both for the out parameter here
		/// and the in parameter of the setter, so the native side must use a 4-byte boolean.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm",EntryPoint = "WorkerGetCloseSessionAfterAcquisition" )]	internal extern static int WorkerGetCloseSessionAfterAcquisition(IntPtr dwID, out bool closeSession);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm",EntryPoint = "WorkerSetCloseSessionAfterAcquisition" )]	internal extern static int WorkerSetCloseSessionAfterAcquisition(IntPtr dwID, bool closeSession);

		/// <summary>
		/// The caller passes the requested DSM version in dsmVersion and the native side writes the
		/// version it actually uses into dsmVersionInUse; the same request/report pair recurs on
		/// WorkerStartSession, WorkerSelectSource, WorkerOpenDSM and the settings imports.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerOpenSession" ) ]					internal extern static int WorkerOpenSession(IntPtr dwID, int dsmVersion, out int dsmVersionInUse);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerStartSession" ) ]					internal extern static int WorkerStartSession(IntPtr dwID, int dsmVersion, out int dsmVersionInUse);
		/// <summary>
		/// Hands a window handle to the instance; the import itself keeps no reference to it on the
		/// managed side.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetAppWindow" ) ]					internal extern static int WorkerSetAppWindow(IntPtr dwID, IntPtr hWnd);

		/// <summary>
		/// Takes the workspace handle, not an instance dwID, and writes a window handle to hWnd.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerCreateHelperWindow" ) ]		internal extern static int WorkerCreateHelperWindow(IntPtr workspaceId, out IntPtr hWnd);

		/// <summary>
		/// Registers a NOTIFYPROC delegate together with a window handle; as with DesignRunProc,
		/// the delegate must stay reachable for as long as the native side may invoke it.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetNotify" ) ]				internal extern static int WorkerSetNotify(IntPtr dwID, NOTIFYPROC callback, IntPtr hWnd);

		/// <summary>
		/// Both save imports take only the instance id and a UTF-16 file name, so what gets written
		/// comes from state the native side already holds for dwID.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSaveTwainProCompressedFile" ) ]					internal extern static int WorkerSaveTwainProCompressedFile(IntPtr dwID, string fileName);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSaveFileBroken" ) ]					internal extern static int WorkerSaveFileBroken(IntPtr dwID, string fileName);

		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSaveSourceToFile" ) ]			internal extern static int WorkerSaveSourceToFile(IntPtr dwID, string fileName);
		/// <summary>
		/// Saving and loading settings also negotiate the DSM version, reporting the version used
		/// through dsmVersionInUse.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSaveSettings" ) ]				internal extern static int WorkerSaveSettings(IntPtr dwID, string fileName, int dsmVersion, out int dsmVersionInUse);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerLoadSettings" ) ]				internal extern static int WorkerLoadSettings(IntPtr dwID, string fileName, int dsmVersion, out int dsmVersionInUse);

		/// <summary>
		/// The image getters take only dwID, so they report on whatever image the native side
		/// currently holds for that instance; resolutions come back as float, sizes and types as
		/// int.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetIResX" ) ]					internal extern static int WorkerGetIResX(IntPtr dwID, out float pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetIResY" ) ]					internal extern static int WorkerGetIResY(IntPtr dwID, out float pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetIWidth" ) ]					internal extern static int WorkerGetIWidth(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetIHeight" ) ]					internal extern static int WorkerGetIHeight(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetIBPP" ) ]					internal extern static int WorkerGetIBPP(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetIPixelType" ) ]				internal extern static int WorkerGetIPixelType(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetICompression" ) ]			internal extern static int WorkerGetICompression(IntPtr dwID, out int pVal);
		/// <summary>
		/// Unlike its neighbours this getter takes an extra int method argument, passed through
		/// unchanged, and writes a handle rather than a number to pVal.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGethDib" ) ]					internal extern static int WorkerGethDib( IntPtr dwID, out IntPtr pVal, int method );
		/// <summary>
		/// These three write raw IntPtr values; WorkerLockBuffer and WorkerUnlockAndFreeBuffer
		/// further down are the imports here that accept a buffer handle.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCompressedImageBroken" ) ]		internal extern static int WorkerGetCompressedImageBroken(IntPtr dwID, out IntPtr pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetTwainProCompressedImage" ) ]				internal extern static int WorkerGetTwainProCompressedImage(IntPtr dwID, out IntPtr pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetSourceCompressedImage" ) ]		internal extern static int WorkerGetSourceCompressedImage(IntPtr dwID, out IntPtr pVal);

		/// <summary>
		/// Writes a bitmap handle to pVal; WorkerDisposeGDIResource takes the instance id plus such
		/// a GDI object handle.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGethBitmap" ) ]				internal extern static int WorkerGethBitmap(IntPtr dwID, out IntPtr pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerDisposeGDIResource" ) ]				internal extern static int WorkerDisposeGDIResource(IntPtr dwID, IntPtr gdiObject);

		/// <summary>
		/// The getters in this group write an IntPtr instead of a string, so the caller must read
		/// the text itself, for example with a Marshal.PtrToString method matching the native
		/// encoding.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetProductName" ) ]			internal extern static int WorkerGetProductName(IntPtr dwID, out IntPtr pVal);
		/// <summary>
		/// The setters in this group have no CharSet, so newVal is marshaled as ANSI text.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetProductName" ) ]				internal extern static int WorkerSetProductName(IntPtr dwID, string newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetProductFamily" ) ]			internal extern static int WorkerGetProductFamily(IntPtr dwID, out IntPtr pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetProductFamily" ) ]				internal extern static int WorkerSetProductFamily(IntPtr dwID, string newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetManufacturer" ) ]			internal extern static int WorkerGetManufacturer(IntPtr dwID, out IntPtr pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetManufacturer" ) ]				internal extern static int WorkerSetManufacturer(IntPtr dwID, string newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetVersionInfo" ) ]				internal extern static int WorkerGetVersionInfo(IntPtr dwID, out IntPtr pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetVersionInfo" ) ]				internal extern static int WorkerSetVersionInfo(IntPtr dwID, string newVal);

		/// <summary>
		/// Selecting a source negotiates the DSM version in the same way as opening a session.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSelectSource" ) ]				internal extern static int WorkerSelectSource(IntPtr dwID, int dsmVersion, out int dsmVersionInUse);
		/// <summary>
		/// The maximum image count is read and written as a plain int.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetMaxImages" ) ]				internal extern static int WorkerGetMaxImages(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetMaxImages" ) ]				internal extern static int WorkerSetMaxImages(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerCloseSession" ) ]				internal extern static int WorkerCloseSession(IntPtr dwID);

		/// <summary>
		/// ShowUI crosses as a 4-byte BOOL in both directions.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetShowUI" ) ]					internal extern static int WorkerGetShowUI(IntPtr dwID, out bool pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetShowUI" ) ]					internal extern static int WorkerSetShowUI(IntPtr dwID, bool newVal);
		/// <summary>
		/// From here the JPEG, TIFF, PDF, JBIG2 and PNG save options are declared with setters
		/// only, so this class offers no way to read them back.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveJPEGLumFactor" ) ]		internal extern static int WorkerSetSaveJPEGLumFactor(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveJPEGChromFactor" ) ]		internal extern static int WorkerSetSaveJPEGChromFactor(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveJPEGSubSampling" )]		internal extern static int WorkerSetSaveJPEGSubSampling(IntPtr dwID, int newVal);
		/// <summary>
		/// The progressive flag is a bool and marshals as a 4-byte BOOL, while the other JPEG
		/// options are ints.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveJPEGProgressive" )]		internal extern static int WorkerSetSaveJPEGProgressive(IntPtr dwID, bool newVal);
		/// <summary>
		/// This password setter sets no CharSet and so passes ANSI text, whereas the FTP and proxy
		/// setters that follow use UTF-16.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetPICPassword" ) ]				internal extern static int WorkerSetPICPassword(IntPtr dwID, string newVal);
		/// <summary>
		/// CharSet.Unicode on these three makes the user name, password and proxy server cross as
		/// wide strings.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSetFTPUserName" ) ]				internal extern static int WorkerSetFTPUserName(IntPtr dwID, string newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSetFTPPassword" ) ]				internal extern static int WorkerSetFTPPassword(IntPtr dwID, string newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSetProxyServer" ) ]				internal extern static int WorkerSetProxyServer(IntPtr dwID, string newVal);
		/// <summary>
		/// Takes only the instance id; WorkerGetPendingXfers reports a count as an int.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerCancelPendingXfers" ) ]			internal extern static int WorkerCancelPendingXfers(IntPtr dwID);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetPendingXfers" ) ]				internal extern static int WorkerGetPendingXfers(IntPtr dwID, out int pVal);

		/// <summary>
		/// Compression settings for each format are plain int values passed straight to the native
		/// side.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveTIFFCompression" ) ]			internal extern static int WorkerSetSaveTIFFCompression(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSavePDFCompression") ]				internal extern static int WorkerSetSavePDFCompression(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSavePDFSwapBlackAndWhite" ) ]	internal extern static int WorkerSetSavePDFSwapBlackAndWhite(IntPtr dwID, bool newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveJBIG2EncodeModeCompression")]	internal extern static int WorkerSetSaveJBIG2EncodeModeCompression(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveJBIG2FileOrgCompression")]		internal extern static int WorkerSetSaveJBIG2FileOrgCompression(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveJBIG2InvertedRegion")]		internal extern static int WorkerSetSaveJBIG2InvertedRegion(IntPtr dwID, bool newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveJBIG2LoosenessCompression")]	internal extern static int WorkerSetSaveJBIG2LoosenessCompression(IntPtr dwID, int newVal);


		/// <summary>
		/// The PNG flags are bools (4-byte BOOL on the native side) and the colors are passed as
		/// single ints.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSavePNGInterlaced" ) ]				internal extern static int WorkerSetSavePNGInterlaced(IntPtr dwID, bool interlaced);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSavePNGSwapRedAndBlue" ) ]			internal extern static int WorkerSetSavePNGSwapRedAndBlue(IntPtr dwID, bool swapRedAndBlue);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSavePNGUseTransparencyColor" ) ]		internal extern static int WorkerSetSavePNGUseTransparencyColor(IntPtr dwID, bool useTransparencyColor);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSavePNGUseBackgroundColor" ) ]		internal extern static int WorkerSetSavePNGUseBackgroundColor(IntPtr dwID, bool useBackgroundColor);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSavePNGTransparencyColor" ) ]		internal extern static int WorkerSetSavePNGTransparencyColor(IntPtr dwID, int transparencyColor);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSavePNGBackgroundColor" ) ]		internal extern static int WorkerSetSavePNGBackgroundColor(IntPtr dwID, int backgroundColor);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSavePNGFilter" ) ]				internal extern static int WorkerSetSavePNGFilter(IntPtr dwID, int filter);

		/// <summary>
		/// A single bool switches the multi-page save option for the instance.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveMultiPage" ) ]				internal extern static int WorkerSetSaveMultiPage(IntPtr dwID, bool newVal);

		/// <summary>
		/// The data source list is addressed by an int Index alongside the count that
		/// WorkerGetDataSourceCount writes out; each list entry comes back as a raw IntPtr that the
		/// caller must convert.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetDataSourceCount"  ) ]			internal extern static int WorkerGetDataSourceCount(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetDataSourceList" ) ]				internal extern static int WorkerGetDataSourceList(IntPtr dwID, int Index, out IntPtr pVal);
		/// <summary>
		/// Chooses a data source by the same int Index used with WorkerGetDataSourceList.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetDataSource" ) ]					internal extern static int WorkerSetDataSource(IntPtr dwID, int Index);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCurrentDataSource" ) ]			internal extern static int WorkerGetCurrentDataSource(IntPtr dwID, out int pVal);

		/// <summary>
		/// Opening the DSM and selecting its version both take a requested version and report the
		/// version used.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerOpenDSM" ) ]					internal extern static int WorkerOpenDSM(IntPtr dwID, int dsmVersion, out int dsmVersionInUse);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSelectDSMVersion" ) ]				internal extern static int WorkerSelectDSMVersion(IntPtr dwID, int dsmVersion, out int dsmVersionInUse);
		/// <summary>
		/// Both custom data imports take a UTF-16 file name and no buffer, so the data moves
		/// through that file.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerGetCustomDSData" ) ]				internal extern static int WorkerGetCustomDSData(IntPtr dwID, string customDSDataFileName);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSetCustomDSData" ) ]				internal extern static int WorkerSetCustomDSData(IntPtr dwID, string customDSDataFileName);
		/// <summary>
		/// Displaying the UI also negotiates the DSM version through the in/out pair.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerDisplayUI" ) ]					internal extern static int WorkerDisplayUI(IntPtr dwID, int dsmVersion, out int dsmVersionInUse);

		/// <summary>
		/// WorkerSetCapability stores an int for the instance. None of the capability getters that
		/// follow name a capability, so what they report must come from state held for dwID, such
		/// as the value stored here.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapability" ) ]				internal extern static int WorkerGetCapability(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapability" ) ]				internal extern static int WorkerSetCapability(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapType" ) ]					internal extern static int WorkerGetCapType(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapSupported" ) ]				internal extern static int WorkerGetCapSupported(IntPtr dwID, out bool pVal);
		/// <summary>
		/// Current, default, minimum, maximum and step values all come back as float, whatever the
		/// capability's own type reported by WorkerGetCapType.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapValue" ) ]				internal extern static int WorkerGetCapValue(IntPtr dwID, out float pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapDefault" ) ]				internal extern static int WorkerGetCapDefault(IntPtr dwID, out float pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapMin" ) ]					internal extern static int WorkerGetCapMin(IntPtr dwID, out float pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapMax" ) ]					internal extern static int WorkerGetCapMax(IntPtr dwID, out float pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapStep" ) ]					internal extern static int WorkerGetCapStep(IntPtr dwID, out float pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapNumItems" ) ]				internal extern static int WorkerGetCapNumItems(IntPtr dwID, out int pVal);
		/// <summary>
		/// Item values are fetched one at a time by an int Index alongside the count from
		/// WorkerGetCapNumItems.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapItem" ) ]					internal extern static int WorkerGetCapItem(IntPtr dwID, int Index, out float pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetTwainConditionCode" ) ]		internal extern static int WorkerGetTwainConditionCode(IntPtr dwID, out int pVal);
		/// <summary>
		/// The condition description comes back as a raw pointer, not a marshaled string, so the
		/// caller converts it.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetTwainConditionDescription" ) ]	internal extern static int WorkerGetTwainConditionDescription(IntPtr dwID, out IntPtr pVal);

		/// <summary>
		/// The setters ending in Out take no capability identifier either; they pass type, values,
		/// range, step, item count and items for the instance, and WorkerSetCapOut then takes only
		/// the instance id.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapTypeOut" ) ]				internal extern static int WorkerSetCapTypeOut(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapValueOut" ) ]				internal extern static int WorkerSetCapValueOut(IntPtr dwID, float newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapMinOut" ) ]				internal extern static int WorkerSetCapMinOut(IntPtr dwID, float newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapMaxOut" ) ]				internal extern static int WorkerSetCapMaxOut(IntPtr dwID, float newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapStepOut" ) ]				internal extern static int WorkerSetCapStepOut(IntPtr dwID, float newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapNumItemsOut" ) ]			internal extern static int WorkerSetCapNumItemsOut(IntPtr dwID, int newVal);
		/// <summary>
		/// Each item is set individually by Index, so the count given to WorkerSetCapNumItemsOut
		/// and the indexes used here have to agree.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapItemOut" ) ]				internal extern static int WorkerSetCapItemOut(IntPtr dwID, int Index, float newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapOut" ) ]					internal extern static int WorkerSetCapOut(IntPtr dwID);

		/// <summary>
		/// The layout is read and written as four floats in left, top, right, bottom order, and the
		/// setter takes them in that same order.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetImageLayout" ) ]			internal extern static int WorkerGetImageLayout(IntPtr dwID, out float pImageLeft, out float pImageTop, out float pImageRight, out float pImageBottom );
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetImageLayout" ) ]				internal extern static int WorkerSetImageLayout(IntPtr dwID, float ImageLeft, float ImageTop, float ImageRight, float ImageBottom);

		/// <summary>
		/// Capability descriptions are looked up by an int Index and returned as a raw pointer for
		/// the caller to convert.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapDesc" ) ]					internal extern static int WorkerGetCapDesc(IntPtr dwID, int Index, out IntPtr pVal);

		/// <summary>
		/// The caption getter uses the same BSTR marshaling as the debug log file getter, so the
		/// native string is freed by the marshaler.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerGetCaption" ) ]					internal extern static int WorkerGetCaption(IntPtr dwID, [MarshalAs(UnmanagedType.BStr)]out string pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", CharSet=CharSet.Unicode, EntryPoint = "WorkerSetCaption" ) ]					internal extern static int WorkerSetCaption(IntPtr dwID, string newVal);
		/// <summary>
		/// Caption position and size are four separate int properties, each with its own getter and
		/// setter.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCaptionLeft" ) ]				internal extern static int WorkerGetCaptionLeft(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCaptionLeft" ) ]				internal extern static int WorkerSetCaptionLeft(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCaptionTop" ) ]				internal extern static int WorkerGetCaptionTop(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCaptionTop" ) ]				internal extern static int WorkerSetCaptionTop(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCaptionWidth" ) ]			internal extern static int WorkerGetCaptionWidth(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCaptionWidth" ) ]			internal extern static int WorkerSetCaptionWidth(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCaptionHeight" ) ]			internal extern static int WorkerGetCaptionHeight(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCaptionHeight" ) ]			internal extern static int WorkerSetCaptionHeight(IntPtr dwID, int newVal);
		/// <summary>
		/// Alignments are passed as int codes, and the shadow and clip flags below as 4-byte BOOLs.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetHAlign" ) ]					internal extern static int WorkerGetHAlign(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetHAlign" ) ]					internal extern static int WorkerSetHAlign(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetVAlign" ) ]					internal extern static int WorkerGetVAlign(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetVAlign" ) ]					internal extern static int WorkerSetVAlign(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetShadowText" ) ]				internal extern static int WorkerGetShadowText(IntPtr dwID, out bool pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetShadowText" ) ]				internal extern static int WorkerSetShadowText(IntPtr dwID, bool newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetClipCaption" ) ]				internal extern static int WorkerGetClipCaption(IntPtr dwID, out bool pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetClipCaption" ) ]				internal extern static int WorkerSetClipCaption(IntPtr dwID, bool newVal);
		/// <summary>
		/// The fore color is read and written as a single int.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetForeColor" ) ]				internal extern static int WorkerGetForeColor(IntPtr dwID, out int pVal );
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetForeColor" ) ]				internal extern static int WorkerSetForeColor(IntPtr dwID, int newVal);

		/// <summary>
		/// Both clipboard imports take only the instance id, so they act on whatever the native
		/// side holds for it.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerCopyToClipboard" ) ]					internal extern static int WorkerCopyToClipboard(IntPtr dwID);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerCutToClipboard" ) ]						internal extern static int WorkerCutToClipboard(IntPtr dwID);
		/// <summary>
		/// Extended capability and close-on-cancel flags each have a getter and a setter using
		/// 4-byte BOOL marshaling.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetEnableExtCaps" ) ]					internal extern static int WorkerGetEnableExtCaps(IntPtr dwID, out bool pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetEnableExtCaps" ) ]					internal extern static int WorkerSetEnableExtCaps(IntPtr dwID, bool newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCloseOnCancel" ) ]						internal extern static int WorkerGetCloseOnCancel(IntPtr dwID, out bool pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCloseOnCancel" ) ]						internal extern static int WorkerSetCloseOnCancel(IntPtr dwID, bool newVal);

		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapAdvanced" ) ]						internal extern static int WorkerGetCapAdvanced(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapAdvanced" ) ]						internal extern static int WorkerSetCapAdvanced(IntPtr dwID, int newVal);
		/// <summary>
		/// The extended info count and index are setters only; enabled state is the one extended
		/// info value that can be read back.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapExtInfoCount" ) ]					internal extern static int WorkerSetCapExtInfoCount(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapExtInfoIndex" ) ]					internal extern static int WorkerSetCapExtInfoIndex(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapExtInfoEnabled" ) ]				internal extern static int WorkerGetCapExtInfoEnabled(IntPtr dwID, out bool newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapExtInfoEnabled" ) ]				internal extern static int WorkerSetCapExtInfoEnabled(IntPtr dwID, bool newVal);
		/// <summary>
		/// Capability strings come back as raw pointers, by itself or by int Index for items, and
		/// must be converted by the caller.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapString" ) ]						internal extern static int WorkerGetCapString(IntPtr dwID, out IntPtr pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapItemString" ) ]				internal extern static int WorkerGetCapItemString(IntPtr dwID, int Index, out IntPtr pVal);
		/// <summary>
		/// Takes only the instance id and returns nothing but its int result.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetExtInfo" ) ]							internal extern static int WorkerGetExtInfo(IntPtr dwID);

		/// <summary>
		/// The transfer mode and save file type are passed as int codes.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetTransferMode" ) ]				internal extern static int WorkerGetTransferMode(IntPtr dwID, out int pVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetTransferMode" ) ]				internal extern static int WorkerSetTransferMode(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveFileType" ) ]				internal extern static int WorkerSetSaveFileType(IntPtr dwID, int newVal);

		/// <summary>
		/// The string setter has no CharSet, so newVal is marshaled as ANSI text.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapStringOut" ) ]				internal extern static int WorkerSetCapStringOut(IntPtr dwID, string newVal);

		/// <summary>
		/// Takes a buffer handle, not an instance id, and writes a pointer to the data plus its
		/// size in pnSize. Reading pnSize bytes from pBuffer is only meaningful between this call
		/// and WorkerUnlockAndFreeBuffer on the same handle.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerLockBuffer" ) ]						internal extern static int WorkerLockBuffer(IntPtr hBuffer, out IntPtr pBuffer, out int pnSize);
		/// <summary>
		/// Takes the same buffer handle passed to WorkerLockBuffer; after this call the pointer
		/// obtained from the lock is not to be read.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerUnlockAndFreeBuffer" ) ]			internal extern static int WorkerUnlockAndFreeBuffer(IntPtr hBuffer);

		/// <summary>
		/// The IFD offset flag is a bool despite its parameter name, while the offset itself is
		/// read and written as an int.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveUseIFDOffset" ) ]			internal extern static int WorkerSetSaveUseIFDOffset(IntPtr dwID, bool dwMode);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetSaveIFDOffset" ) ]				internal extern static int WorkerGetSaveIFDOffset(IntPtr dwID, out int dwMode);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetSaveIFDOffset" ) ]				internal extern static int WorkerSetSaveIFDOffset(IntPtr dwID, int dwMode);

		/// <summary>
		/// Frames are four floats in left, top, right, bottom order; item frames add an int Index,
		/// and the count goes through WorkerSetCapNumFrameItemsOut.
		/// </summary>
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapItemFrame" ) ]				internal extern static int WorkerGetCapItemFrame(IntPtr dwID, int Index, out float leftValue, out float topValue, out float rightValue, out float bottomValue);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapItemFrameOut" ) ]				internal extern static int WorkerSetCapItemFrameOut(IntPtr dwID, int Index, float leftValue, float topValue, float rightValue, float bottomValue);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapDefaultFrame" ) ]				internal extern static int WorkerGetCapDefaultFrame(IntPtr dwID, out float leftValue, out float topValue, out float rightValue, out float bottomValue);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapNumFrameItemsOut" ) ]			internal extern static int WorkerSetCapNumFrameItemsOut(IntPtr dwID, int newVal);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerGetCapFrame" ) ]					internal extern static int WorkerGetCapFrame(IntPtr dwID, out float leftValue, out float topValue, out float rightValue, out float bottomValue);
		[DllImport( "Drarivan.TwainPRO9.Common.9.4.0.5.ssm", EntryPoint = "WorkerSetCapFrameOut" ) ]				internal extern static int WorkerSetCapFrameOut(IntPtr dwID, float leftValue, float topValue, float rightValue, float bottomValue);



		//Delegate for worker callbacks.
		internal delegate int NOTIFYPROC(IntPtr dwID, int dwMsg, int dwData);


		/// <summary>
		/// Set only after WorkerLoaderInitialize returns, and cleared by UnloadWorkerDll, so a
		/// failed initialization leaves it false and the next call tries again.
		/// </summary>
		private static bool workerDllLoaded = false;
		/// <summary>
		/// Holds the loader created by the last load attempt; UnloadWorkerDll calls
		/// WorkerLoaderTerminate on it only while workerDllLoaded is true.
		/// </summary>
		private static WorkerLoader workerLoader;

		/// <summary>
		/// Returns the same file name used by every DllImport attribute in this class, so the two
		/// have to be changed together.
		/// </summary>
		private static string GetWorkerDllName()
		{
			return "Drarivan.TwainPRO9.Common.9.4.0.5.ssm";
		}

		/// <summary>
		/// Chooses the embedded resource that matches the bitness of the running process.
		/// </summary>
		private static string GetWorkerDllResourceName()
		{
			// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one; for example a 64-bit
			// host takes the first branch and gets the resource with Common64 in its name.
			if(IntPtr.Size==8)
			{
				 return "Drarivan.TwainProSdk.Drarivan.TwainPRO9.Common64.9.4.0.5.ssm";
			}
			else
			{
				 // A 32-bit process gets the resource without the 64 suffix, while the file name
				 // from GetWorkerDllName stays the same for both.
				 return "Drarivan.TwainProSdk.Drarivan.TwainPRO9.Common.9.4.0.5.ssm";
			}
		}

		
		// DLL Loading/unloading code.
		internal static void LoadWorkerDllFromResource()
		{
			// Locking on the type serializes loading against UnloadWorkerDll, so two threads
			// cannot both see workerDllLoaded as false and create two loaders.
			lock(typeof(WorkerImports))
			{
			    try
			    {
				    // A second call after a successful load skips all work, so loading is
				    // idempotent until UnloadWorkerDll clears the flag.
				    if(!workerDllLoaded)
				    {
						// A new loader is created on every load attempt, including a retry after
						// an earlier failure or a reload after unloading.
						workerLoader = new WorkerLoader();
						// Passes the library file name, the TPGUID constant and the
						// bitness-specific resource name; if this throws, the flag assignment
						// below is skipped.
						workerLoader.WorkerLoaderInitialize(GetWorkerDllName(), TPGUID, GetWorkerDllResourceName());
					    workerDllLoaded = true;
				    }
			    }
			    catch (WorkerLoaderException ex)
			    {
				    // When the loader throws, the check for a file at the loader's extraction path
				    // chooses between two reports: a file that is present yields the general
				    // initialization error, and a missing one lets the loader's own exception
				    // propagate.
				    if (System.IO.File.Exists(workerLoader.GetExtractionNameAndPath()))
				    {
                        // Replaces the loader exception with an InternalErrorException carrying a
                        // fixed message; the original exception is not attached to it.
                        throw new InternalErrorException("Could not initialize TwainPRO, are all of the correct files on this PC?");
				    }
				    else
				    {
					    // Rethrows the loader exception when no extracted file exists at the path
					    // the loader reports.
					    throw ex;
				    }
			    }
			    catch (System.Exception ex)
			    {
				    // Any other exception leaves the method unchanged in type, and workerDllLoaded
				    // stays false.
				    throw ex;
			    }
            }
		}

		/// <summary>
		/// Unloading is paired with LoadWorkerDllFromResource and uses the same lock and flag, so
		/// calling it when nothing is loaded does nothing.
		/// </summary>
		internal static void UnloadWorkerDll()
		{
            lock (typeof(WorkerImports))
            {
				// Guards against terminating a loader that never finished initializing or was
				// already terminated.
				if(workerDllLoaded)
				{
					// Terminates the loader from the last successful load; the workerLoader field
					// keeps its reference until the next load replaces it.
					workerLoader.WorkerLoaderTerminate();
					// Clearing the flag lets a later LoadWorkerDllFromResource call create and
					// initialize a fresh loader.
					workerDllLoaded = false;
				}
            }
		}
	}
}
