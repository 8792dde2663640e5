/*
 * Declares the native entry points of the PrintPro worker library and keeps a process-wide count
 * of its users, so that the library is brought in once and released when the last user leaves.
 * Most imports take the handle that PP_WrkrInit writes out as their first argument, return an int
 * produced by the native side, and pass values back through out parameters.
 * LoadWorkerDllFromResource and UnloadWorkerDll share _instanceCount, _loaded and _workerLoader
 * under _workerImportLock. The first load creates a WorkerLoader from the worker file name, the
 * GUID constant and a resource name chosen by process bitness. The unload that brings the count to
 * zero terminates that loader, so each load that returns normally needs one matching unload.
 */
namespace Drarivan.PrintProSdk
{
	using System;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Windows.Forms;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Threading;
	using System.Security.Cryptography;
	using System.Security.Policy;
	using Drarivan.Loader.Net;

	/// <summary>
	/// This class encapsulates all the native method imports required by
	/// PrintPro.NET.
	/// </summary>
	internal class WorkerImports
	{
		//Guid of PrintPro component
		private const string _printProGuid = "{7E8271D3-CFCC-456F-98D8-84CE0369E0A9}";

		//File name of the worker DLL
		private const string WorkerDllName = "Drarivan.PrintPro7.Common.7.0.1.6.ssm";

		/// <summary>
		/// Maintain the number of instances of a PrintPro object.
		/// </summary>
		private static int _instanceCount = 0;

		/// <summary>
		/// Flags whether the Worker Dll has been loaded or not.
		/// </summary>
		private static bool _loaded = false;
		
		/// <summary>
		/// Synchronization object.
		/// </summary>
		private static object _workerImportLock = new object();

		/// <summary>
		/// Worker Loader instance member.
		/// </summary>
		private static WorkerLoader _workerLoader = null;

		#region Worker Imports

		/// <summary>
		/// P/Invoke finds the library named by WorkerDllName the first time any import here is
		/// called, not when the class loads, so the file must be findable under that name by then.
		/// PP_WrkrInit writes the worker handle to pWrkId, and later calls receive it as pWrkId or
		/// dwID. The runtime turns pfnDR into a native function pointer but keeps the delegate
		/// alive only for this call. If the native side stores the pointer, the caller must hold a
		/// reference to the delegate for as long as it may be invoked. pUser passes through as a
		/// raw pointer.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_WrkrInit(out IntPtr pWrkId, 
			[MarshalAs(UnmanagedType.LPTStr)]string pComponentDllName, 
			int controlType,
			DesignRunProc pfnDR,
			IntPtr pUser);


		/// <summary>
		/// The solution name is marshalled as LPTStr, which is a UTF-16 string on Windows NT
		/// systems. The debug log file and most other strings below go out as BSTRs instead. The
		/// native signature decides which form is needed, so the two can't be swapped.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetSolutionName(IntPtr pWrkId, 
			[MarshalAs(UnmanagedType.LPTStr)]string solutionName);

		/// <summary>
		/// The key crosses as four separate 32-bit unsigned values, each by value, in the order pw0
		/// to pw3.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetSolutionKey(IntPtr pWrkId,
			uint pw0,
			uint pw1,
			uint pw2,
			uint pw3);

		/// <summary>
		/// Like the solution name, the OEM key is an LPTStr pointer that is valid only during the
		/// call.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetOEMLicenseKey(IntPtr pWrkId,
			[MarshalAs(UnmanagedType.LPTStr)]string OEMkey);

		/// <summary>
		/// These plain bool parameters marshal as a 4-byte Win32 BOOL, where nonzero means true.
		/// The VariantBool flags further down are 2-byte VARIANT_BOOLs, with -1 for true and 0 for
		/// false. Each MarshalAs choice has to match the width of its native parameter, or
		/// neighbouring bytes are misread.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDebug(IntPtr dwID, out bool pbEnabled);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetDebug(IntPtr dwID, bool bEnabled);

		/// <summary>
		/// For an out BSTR, the marshaller builds a managed string from the BSTR the native side
		/// returns and then frees that native copy, so callers have no native memory to release.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDebugLogFile(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]out string ppszFilename);

		/// <summary>
		/// For an input BSTR, the marshaller allocates the BSTR for the call and frees it
		/// afterwards. The native side has to copy the text if it keeps the name.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetDebugLogFile(IntPtr dwID, 
			[MarshalAs(UnmanagedType.BStr)]string pszFilename);

		/// <summary>
		/// Enum parameters such as DebugErrorLevel marshal as their underlying integer type. The
		/// numeric values of the managed enum must therefore agree with what the native side
		/// expects.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetErrorLevel(IntPtr dwID,
			out DebugErrorLevel pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetErrorLevel(IntPtr dwID,
			DebugErrorLevel newVal);
		
		/// <summary>
		/// Only a setter is declared for alignment, so the managed side cannot read this value back
		/// through these imports.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetAlignment(IntPtr dwID, 
			Alignment ieVal);

		/// <summary>
		/// The getters with a VariantBool out parameter read a 2-byte value that the marshaller
		/// converts to a managed bool; 0 becomes false.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetAutoMargin(IntPtr dwID,
			[MarshalAs(UnmanagedType.VariantBool)]out bool pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetAutoMargin(IntPtr dwID, 
			[MarshalAs(UnmanagedType.VariantBool)]bool bVal);

		/// <summary>
		/// Margins and positions cross as 4-byte floats in both directions. Each getter writes
		/// through its out parameter and leaves its int result to the native side.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetBMargin(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetBMargin(IntPtr dwID, 
			float fVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetBackStyle(IntPtr dwID,
			out BackStyle pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetBackStyle(IntPtr dwID, 
			BackStyle ieVal);

		/// <summary>
		/// Colors cross as 32-bit ints, and I4 only states that width explicitly. The value is
		/// passed unchanged, so any packing of colour channels the native side expects has to be
		/// done before the call.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetBackColor(IntPtr dwID,
			[MarshalAs(UnmanagedType.I4)]out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetBackColor(IntPtr dwID, 
			[MarshalAs(UnmanagedType.I4)]int clrVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetCollate(IntPtr dwID,
			[MarshalAs(UnmanagedType.VariantBool)]out bool pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetCollate(IntPtr dwID, 
			[MarshalAs(UnmanagedType.VariantBool)]bool bVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetColorMode(IntPtr dwID,
			out PrintColorMode pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetColorMode(IntPtr dwID, 
			PrintColorMode ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetCopies(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetCopies(IntPtr dwID, 
			int iVal);

		/// <summary>
		/// CurrentX and CurrentY each have a getter and a setter. DisplayX and DisplayY below have
		/// getters only.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetCurrentX(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetCurrentX(IntPtr dwID, 
			float fVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetCurrentY(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetCurrentY(IntPtr dwID, 
			float fVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDisplayX(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDisplayY(IntPtr dwID,
			out float pVal);

		/// <summary>
		/// The dither type is a plain int rather than an enum. Media type, paper bin, paper size
		/// and print quality work the same way, so the numbering of their values is left entirely
		/// to the callers.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDitherType(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetDitherType(IntPtr dwID, 
			int ieVal);

		/// <summary>
		/// The document name uses the BSTR form in both directions, with the ownership rules
		/// described at PP_GetDebugLogFile and PP_SetDebugLogFile.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDocName(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]out string pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetDocName(IntPtr dwID, 
			[MarshalAs(UnmanagedType.BStr)]string strVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDrawMode(IntPtr dwID,
			out DrawMode pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetDrawMode(IntPtr dwID, 
			DrawMode ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDrawStyle(IntPtr dwID,
			out DrawStyle pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetDrawStyle(IntPtr dwID, 
			DrawStyle ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDrawWidth(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetDrawWidth(IntPtr dwID, 
			int iVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDuplex(IntPtr dwID,
			out PrintDuplex pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetDuplex(IntPtr dwID, 
			PrintDuplex ieVal);

		/// <summary>
		/// Duplex capability is read-only here and comes back as a VARIANT_BOOL, unlike
		/// PP_GetDuplex, which returns a PrintDuplex enum.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetDuplexCap(IntPtr dwID,
			[MarshalAs(UnmanagedType.VariantBool)]out bool pVal);


		/// <summary>
		/// Evaluation mode has a getter and a setter, both typed with the EvaluationMode enum.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetEvaluationMode(IntPtr dwID,
			out EvaluationMode pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetEvaluationMode(IntPtr dwID, 
			EvaluationMode ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetFillColor(IntPtr dwID,
			[MarshalAs(UnmanagedType.I4)]out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetFillColor(IntPtr dwID, 
			[MarshalAs(UnmanagedType.I4)]int clrVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetFillStyle(IntPtr dwID,
			out FillStyle pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetFillStyle(IntPtr dwID, 
			FillStyle ieVal);

		/// <summary>
		/// The font crosses as a raw pointer whose value is passed as is. Whatever it points to
		/// stays owned by the caller and must remain valid at least for the duration of the call.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetFont(IntPtr dwID, 
			IntPtr pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetForeColor(IntPtr dwID,
			[MarshalAs(UnmanagedType.I4)]out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetForeColor(IntPtr dwID, 
			[MarshalAs(UnmanagedType.I4)]int clrVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetHardwareMargin(IntPtr dwID,
			[MarshalAs(UnmanagedType.VariantBool)]out bool pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetHardwareMargin(IntPtr dwID, 
			[MarshalAs(UnmanagedType.VariantBool)]bool bVal);

		/// <summary>
		/// The device-context handles come back as raw IntPtr values. The marshaller neither tracks
		/// nor releases them.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GethDC(IntPtr dwID,
			out IntPtr pVal);
	
		/// <summary>
		/// The DIB handle is handed over as a raw IntPtr. Which side owns it afterwards is not
		/// settled by this declaration.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SethDib(IntPtr dwID, 
			IntPtr pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GethMetaDC(IntPtr dwID,
			out IntPtr pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetIcmIntent(IntPtr dwID,
			out IcmIntent pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetIcmIntent(IntPtr dwID, 
			IcmIntent ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetIcmMethod(IntPtr dwID,
			out IcmMethod pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetIcmMethod(IntPtr dwID, 
			IcmMethod ieVal);

		/// <summary>
		/// The ICM profile names use BSTR in both directions, like the other string properties.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetIcmMonitorProfileName(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]out string pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetIcmMonitorProfileName(IntPtr dwID, 
			[MarshalAs(UnmanagedType.BStr)]string strVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetIcmPrinterProfileName(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]out string pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetIcmPrinterProfileName(IntPtr dwID, 
			[MarshalAs(UnmanagedType.BStr)]string strVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetIcmProfileRenderIntent(IntPtr dwID,
			out IcmRenderIntent pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetIcmProfileRenderIntent(IntPtr dwID, 
			IcmRenderIntent ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetIcmWantProof(IntPtr dwID,
			[MarshalAs(UnmanagedType.VariantBool)]out bool pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetIcmWantProof(IntPtr dwID, 
			[MarshalAs(UnmanagedType.VariantBool)]bool bVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetLmargin(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetLmargin(IntPtr dwID, 
			float fVal);

		/// <summary>
		/// The maximum DPI is a single int. The full list of supported resolutions comes from the
		/// count-and-index pair that follows.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetMaxDpi(IntPtr dwID, out int pVal);

		/// <summary>
		/// The count written here is the number of index positions that PP_GetSupportedDpis reports
		/// on, with one x/y pair per position.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetNumSupportedDpis(IntPtr dwID, 
			out int numSupportedDpis);

		/// <summary>
		/// The horizontal and vertical DPI of the entry at supportedDpiIndex come back as two
		/// separate out ints. The native side decides whether the index starts at zero.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetSupportedDpis(IntPtr dwID, 
			int supportedDpiIndex,
			out int xDpi,
			out int yDpi);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetMediaType(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetMediaType(IntPtr dwID, 
			int ieVal);

		/// <summary>
		/// The bin, copy, paper and printer counts are read-only ints written through out
		/// parameters.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetNumBins(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetNumCopies(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetNumPapers(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetNumPrinters(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetOrientation(IntPtr dwID,
			out Orientation pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetOrientation(IntPtr dwID, 
			Orientation ieVal);

		/// <summary>
		/// The output file name is only set, never read back, through these imports.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetOutputFileName(IntPtr dwID, 
			[MarshalAs(UnmanagedType.BStr)]string strVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPage(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPaperBin(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPaperBin(IntPtr dwID, 
			int ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPaperSize(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPaperSize(IntPtr dwID, 
			int ieVal);

		/// <summary>
		/// From-page and to-page have getters and setters. Min and max page are set-only, and the
		/// range selection is typed with the PrintRangeSelection enum.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPdFromPage(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPdFromPage(IntPtr dwID, 
			int iVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPdMaxPage(IntPtr dwID, 
			int iVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPdMinPage(IntPtr dwID, 
			int iVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPdRange(IntPtr dwID,
			out PrintRangeSelection pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPdRange(IntPtr dwID, 
			PrintRangeSelection iVal);

		/// <summary>
		/// The range-enable value is an int rather than a bool, so the caller's number reaches the
		/// native side as a 32-bit integer with no bool conversion.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPdRangeEnable(IntPtr dwID, 
			int iVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPdToPage(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPdToPage(IntPtr dwID, 
			int iVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPHeight(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPrinterDriverName(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]out string pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPrinterName(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]out string pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPrinterPortName(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]out string pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPrinterNum(IntPtr dwID,
			out int pVal);

		/// <summary>
		/// Both preview images come back as raw handles in out IntPtr parameters that the
		/// marshaller does not release.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPrintPreviewDib(IntPtr dwID,
			out IntPtr pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPrintPreviewDdb(IntPtr dwID, 
			out IntPtr pVal);

		/// <summary>
		/// PP_SetPrintPreviewOnly, PP_SetPrintToFile and PP_SetWordWrap take VARIANT_BOOLs. The
		/// flags in PP_SetDebug and PS_Initialize take 4-byte BOOLs.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPrintPreviewOnly(IntPtr dwID, 
			[MarshalAs(UnmanagedType.VariantBool)]bool bVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPrintPreviewScale(IntPtr dwID,
			out PrintPreviewScale pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPrintPreviewScale(IntPtr dwID, 
			PrintPreviewScale ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPrintQuality(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPrintQuality(IntPtr dwID, 
			int ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetPrintToFile(IntPtr dwID, 
			[MarshalAs(UnmanagedType.VariantBool)]bool bVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPWidth(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetRequestedDpi(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetRequestedDpi(IntPtr dwID, 
			int iVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetResX(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetResY(IntPtr dwID,
			out int pVal);

		/// <summary>
		/// The save file type is set-only and typed with the SaveFileType enum.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetSaveFileType(IntPtr dwID, 
			SaveFileType ieVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetScaleHeight(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetScaleWidth(IntPtr dwID,
			out float pVal);

		/// <summary>
		/// The template file name uses the BSTR form in both directions.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetTemplateFile(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]out string pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetTemplateFile(IntPtr dwID, 
			[MarshalAs(UnmanagedType.BStr)]string strVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetTMargin(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetTMargin(IntPtr dwID, 
			float fVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetTTOptions(IntPtr dwID,
			out TrueTypeOption pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetTTOptions(IntPtr dwID, 
			TrueTypeOption ieVal);

		/// <summary>
		/// The twips-per-pixel factors are read-only floats for each axis.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetTwipsPerPixelX(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetTwipsPerPixelY(IntPtr dwID,
			out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetWordWrap(IntPtr dwID, 
			[MarshalAs(UnmanagedType.VariantBool)]bool bVal);

		/// <summary>
		/// Zoom is an int in both directions.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetZoom(IntPtr dwID,
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetZoom(IntPtr dwID, 
			int iVal);

		/// <summary>
		/// PP_PaperID takes a paper number and writes an ID. PP_PaperNum below takes an ID and
		/// writes a number, and PP_PaperName writes a BSTR name for a number. The three PP_Bin
		/// imports repeat the same shape for bins.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PaperID(IntPtr dwID, 
			int PaperNum, 
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PaperName(IntPtr dwID, 
			int PaperNum, 
			[MarshalAs(UnmanagedType.BStr)]out string pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PaperNum(IntPtr dwID, 
			int PaperID, 
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_BinID(IntPtr dwID, 
			int BinNum, 
			out int pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_BinName(IntPtr dwID, 
			int BinNum, 
			[MarshalAs(UnmanagedType.BStr)]out string pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_BinNum(IntPtr dwID, 
			int BinID, 
			out int pVal);

		/// <summary>
		/// Every argument goes by value in the declared order. The corner coordinates are 4-byte
		/// floats, and the angles are 8-byte doubles. On a 32-bit stdcall call, a width mismatch
		/// with the native signature shifts every later argument on the stack.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_DrawArc(IntPtr dwID, 
			float X1, 
			float Y1, 
			float X2, 
			float Y2,
			double StartAngle, 
			double EndAngle,
			[MarshalAs(UnmanagedType.I4)]int penColor);

		/// <summary>
		/// The pen color comes before Aspect, and Aspect is a double while the centre and radius
		/// are floats. The order and widths must match the native function exactly.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_DrawCircle(IntPtr dwID, 
			float X, 
			float Y, 
			float Radius,
			[MarshalAs(UnmanagedType.I4)]int penColor, 
			double Aspect);

		/// <summary>
		/// The four control points are passed as eight floats, X before Y for each point, followed
		/// by the pen color.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_DrawCurve(IntPtr dwID, 
			float X1, 
			float Y1, 
			float X2, 
			float Y2, 
			float X3, 
			float Y3, 
			float X4, 
			float Y4,
			[MarshalAs(UnmanagedType.I4)]int penColor);

		/// <summary>
		/// Box and Fill are 2-byte VARIANT_BOOLs that follow the 4-byte color.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_DrawLine(IntPtr dwID, 
			float X1, 
			float Y1, 
			float X2, 
			float Y2,
			[MarshalAs(UnmanagedType.I4)]int penColor, 
			[MarshalAs(UnmanagedType.VariantBool)]bool Box, 
			[MarshalAs(UnmanagedType.VariantBool)]bool Fill);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_DrawPie(IntPtr dwID, 
			float X1, 
			float Y1, 
			float X2, 
			float Y2,
			double StartAngle, 
			double EndAngle,
			[MarshalAs(UnmanagedType.I4)]int penColor);

		/// <summary>
		/// All twelve coordinates are always passed, and numPoints goes alongside them. A caller
		/// with fewer points must still supply values for the unused slots.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_DrawPolygon(IntPtr dwID, 
			float X1, 
			float Y1, 
			float X2, 
			float Y2, 
			float X3, 
			float Y3, 
			float X4, 
			float Y4, 
			float X5, 
			float Y5, 
			float X6, 
			float Y6,
			[MarshalAs(UnmanagedType.I4)]int penColor, 
			int numPoints);

		/// <summary>
		/// RoundW and RoundH are floats placed between the corners and the pen color.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_DrawRoundRect(IntPtr dwID, 
			float X1, 
			float Y1, 
			float X2, 
			float Y2,
			float RoundW, 
			float RoundH,
			[MarshalAs(UnmanagedType.I4)]int penColor);

		/// <summary>
		/// The document and preview lifecycle imports take only the worker handle. Any ordering
		/// between start, new page and end calls is enforced on the native side.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_EndPrintDoc(IntPtr dwID);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_EndPrintPreview(IntPtr dwID);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_GetPrintPreview(IntPtr dwID, int pageNum);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_KillPrintDoc(IntPtr dwID);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_NewPage(IntPtr dwID);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PrintDialog(IntPtr dwID);

		/// <summary>
		/// PP_PrintDIB takes two rectangles, each given as X, Y, width and height. Its Aspect is a
		/// VARIANT_BOOL, unlike the double Aspect of PP_DrawCircle.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PrintDIB(IntPtr dwID, 
			float X1, 
			float Y1, 
			float Width1, 
			float Height1, 
			float X2, 
			float Y2, 
			float Width2, 
			float Height2,
			[MarshalAs(UnmanagedType.VariantBool)]bool Aspect);

		/// <summary>
		/// LineItem is a plain int passed by value.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PrintTemplateDIB(IntPtr dwID, int LineItem);

		/// <summary>
		/// The text goes out as a BSTR that the marshaller frees after the call.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PrintText(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]string prntStr);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PrintTextAligned(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]string prntStr, 
			float X1, 
			float Y1, 
			float X2, 
			float Y2);

		/// <summary>
		/// The position comes before the string here, whereas PP_PrintTextAligned takes the string
		/// first. The angle is an int, and the pivot is a RotationPivotMode enum.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PrintTextRotated(IntPtr dwID, 
			float X, 
			float Y,
			[MarshalAs(UnmanagedType.BStr)]string prntStr, 
			int Angle, 
			RotationPivotMode Mode);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SelectDefaultPrinter(IntPtr dwID);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SelectPrinter(IntPtr dwID, int PrinterNum);

		/// <summary>
		/// A printer can be chosen by number with PP_SelectPrinter or by name here, with the name
		/// passed as a BSTR.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SelectPrinterByName(IntPtr dwID, 
			[MarshalAs(UnmanagedType.BStr)]string PrinterName);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetDefaultPrinter(IntPtr dwID);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_SetupDialog(IntPtr dwID);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_StartPrintDoc(IntPtr dwID);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_StartPrintPreview(IntPtr dwID);

		/// <summary>
		/// Text measurement sends the string as a BSTR and writes the size as a float through the
		/// out parameter.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_TextWidth(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]string textStr, out float pVal);

		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_TextHeight(IntPtr dwID,
			[MarshalAs(UnmanagedType.BStr)]string textStr, out float pVal);

		/// <summary>
		/// PP_FreeWorkspace is the only import with a void return, so no result can be checked.
		/// Passing the pointer by reference lets the native side write a new value back into the
		/// caller's variable.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern void PP_FreeWorkspace(ref IntPtr pObj);

		/// <summary>
		/// The handle is passed by reference, so the native side can write back to the caller's
		/// variable.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PS_Destroy(ref IntPtr dwPrintProID);

		/// <summary>
		/// PS_Initialize writes its handle through pPrintProId. pPeg passes as a raw pointer, and
		/// bAllocateBuffer is a 4-byte BOOL.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PS_Initialize(out IntPtr pPrintProId,
			IntPtr pPeg,
			bool bAllocateBuffer);


		/// <summary>
		/// This import takes no worker handle. pScanLine0 points at the first pixel row, and stride
		/// gives the byte distance between rows. For example, a row 100 pixels wide at 32 bits per
		/// pixel holds 100 × 4 = 400 bytes of pixels. The palette array is pinned and passed as a
		/// pointer to its first element with no length attached, so paletteLength has to describe
		/// the array. The resulting handle comes back through outHDib.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_PixelDataToDib(
			IntPtr pScanLine0,
			int width, 
			int height, 
			int stride, 
			uint bitsPerPixel,
			[MarshalAs(UnmanagedType.LPArray)]int[] palette,
			uint paletteLength,
			PrintPro.BitmapToDibPixelFormat pixelFormat,
			out IntPtr outHDib);


		/// <summary>
		/// The DIB pointer is passed by reference, so the native side can update the caller's
		/// variable.
		/// </summary>
		[DllImport(WorkerDllName, CallingConvention = CallingConvention.StdCall)]
		internal static extern int PP_DestroyDib(
			ref IntPtr pDib);

		#endregion

		#region Worker Loading
		/// <summary>
		/// Delegate to run designer stuff
		/// </summary>
		internal delegate bool DesignRunProc(int dwID);

		/// <summary>
		/// This returns the same text as the WorkerDllName constant. The loader receives this value
		/// while the imports bind to the constant, so the two must change together.
		/// </summary>
		public static string GetWorkerDllName()
		{
			return "Drarivan.PrintPro7.Common.7.0.1.6.ssm";

		}//end GetWorkerDllName

		/// <summary>
		/// This chooses the embedded resource for the process bitness. Both variants are handed to
		/// the loader under the single file name from GetWorkerDllName.
		/// </summary>
		public static string GetWorkerDllResourceName()
		{
			// IntPtr.Size is 8 in a 64-bit process, which can load only 64-bit native libraries.
			if (IntPtr.Size == 8)
				return "Drarivan.PrintProSdk.Drarivan.PrintPro7.Common64.7.0.1.6.ssm";

			// Any pointer size other than 8, meaning a 32-bit process, selects this resource.
			return "Drarivan.PrintProSdk.Drarivan.PrintPro7.Common.7.0.1.6.ssm";

		}//end WorkerDllResourceName
		
		/// <summary>
		/// This method will "increment" the flag for the number of instances of a PrintPro object,
		/// extract the Worker DLL if the load flag is false, and set the load flag to true in
		/// a thread safe fashion, so the coder doesn't have to think about threading when doing
		/// this type thing.
		/// </summary>
		internal static  void LoadWorkerDllFromResource()
		{
			// The lock makes the count change, the _loaded check, the loader creation and the flag
			// update act as one step. Without it, two first callers could each create a
			// WorkerLoader. UnloadWorkerDll takes the same lock.
			lock(_workerImportLock)
			{
				try
				{
					// The count is raised before the load is attempted, and the catch blocks undo
					// it on failure. For example, the first caller moves the count from 0 to 1 and
					// loads; a second caller moves it from 1 to 2 and skips the load.
					Interlocked.Increment(ref _instanceCount);
					if(!_loaded)
					{
						// A new WorkerLoader is created whenever _loaded is false, and it replaces
						// any earlier reference held in _workerLoader.
						_workerLoader = new WorkerLoader();
						// The loader receives the worker file name, the component GUID constant
						// and the bitness-specific resource name. If this call throws, control
						// goes to the catch blocks with _loaded still false.
						_workerLoader.WorkerLoaderInitialize(
							WorkerImports.GetWorkerDllName(),
							_printProGuid,
							WorkerImports.GetWorkerDllResourceName()
							);
						// The flag is set only after initialization returns, so a failed attempt
						// leaves the next caller to try again.
						_loaded = true;
					}
				}
				catch(WorkerLoaderException workerLoaderExcept)
				{
					// If the extracted file already exists on disk, the exception is swallowed and
					// the caller continues, keeping its count like a successful caller. _loaded
					// stays false in that case, so the next call runs the loader again. Otherwise
					// the instance count is rolled back because this caller did not get a load.
					// See if Dlls have been loaded already
					if (!System.IO.File.Exists(_workerLoader.GetExtractionNameAndPath()))
					{
						System.Threading.Interlocked.Decrement( ref _instanceCount );
						throw workerLoaderExcept;
					}
				}
				catch(Exception exc)
				{
					// Any other exception undoes this caller's increment, for example 0 to 1 and
					// back to 0, and is rethrown with _loaded unchanged.
					System.Threading.Interlocked.Decrement( ref _instanceCount );					  
					throw exc;
				}
			}
		}

		/// <summary>
		/// This method will decrement the number of instances of a PrintPro object,
		/// and if the number of instances is 0, try to unload the worker DLL
		/// </summary>
		internal static void UnloadWorkerDll()
		{
			// This uses the same lock as LoadWorkerDllFromResource, so an unload cannot interleave
			// with a load's check-and-create sequence.
			lock(_workerImportLock)
			{
				// When _loaded is false, this call leaves _instanceCount untouched.
				if(_loaded)
				{
					// Only the unload that reaches zero terminates the loader. For example, after
					// two loads the count is 2: the first unload takes it to 1 and keeps the
					// loader, and the second takes it to 0 and terminates it.
					if(Interlocked.Decrement(ref _instanceCount) == 0)
					{
						// Unload Worker Dll
						_workerLoader.WorkerLoaderTerminate();
						// Clearing the flag makes the next load create and initialize a fresh
						// WorkerLoader.
						_loaded = false;
					}
				}
			}
		}
		#endregion
	}
}
