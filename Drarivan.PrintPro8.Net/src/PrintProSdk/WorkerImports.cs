/*
 * Declares the entry points of the native PrintPro worker library and manages that library's
 * lifetime as it is unpacked from an embedded resource. Most functions take the worker handle
 * produced by PP_WrkrInit as their first argument and return a 32-bit status code. Getters write
 * their result through out parameters. LoadWorkerDllFromResource and UnloadWorkerDll wrap use of
 * the library in a reference count guarded by _workerImportLock. The first load creates and
 * initializes a WorkerLoader. The unload that brings the count to zero terminates that loader and
 * clears _loaded, so a later load starts over.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;

namespace Drarivan.PrintProSdk
{
	// A static container for all PrintPro worker function prototypes used through-out the .NET wrapper
	internal class WorkerImports
	{	
		/// <summary>
		/// Identifier passed unchanged as the second argument of WorkerLoaderInitialize; nothing
		/// else in this class reads it.
		/// </summary>
		private const string _printProGuid = "{804DDC16-552E-4FF5-A792-28A859B77B5B}";
		/// <summary>
		/// Number of callers currently holding the worker library. LoadWorkerDllFromResource adds
		/// one on entry and takes it back only when it rethrows. UnloadWorkerDll takes one away,
		/// but only while _loaded is true. Example: two loads give 2; the first unload gives 1 and
		/// keeps the library; the second gives 0 and terminates the loader.
		/// </summary>
		private static int _instanceCount = 0;
		/// <summary>
		/// Set only after WorkerLoaderInitialize returns normally, and cleared by the unload that
		/// drops the count to zero. It decides whether a load runs the loader and whether an unload
		/// counts down at all.
		/// </summary>
		private static bool _loaded = false;
		/// <summary>
		/// Serializes every change to _instanceCount, _loaded and _workerLoader.
		/// </summary>
		private static Object _workerImportLock = new Object();
		/// <summary>
		/// Kept from the first load until the final unload so the same object can be terminated. It
		/// stays null until a load creates one. A new loader replaces it every time a load runs
		/// while _loaded is false.
		/// </summary>
		private static Loader.Net.WorkerLoader _workerLoader = null;
		
		#region Start-up, cleanup, and general functions

		/// <summary>
		/// Creates a worker and returns its handle through pWrkId; that handle is the dwID the
		/// property, drawing and document calls below expect. The component name is marshaled as a
		/// platform-dependent character string, which is wide characters on NT-based Windows. pfnDR
		/// becomes a native function pointer that does not keep the delegate alive, so the caller
		/// must hold a reference to the DesignRunProc for as long as the worker may call it. pUser
		/// crosses as a raw pointer with no marshaling.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_WrkrInit(out IntPtr pWrkId,[MarshalAs(UnmanagedType.LPTStr)] string pComponentDllName, 
			[MarshalAs(UnmanagedType.I4)] int controlType, DesignRunProc pfnDR, IntPtr pUser);
			
		/// <summary>
		/// Takes the handle from PP_WrkrInit. The name uses the same platform-dependent string
		/// marshaling as the component name there, not the BSTR form that most string setters
		/// further down use.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetSolutionName(IntPtr pWrkId, [MarshalAs(UnmanagedType.LPTStr)] string solutionName);
					
		/// <summary>
		/// The key crosses as four separate unsigned 32-bit values rather than as an array, so each
		/// part is copied by value and the native side receives no buffer or length.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetSolutionKey(IntPtr pWrkId,[MarshalAs(UnmanagedType.U4)]uint pw0,[MarshalAs(UnmanagedType.U4)]uint pw1,
					[MarshalAs(UnmanagedType.U4)]uint pw2,[MarshalAs(UnmanagedType.U4)]uint pw3);
		
		/// <summary>
		/// Same string marshaling as PP_SetSolutionName; the int result is the worker's status for
		/// the call.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetOEMLicenseKey(IntPtr pWrkId, [MarshalAs(UnmanagedType.LPTStr)] string OEMkey);
				
		/// <summary>
		/// Unlike the Boolean properties further down, pbEnabled has no MarshalAs. It is therefore
		/// read as the 4-byte Win32 BOOL that is the default for bool, where any nonzero value
		/// becomes true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDebug(IntPtr dwID, 
					out bool pbEnabled);

		/// <summary>
		/// bEnabled likewise goes out as a 4-byte BOOL, 1 for true and 0 for false. This is not the
		/// 2-byte VARIANT_BOOL used by PP_SetAutoMargin and the other VariantBool setters.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetDebug(IntPtr dwID,
					bool bEnabled);
		
		/// <summary>
		/// The filename comes back as a BSTR. The marshaler copies it into a managed string and
		/// frees the native BSTR, so the caller has nothing to release. A null BSTR arrives as a
		/// null string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDebugLogFile(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] out string ppszFilename);

		/// <summary>
		/// For the duration of the call the marshaler allocates a BSTR copy of pszFilename and
		/// frees it afterwards. A null string is passed as a null BSTR.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetDebugLogFile(IntPtr dwID,
					[MarshalAs(UnmanagedType.BStr)] string pszFilename);
					
		/// <summary>
		/// The level arrives as the enum's underlying integer; a number that DebugErrorLevel does
		/// not name still comes through, as an unnamed enum value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetErrorLevel(IntPtr dwID, out DebugErrorLevel pVal);

		/// <summary>
		/// The enum is passed by its underlying integer value, so the worker, not this declaration,
		/// decides what an out-of-range level does.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetErrorLevel(IntPtr dwID, DebugErrorLevel newVal);
			
		/// <summary>
		/// Write-only from this class: no matching getter for alignment is declared.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetAlignment(IntPtr dwID, Alignment ieVal);
			
		/// <summary>
		/// VariantBool reads a 2-byte VARIANT_BOOL, where 0 becomes false and any other value,
		/// normally -1, becomes true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetAutoMargin(IntPtr dwID, 
					[MarshalAs(UnmanagedType.VariantBool)] out bool pVal);
		
		/// <summary>
		/// true is sent as VARIANT_TRUE (-1) and false as 0, in a 2-byte value; mixing this up with
		/// the 4-byte BOOL used by PP_SetDebug would change the stack layout of the call.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetAutoMargin(IntPtr dwID,
					[MarshalAs(UnmanagedType.VariantBool)] bool bVal);
												
		/// <summary>
		/// Margins and pen positions travel as 4-byte floats by value; no unit conversion happens
		/// in this declaration.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetBMargin(IntPtr dwID, out float pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetBMargin(IntPtr dwID, float fVal);
				
		/// <summary>
		/// Back style is exchanged as the BackStyle enum's integer value in both directions.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetBackStyle(IntPtr dwID, out BackStyle pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetBackStyle(IntPtr dwID, BackStyle ieVal);
		
		/// <summary>
		/// Colors cross as plain 32-bit ints in both directions; how the channels are packed is
		/// left to the caller and the worker.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetBackColor(IntPtr dwID,
					[MarshalAs(UnmanagedType.I4)] out int pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetBackColor(IntPtr dwID,
					[MarshalAs(UnmanagedType.I4)] int clrVal);
		
		/// <summary>
		/// Collation is another VARIANT_BOOL getter, with the same 0-is-false reading as
		/// PP_GetAutoMargin.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetCollate(IntPtr dwID,
					[MarshalAs(UnmanagedType.VariantBool)] out bool pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetCollate(IntPtr dwID,
					[MarshalAs(UnmanagedType.VariantBool)] bool bVal);
		
		/// <summary>
		/// Color mode uses the PrintColorMode enum rather than a raw int, unlike dither type and
		/// media type below.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetColorMode(IntPtr dwID, out PrintColorMode pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetColorMode(IntPtr dwID, PrintColorMode ieVal);
		
		/// <summary>
		/// A separate entry point from PP_GetNumCopies further down; this class does not relate the
		/// two values.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetCopies(IntPtr dwID, out int pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetCopies(IntPtr dwID, int iVal);	
						
		/// <summary>
		/// Current X and Y have both getters and setters, unlike the display coordinates below,
		/// which are read-only here.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetCurrentX(IntPtr dwID, out float pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetCurrentX(IntPtr dwID, float fVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetCurrentY(IntPtr dwID, out float pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetCurrentY(IntPtr dwID, float fVal);
				
		/// <summary>
		/// Read-only: no PP_SetDisplayX is declared.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDisplayX(IntPtr dwID, out float pVal);	
	
		/// <summary>
		/// Read-only counterpart of PP_GetDisplayX for the vertical axis.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDisplayY(IntPtr dwID, out float pVal);	
	
		/// <summary>
		/// Takes and returns a raw int rather than an enum type, so any number passes through this
		/// declaration unchecked.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDitherType(IntPtr dwID, out int pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetDitherType(IntPtr dwID, int ieVal);	

		/// <summary>
		/// Document name comes back as a BSTR that the marshaler converts and frees.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDocName(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] out string pVal);
						
		/// <summary>
		/// The setter allocates a temporary BSTR for strVal and frees it once the call returns.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetDocName(IntPtr dwID,
					[MarshalAs(UnmanagedType.BStr)] string strVal);
		
		/// <summary>
		/// Draw mode, draw style, fill style and duplex each exchange their enum's integer value
		/// through a get/set pair.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDrawMode(IntPtr dwID, out DrawMode pVal);	
			
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetDrawMode(IntPtr dwID, DrawMode ieVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDrawStyle(IntPtr dwID, out DrawStyle pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetDrawStyle(IntPtr dwID, DrawStyle ieVal);	
					
		/// <summary>
		/// Pen width is an int, not a float like the margins and positions.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDrawWidth(IntPtr dwID, out int pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetDrawWidth(IntPtr dwID, int iVal);
			
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDuplex(IntPtr dwID, out PrintDuplex pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetDuplex(IntPtr dwID, PrintDuplex ieVal);
		
		/// <summary>
		/// Read-only capability flag, returned as a VARIANT_BOOL.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetDuplexCap(IntPtr dwID, 
					[MarshalAs(UnmanagedType.VariantBool)] out bool pVal);

		/// <summary>
		/// Evaluation mode is exchanged as the EvaluationMode enum's integer value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetEvaluationMode(IntPtr dwID, out EvaluationMode pVal);

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetEvaluationMode(IntPtr dwID, EvaluationMode ieVal);
					
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetFillColor(IntPtr dwID, 
					[MarshalAs(UnmanagedType.I4)] out int pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetFillColor(IntPtr dwID,
					[MarshalAs(UnmanagedType.I4)] int clrVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetFillStyle(IntPtr dwID, out FillStyle pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetFillStyle(IntPtr dwID, FillStyle ieVal);
		
		/// <summary>
		/// The font crosses as a raw IntPtr with nothing marshaled, so whatever it points to must
		/// stay valid for the call; no getter for the font is declared.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetFont(IntPtr dwID, IntPtr pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetForeColor(IntPtr dwID,
					[MarshalAs(UnmanagedType.I4)] out int pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetForeColor(IntPtr dwID,
					[MarshalAs(UnmanagedType.I4)] int clrVal);
		
		/// <summary>
		/// Hardware margin is a VARIANT_BOOL pair like auto margin.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetHardwareMargin(IntPtr dwID, 
					[MarshalAs(UnmanagedType.VariantBool)] out bool pVal);

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetHardwareMargin(IntPtr dwID,
					[MarshalAs(UnmanagedType.VariantBool)] bool bVal);
		
		/// <summary>
		/// Returns a raw handle in an IntPtr; no SafeHandle wraps it, so its lifetime is not
		/// tracked on the managed side.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GethDC(IntPtr dwID, out IntPtr pVal);	
		
		/// <summary>
		/// Hands the worker a raw DIB handle; this declaration neither copies nor owns it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SethDib(IntPtr dwID, IntPtr pVal);	
						
		/// <summary>
		/// Another raw handle returned without a wrapper, like PP_GethDC.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GethMetaDC(IntPtr dwID, out IntPtr pVal);	
		
		/// <summary>
		/// Color management intent and method are exchanged as their enums' integer values.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetIcmIntent(IntPtr dwID, out IcmIntent pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetIcmIntent(IntPtr dwID, IcmIntent ieVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetIcmMethod(IntPtr dwID, out IcmMethod pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetIcmMethod(IntPtr dwID, IcmMethod ieVal);	
		
		/// <summary>
		/// Profile names use BSTR marshaling in both directions, with the same copy-and-free
		/// behavior as the document name.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetIcmMonitorProfileName(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] out string pVal);
						
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetIcmMonitorProfileName(IntPtr dwID,
					[MarshalAs(UnmanagedType.BStr)] string strVal);
			
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetIcmPrinterProfileName(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] out string pVal);
						
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetIcmPrinterProfileName(IntPtr dwID,
					[MarshalAs(UnmanagedType.BStr)] string strVal);

		/// <summary>
		/// Render intent uses IcmRenderIntent, a separate enum from the IcmIntent used by
		/// PP_GetIcmIntent.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetIcmProfileRenderIntent(IntPtr dwID, out IcmRenderIntent pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetIcmProfileRenderIntent(IntPtr dwID, IcmRenderIntent ieVal);	
						
		/// <summary>
		/// The proof flag is a VARIANT_BOOL pair.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetIcmWantProof(IntPtr dwID, 
					[MarshalAs(UnmanagedType.VariantBool)] out bool pVal);

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetIcmWantProof(IntPtr dwID,
					[MarshalAs(UnmanagedType.VariantBool)] bool bVal);	
										
		/// <summary>
		/// Left and top margins use the same float convention as PP_GetBMargin.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetLmargin(IntPtr dwID, out float pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetLmargin(IntPtr dwID, float fVal);
		
		/// <summary>
		/// Read-only; no setter for the maximum dpi exists here.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetMaxDpi(IntPtr dwID, out int pVal);	
		
		/// <summary>
		/// Returns a count through an out int. PP_GetSupportedDpis takes an index and returns one
		/// x/y pair, so the supported resolutions cross as separate calls rather than as an array.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetNumSupportedDpis
									(IntPtr dwID, out int numSupportedDpis);
		
		/// <summary>
		/// One call yields one pair: xDpi and yDpi are written through two out ints for the entry
		/// selected by supportedDpiIndex.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetSupportedDpis
									(IntPtr dwID, int supportedDpiIndex, out int xDpi, out int yDpi);			
		
		/// <summary>
		/// Media type is a raw int, like dither type, so no enum check applies.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetMediaType(IntPtr dwID, out int pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetMediaType(IntPtr dwID, int ieVal);
		
		/// <summary>
		/// Bin, copy, paper and printer counts are read-only ints.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetNumBins(IntPtr dwID, out int pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetNumCopies(IntPtr dwID, out int pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetNumPapers(IntPtr dwID, out int pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetNumPrinters(IntPtr dwID, out int pVal);
		
		/// <summary>
		/// Orientation is exchanged as the Orientation enum's integer value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetOrientation(IntPtr dwID, out Orientation pVal);
	
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetOrientation(IntPtr dwID, Orientation ieVal);
		
		/// <summary>
		/// Write-only output file name, passed as a temporary BSTR.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetOutputFileName(IntPtr dwID,
					[MarshalAs(UnmanagedType.BStr)] string strVal);
		
		/// <summary>
		/// Read-only page number.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPage(IntPtr dwID, out int pVal);	
		
		/// <summary>
		/// Paper bin and paper size are raw ints in both directions.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPaperBin(IntPtr dwID, out int pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPaperBin(IntPtr dwID, int ieVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPaperSize(IntPtr dwID, out int pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPaperSize(IntPtr dwID, int ieVal);	

		/// <summary>
		/// From-page and to-page have getters and setters, but the minimum and maximum page have
		/// only setters here.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPdFromPage(IntPtr dwID, out int pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPdFromPage(IntPtr dwID, int iVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPdMaxPage(IntPtr dwID, int iVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPdMinPage(IntPtr dwID, int iVal);
		
		/// <summary>
		/// The range choice uses the PrintRangeSelection enum in both directions.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPdRange(IntPtr dwID, out PrintRangeSelection pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPdRange(IntPtr dwID, PrintRangeSelection iVal);
		
		/// <summary>
		/// Takes an int rather than a bool, so the value is passed exactly as given.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPdRangeEnable(IntPtr dwID, int iVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPdToPage(IntPtr dwID, out int pVal);	
				
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPdToPage(IntPtr dwID, int iVal);

		/// <summary>
		/// Read-only height; PP_GetPWidth is its read-only width counterpart.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPHeight(IntPtr dwID, out float pVal);	
		
		/// <summary>
		/// Driver, printer and port names come back as BSTRs converted and freed by the marshaler.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPrinterDriverName(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] out string pVal);

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPrinterName(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] out string pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPrinterPortName(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] out string pVal);
				
		/// <summary>
		/// Read-only printer number; PP_SelectPrinter further down takes a number of the same int
		/// type.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPrinterNum(IntPtr dwID, out int pVal);	

		/// <summary>
		/// Returns a raw handle for the preview image with no wrapper, leaving its lifetime to the
		/// worker and caller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPrintPreviewDib(IntPtr dwID, out IntPtr pVal);	

		/// <summary>
		/// Same as PP_GetPrintPreviewDib, but through a separate entry point with its own raw
		/// handle.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPrintPreviewDdb(IntPtr dwID, out IntPtr pVal);	

		/// <summary>
		/// Write-only VARIANT_BOOL flag.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPrintPreviewOnly(IntPtr dwID,
					[MarshalAs(UnmanagedType.VariantBool)] bool bVal);

		/// <summary>
		/// Preview scale is exchanged as the PrintPreviewScale enum's integer value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPrintPreviewScale(IntPtr dwID, out PrintPreviewScale pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPrintPreviewScale(IntPtr dwID, PrintPreviewScale ieVal);

		/// <summary>
		/// Print quality is a raw int in both directions.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPrintQuality(IntPtr dwID, out int pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPrintQuality(IntPtr dwID, int ieVal);
		
		/// <summary>
		/// Write-only VARIANT_BOOL flag.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetPrintToFile(IntPtr dwID,
					[MarshalAs(UnmanagedType.VariantBool)] bool bVal);

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPWidth(IntPtr dwID, out float pVal);	
		
		/// <summary>
		/// Requested dpi has a get/set pair, while the resolution getters below are read-only.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetRequestedDpi(IntPtr dwID, out int pVal);	
    
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetRequestedDpi(IntPtr dwID, int iVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetResX(IntPtr dwID, out int pVal);	
					
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetResY(IntPtr dwID, out int pVal);
		
		/// <summary>
		/// Write-only; the file type is passed as the SaveFileType enum's integer value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetSaveFileType(IntPtr dwID, SaveFileType ieVal);
				
		/// <summary>
		/// Read-only scale height and width as floats.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetScaleHeight(IntPtr dwID, out float pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetScaleWidth(IntPtr dwID, out float pVal);	
		
		/// <summary>
		/// Template file name is a BSTR pair with the same copy-and-free marshaling as the other
		/// strings.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetTemplateFile(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] out string pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetTemplateFile(IntPtr dwID,
					[MarshalAs(UnmanagedType.BStr)] string strVal);
				
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetTMargin(IntPtr dwID, out float pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetTMargin(IntPtr dwID, float fVal);
				
		/// <summary>
		/// TrueType options are exchanged as the TrueTypeOption enum's integer value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetTTOptions(IntPtr dwID, out TrueTypeOption pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetTTOptions(IntPtr dwID, TrueTypeOption ieVal);
		
		/// <summary>
		/// Read-only conversion factors returned as floats.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetTwipsPerPixelX(IntPtr dwID, out float pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetTwipsPerPixelY(IntPtr dwID, out float pVal);	

		/// <summary>
		/// Write-only VARIANT_BOOL flag.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetWordWrap(IntPtr dwID,
					[MarshalAs(UnmanagedType.VariantBool)] bool bVal);

		/// <summary>
		/// Zoom is an int get/set pair.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetZoom(IntPtr dwID, out int pVal);	

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetZoom(IntPtr dwID, int iVal);
				
		/// <summary>
		/// Maps the int PaperNum to an int written through pVal; PP_PaperNum takes PaperID and
		/// returns the other value, so the two declarations run in opposite directions.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_PaperID(IntPtr dwID, [MarshalAs(UnmanagedType.I4)] int PaperNum, out int pVal);	

		/// <summary>
		/// Looks up a name by the same int PaperNum that PP_PaperID takes and returns it as a BSTR.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_PaperName(IntPtr dwID, [MarshalAs(UnmanagedType.I4)] int PaperNum, 
					[MarshalAs(UnmanagedType.BStr)] out string pVal);

		/// <summary>
		/// Reverse of PP_PaperID: the int input is PaperID and the result comes out through pVal.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_PaperNum(IntPtr dwID, [MarshalAs(UnmanagedType.I4)] int PaperID, out int pVal);	
				
		/// <summary>
		/// Bin lookups mirror the paper lookups above: ID by number, name by number, and number by
		/// ID.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_BinID(IntPtr dwID, [MarshalAs(UnmanagedType.I4)] int BinNum, out int pVal);	
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_BinName(IntPtr dwID, [MarshalAs(UnmanagedType.I4)] int BinNum, 
					[MarshalAs(UnmanagedType.BStr)] out string pVal);

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_BinNum(IntPtr dwID, [MarshalAs(UnmanagedType.I4)] int BinID, out int pVal);	

		/// <summary>
		/// Widths are mixed: 4-byte floats for the corners and 8-byte doubles for the angles.
		/// StdCall pushes the arguments in this order, so each width must match the native
		/// prototype exactly.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_DrawArc(IntPtr dwID, 
					[MarshalAs(UnmanagedType.R4)] float X1, [MarshalAs(UnmanagedType.R4)] float Y1, 
					[MarshalAs(UnmanagedType.R4)] float X2, [MarshalAs(UnmanagedType.R4)] float Y2,
					[MarshalAs(UnmanagedType.R8)] double StartAngle, [MarshalAs(UnmanagedType.R8)] double EndAngle,
					[MarshalAs(UnmanagedType.I4)] int penColor);

		/// <summary>
		/// Aspect is a double that comes after the int pen color, unlike the other shapes, which
		/// end with the color.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_DrawCircle(IntPtr dwID, 
					[MarshalAs(UnmanagedType.R4)] float X, [MarshalAs(UnmanagedType.R4)] float Y, 
					[MarshalAs(UnmanagedType.R4)] float Radius, [MarshalAs(UnmanagedType.I4)] int penColor,
					[MarshalAs(UnmanagedType.R8)] double Aspect);

		/// <summary>
		/// Four points as eight separate floats, then the pen color; no array crosses the boundary.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_DrawCurve(IntPtr dwID,
					[MarshalAs(UnmanagedType.R4)] float X1, [MarshalAs(UnmanagedType.R4)] float Y1, 
					[MarshalAs(UnmanagedType.R4)] float X2, [MarshalAs(UnmanagedType.R4)] float Y2,
					[MarshalAs(UnmanagedType.R4)] float X3, [MarshalAs(UnmanagedType.R4)] float Y3, 
					[MarshalAs(UnmanagedType.R4)] float X4, [MarshalAs(UnmanagedType.R4)] float Y4,
					[MarshalAs(UnmanagedType.I4)] int penColor);
		
		/// <summary>
		/// Box and Fill are 2-byte VARIANT_BOOLs, so they follow the -1/0 convention rather than
		/// 4-byte BOOL.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_DrawLine(IntPtr dwID, 
					[MarshalAs(UnmanagedType.R4)] float X1, [MarshalAs(UnmanagedType.R4)] float Y1, 
					[MarshalAs(UnmanagedType.R4)] float X2, [MarshalAs(UnmanagedType.R4)] float Y2,
					[MarshalAs(UnmanagedType.I4)] int penColor,
					[MarshalAs(UnmanagedType.VariantBool)] bool Box,
					[MarshalAs(UnmanagedType.VariantBool)] bool Fill);
			
		/// <summary>
		/// Same argument layout as PP_DrawArc: four float corners, two double angles, then the
		/// color.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_DrawPie(IntPtr dwID, 
					[MarshalAs(UnmanagedType.R4)] float X1, [MarshalAs(UnmanagedType.R4)] float Y1, 
					[MarshalAs(UnmanagedType.R4)] float X2, [MarshalAs(UnmanagedType.R4)] float Y2,
					[MarshalAs(UnmanagedType.R8)] double StartAngle, [MarshalAs(UnmanagedType.R8)] double EndAngle,
					[MarshalAs(UnmanagedType.I4)] int penColor);
		
		/// <summary>
		/// Exactly six coordinate pairs are always pushed as separate floats, plus numPoints. This
		/// signature therefore cannot carry a shape with more than six vertices.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_DrawPolygon(IntPtr dwID,
					[MarshalAs(UnmanagedType.R4)] float X1, [MarshalAs(UnmanagedType.R4)] float Y1, 
					[MarshalAs(UnmanagedType.R4)] float X2, [MarshalAs(UnmanagedType.R4)] float Y2,
					[MarshalAs(UnmanagedType.R4)] float X3, [MarshalAs(UnmanagedType.R4)] float Y3, 
					[MarshalAs(UnmanagedType.R4)] float X4, [MarshalAs(UnmanagedType.R4)] float Y4,
					[MarshalAs(UnmanagedType.R4)] float X5, [MarshalAs(UnmanagedType.R4)] float Y5, 
					[MarshalAs(UnmanagedType.R4)] float X6, [MarshalAs(UnmanagedType.R4)] float Y6,
					[MarshalAs(UnmanagedType.I4)] int penColor, int numPoints);
		
		/// <summary>
		/// RoundW and RoundH are floats placed between the corners and the pen color.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_DrawRoundRect(IntPtr dwID,
					[MarshalAs(UnmanagedType.R4)] float X1, [MarshalAs(UnmanagedType.R4)] float Y1, 
					[MarshalAs(UnmanagedType.R4)] float X2, [MarshalAs(UnmanagedType.R4)] float Y2,
					[MarshalAs(UnmanagedType.R4)] float RoundW, [MarshalAs(UnmanagedType.R4)] float RoundH,
					[MarshalAs(UnmanagedType.I4)] int penColor);
		
		/// <summary>
		/// The document and preview calls that follow take only the worker handle and report
		/// through their int status.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_EndPrintDoc(IntPtr dwID);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_EndPrintPreview(IntPtr dwID);
			
		/// <summary>
		/// pageNum selects which page the worker renders for preview.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_GetPrintPreview(IntPtr dwID, int pageNum);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_KillPrintDoc(IntPtr dwID);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_NewPage(IntPtr dwID);
		
		/// <summary>
		/// Dialog calls take only the handle; any dialog is shown by the worker.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_PrintDialog(IntPtr dwID);

		/// <summary>
		/// Two float rectangles, each given as X, Y, width and height, followed by a VARIANT_BOOL
		/// Aspect. Because all eight floats share a type, swapping the rectangles compiles without
		/// error.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_PrintDIB(IntPtr dwID, 
					[MarshalAs(UnmanagedType.R4)] float X1,
					[MarshalAs(UnmanagedType.R4)] float Y1,
					[MarshalAs(UnmanagedType.R4)] float Width1,
					[MarshalAs(UnmanagedType.R4)] float Height1,
					[MarshalAs(UnmanagedType.R4)] float X2,
					[MarshalAs(UnmanagedType.R4)] float Y2,
					[MarshalAs(UnmanagedType.R4)] float Width2,
					[MarshalAs(UnmanagedType.R4)] float Height2,
					[MarshalAs(UnmanagedType.VariantBool)] bool Aspect);

		/// <summary>
		/// LineItem crosses as a plain 32-bit int.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_PrintTemplateDIB(IntPtr dwID, 
					[MarshalAs(UnmanagedType.I4)] int LineItem);

		/// <summary>
		/// Text goes as a temporary BSTR freed after the call.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_PrintText(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] string prntStr);

		/// <summary>
		/// The string comes first, then the bounding corners; PP_PrintTextRotated puts its
		/// coordinates before the string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_PrintTextAligned(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] string prntStr, 
					[MarshalAs(UnmanagedType.R4)] float X1, [MarshalAs(UnmanagedType.R4)] float Y1, 
					[MarshalAs(UnmanagedType.R4)] float X2, [MarshalAs(UnmanagedType.R4)] float Y2);

		/// <summary>
		/// Angle is an int, and Mode is sent as RotationPivotMode's integer value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_PrintTextRotated(IntPtr dwID,
					[MarshalAs(UnmanagedType.R4)] float X, [MarshalAs(UnmanagedType.R4)] float Y, 
					[MarshalAs(UnmanagedType.BStr)] string prntStr, [MarshalAs(UnmanagedType.I4)] int Angle, 
					RotationPivotMode Mode);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SelectDefaultPrinter(IntPtr dwID);

		/// <summary>
		/// Selects by int number; PP_SelectPrinterByName selects by a BSTR name instead.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SelectPrinter(IntPtr dwID, [MarshalAs(UnmanagedType.I4)] int PrinterNum);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SelectPrinterByName(IntPtr dwID,
					[MarshalAs(UnmanagedType.BStr)] string PrinterName);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetDefaultPrinter(IntPtr dwID);

		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_SetupDialog(IntPtr dwID);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_StartPrintDoc(IntPtr dwID);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_StartPrintPreview(IntPtr dwID);
		
		/// <summary>
		/// Measures a string sent as a BSTR and writes the float result through pVal; PP_TextHeight
		/// has the same shape.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_TextWidth(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] string textStr, out float pVal);
		
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern int PP_TextHeight(IntPtr dwID, 
					[MarshalAs(UnmanagedType.BStr)] string textStr, out float pVal);

		/// <summary>
		/// The only entry point here that returns no status. pObj is passed by reference, so any
		/// value the worker writes back replaces the caller's variable.
		/// </summary>
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal unsafe static extern void PP_FreeWorkspace(ref IntPtr pObj);
        
		/// <summary>
		/// Takes the PS_ handle by reference, so a value written back by the worker replaces the
		/// caller's copy.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]
        [DllImport(PrintPro.PrintProWorkerDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int PS_Destroy(ref IntPtr dwPrintProID);
        /// <summary>
        /// Produces the handle that PS_Destroy later takes. bAllocateBuffer goes out as a 4-byte
        /// BOOL, and pPeg as an unmarshaled pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        [DllImport(PrintPro.PrintProWorkerDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern int PS_Initialize(out IntPtr pPrintProId, IntPtr pPeg, 
            [MarshalAs(UnmanagedType.Bool)] bool bAllocateBuffer);

		/// <summary>
		/// Takes no worker handle. The palette int array is marshaled as a pointer to its first
		/// element, and a null array passes a null pointer. Because that pointer carries no length,
		/// paletteLength must give the count. The new DIB handle comes back through outHDib and is
		/// released with PP_DestroyDib.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
        internal static extern int PP_PixelDataToDib(
			IntPtr pScanLine0, int width, int height, int stride,
			[MarshalAs(UnmanagedType.U4)] uint bitsPerPixel, [MarshalAs(UnmanagedType.LPArray)]int[] palette, 
				[MarshalAs(UnmanagedType.U4)]uint paletteLength, PrintPro.BitmapToDibPixelFormat pixelFormat, out IntPtr outHDib);

		/// <summary>
		/// Receives the DIB by reference, so the worker can update the caller's variable.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]  
		[DllImport(PrintPro.PrintProWorkerDLL, CallingConvention=CallingConvention.StdCall)]
		internal static extern int PP_DestroyDib(ref IntPtr pDib);
		
		/// <summary>
		/// Callback signature handed to PP_WrkrInit. Its bool result goes back as a 4-byte BOOL.
		/// With no UnmanagedFunctionPointer attribute, it uses the platform default convention,
		/// which is StdCall on Windows.
		/// </summary>
		internal delegate bool DesignRunProc(int dwID);
		
		/// <summary>
		/// Returns the same constant every DllImport here binds to, so the loader is given exactly
		/// the module name that the platform invoke calls resolve.
		/// </summary>
		public static string GetWorkerDllName()
		{
			return PrintPro.PrintProWorkerDLL;
		}
		
		/// <summary>
		/// Picks the embedded resource name by process bitness. The 32-bit name is the namespace
		/// prefix plus the worker module name, while the 64-bit name is a fixed literal.
		/// </summary>
		public static string GetWorkerDllResourceName()
		{
			// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one; the check reflects the
			// running process, not the operating system.
			if (IntPtr.Size == 8)
			{
				// 64-bit
				return "Drarivan.PrintProSdk.Drarivan.PrintPro8.Common64.8.4.0.29.ssm";
			}
			else
			{
				// 32-bit
				return "Drarivan.PrintProSdk."+PrintPro.PrintProWorkerDLL;
			}
		}
		
		/// <summary>
		/// Takes one reference on the worker library, running the loader only when none is loaded.
		/// Each call that returns normally should be balanced by one UnloadWorkerDll call.
		/// </summary>
		internal static void LoadWorkerDllFromResource()
		{
			// Holding the lock across the whole method keeps the count, the flag and the loader
			// consistent when instances are created on several threads at once.
			lock(_workerImportLock)
			{
				// The increment comes before the try so that every path that rethrows can undo it
				// exactly once.
				Interlocked.Increment(ref _instanceCount);
				try
				{
					// Only the first caller, or the first caller after a full unload, reaches the
					// loader; later callers just keep the increment.
					if (!WorkerImports._loaded)
					{
						// A fresh loader replaces any previous reference, including one left from
						// an earlier failed attempt.
						WorkerImports._workerLoader = new Loader.Net.WorkerLoader();
						// If this call throws, the line below is skipped and _loaded stays false.
						WorkerImports._workerLoader.WorkerLoaderInitialize(GetWorkerDllName(), 
							WorkerImports._printProGuid, GetWorkerDllResourceName());
						// Reached only after initialization returns without throwing.
						WorkerImports._loaded = true;
					}
				}
				catch( Loader.Net.WorkerLoaderException wex )
				{
					// The exception is swallowed when the extracted file already exists on disk.
					// In that case the caller continues as if the load had succeeded and keeps the
					// reference taken above, as a caller whose load succeeded does; _loaded stays
					// false, so the next caller runs the loader again.
					// Attempt to load directly already-decompressed file
					String extractPath = WorkerImports._workerLoader.GetExtractionNameAndPath();
					// The loader created above is asked for the extraction path. The worker is
					// only usable after a failed initialization if a copy of the native library
					// was already extracted there earlier; otherwise the reference is released and
					// the original loader exception is rethrown.
					if( ! File.Exists(extractPath))
					{
						Interlocked.Decrement(ref _instanceCount);
						throw wex;
					}
				}
				catch( Exception e)
				{
					// Undoes the increment from the start of the method so a failed load leaves
					// the count unchanged.
					Interlocked.Decrement(ref _instanceCount);
					throw e;
				}
			}
		}

		/// <summary>
		/// Releases one reference. Only the call that brings the count to zero terminates the
		/// loader; earlier calls leave the library in place.
		/// </summary>
		internal static void UnloadWorkerDll()
		{
			// Same lock as the load path, so a terminate cannot run in the middle of a concurrent
			// load.
			lock(_workerImportLock)
			{
				// When nothing is loaded the call does nothing, and _instanceCount is left
				// unchanged.
				if (_loaded)
				{
					// Decrement returns the new value. Example: with a count of 2 this gives 1 and
					// skips termination; with a count of 1 it gives 0 and terminates.
					if (Interlocked.Decrement(ref _instanceCount) == 0)
					{
						// Terminates the loader kept from the first load; the reference itself is
						// not cleared here.
						WorkerImports._workerLoader.WorkerLoaderTerminate();
						// Clearing the flag makes the next LoadWorkerDllFromResource create and
						// initialize a new loader.
						WorkerImports._loaded = false;
					}
				}
			}
		}

		#endregion
	}
}
