using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using Drarivan.Loader.Net;
using System.Windows.Forms;

namespace Drarivan.ThumbnailXpressSdk
{
    //
    // PInvoke entry points for CPromWorkerPlus.
    //
	internal class WorkerImports
	{
		#region Constructors ----------------------------------------------------
		// Private constructor because this class serves as an import class only.
		private WorkerImports() {}

		#endregion

        #region String Constants ------------------------------------------------
        public const int MAX_PATH                 = 260;
        public const int INTERNET_MAX_PATH_LENGTH = 2048;
        public const int INTERNET_MAX_SCHEME_LENGTH = 32;
        public const int SIZEOF_COLON_BACKSLASH = 4;
        /// <summary>
        /// 32 + 4 + 2048 = 2084 characters, which is the longest URL these sizes allow. Buffers
        /// meant to hold a URL string need one more slot for the terminator.
        /// </summary>
        public const int INTERNET_MAX_URL_LENGTH  = (INTERNET_MAX_SCHEME_LENGTH + SIZEOF_COLON_BACKSLASH + INTERNET_MAX_PATH_LENGTH );

        /// <summary>
        /// Every import below binds to this fixed module name because a DllImport name must be a
        /// compile-time constant. GetWorkerDllName builds its name from ThumbnailImaging.TNVersion
        /// at run time. Both names are expected to refer to the same file, so that the module
        /// extracted and loaded by LoadWorkerDllFromResource is the one these calls resolve to.
        /// </summary>
        private const string acmWorkx4Dll = "Drarivan.ThumbnailXpress5.Common.5.0.1.17.ssm";

        #endregion

        #region Delegates -------------------------------------------------------
        /// <summary>
        /// This is the callback type handed to TN_DesignRun. The delegate instance passed in must
        /// stay referenced for as long as native code may call it, or the garbage collector can
        /// collect it and leave the engine holding a dead pointer.
        /// </summary>
        internal delegate bool DesignRunProc(IntPtr pUser);
        #endregion

        #region strGUID ---------------------------------------------------------
        /// <summary>
        /// This is the single lock shared by LoadWorkerDllFromResource and UnloadWorkerDll. It
        /// guards workerLoader and workerDllLoaded, so loads and unloads from different control
        /// instances never run at the same time.
        /// </summary>
        private static object thisLock = new object();

        // This is the GUID the older versions of TN used. This must be used until problems are resolved and the
        // new way of making TN work without a GUID. Also, this replaces the *.gui file with hardcoded GUID.
        const String strTNailGuid = "{57D407EA-36B1-4F8A-98B6-B127E46A8193}";
        #endregion

        #region DLL PInvokes ----------------------------------------------------
        //Don't use while marshalling the object
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern IntPtr LoadLibrary(String strDllName);
        
        // Creates a new TN worker object.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_Initialize")]
        internal static extern int TN_Initialize(out IntPtr ID, out IntPtr pPeg, IntPtr hwnd, string componentDllName, [In, Out] ErrorInfo errorInfo, int pdfControlType, int ixControlType );

        // Shutdown the engine.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_Shutdown")]
        internal static extern int TN_Shutdown(IntPtr ID);

        // Call to destroy the component
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_Destroy")]
        internal static extern int TN_Destroy(IntPtr ID);

        // Sets and Gets the Custom Error Icon HICON
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCustomErrorIcon")]
        internal static extern int TN_GetCustomErrorIcon(IntPtr ID, out IntPtr hIcon);

        /// <summary>
        /// The engine fills the passed ErrorInfo with details when the call fails. The int return
        /// carries the result code, as it does for every import in this class.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCustomErrorIcon")]
        internal static extern int TN_SetCustomErrorIcon(IntPtr ID, IntPtr hIcon, [In, Out] ErrorInfo errorInfo);

        // Sets and Gets the Custom Generating Icon HICON
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCustomGeneratingIcon")]
        internal static extern int TN_GetCustomGeneratingIcon(IntPtr ID, out IntPtr hIcon);

        /// <summary>
        /// The icon handle is passed through as is. Who owns it after the call is decided by the
        /// engine, not here.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCustomGeneratingIcon")]
        internal static extern int TN_SetCustomGeneratingIcon(IntPtr ID, IntPtr hIcon, [In, Out] ErrorInfo errorInfo);

        // Sets and gets the component background color.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetBackgroundColor")]
        internal static extern int TN_GetBackgroundColor(IntPtr ID, out int value);

        /// <summary>
        /// Colors cross the boundary as a plain int in the engine's own color layout.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetBackgroundColor")]
        internal static extern int TN_SetBackgroundColor(IntPtr ID, int value);

        // Sets and gets the component text background color.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetTextBackgroundColor")]
        internal static extern int TN_GetTextBackgroundColor(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetTextBackgroundColor")]
        internal static extern int TN_SetTextBackgroundColor(IntPtr ID, int value);

        // Sets and gets the component highlight background color.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetSelectBackgroundColor")]
        internal static extern int TN_GetSelectBackgroundColor(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetSelectBackgroundColor")]
        internal static extern int TN_SetSelectBackgroundColor(IntPtr ID, int value);

        // Sets component foreground(text color) color.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetForeColor")]
        internal static extern int TN_SetForeColor(IntPtr ID, int value);

        // Sets and gets the component spacing color.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCellSpacingColor")]
        internal static extern int TN_GetCellSpacingColor(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCellSpacingColor")]
        internal static extern int TN_SetCellSpacingColor(IntPtr ID, int value);         

        //Sets the font information.  
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFont")]
        internal static extern int TN_SetFont(IntPtr ID, int Height, int Width, int Escapement, int Orientation, int Weight, int Italic, int Underline, int StrikeOut, int CharSet, int OutPrecision, int ClipPrecision, int Quality, int PitchAndFamily, string FaceName);

        // Sets and gets the component 3D border style.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetBorderStyle")]
        internal static extern int TN_GetBorderStyle(IntPtr ID, out int Style);

        /// <summary>
        /// The style value is checked by the engine, and any rejection is reported through
        /// errorInfo.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetBorderStyle")]
        internal static extern int TN_SetBorderStyle(IntPtr ID, int Style, [In, Out] ErrorInfo errorInfo);
        
        // Sets and gets cell height, in pixels displayed.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCellHeight")]
        internal static extern int TN_GetCellHeight(IntPtr ID, out int Height);

        /// <summary>
        /// The height is in pixels. Values the engine refuses come back through errorInfo rather
        /// than as an exception.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCellHeight")]
        internal static extern int TN_SetCellHeight(IntPtr ID, int Height, [In, Out] ErrorInfo errorInfo);

        // Sets and gets the cell horizontal spacing, in pixels, that is drawn in between cells.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCellHorizontalSpacing")]
        internal static extern int TN_GetCellHorizontalSpacing(IntPtr ID, out int Spacing);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCellHorizontalSpacing")]
        internal static extern int TN_SetCellHorizontalSpacing(IntPtr ID, int Spacing, [In, Out] ErrorInfo errorInfo);

        // Sets and gets the cell spacing border color.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCellBorderColor")]
        internal static extern int TN_GetCellBorderColor(IntPtr ID, out int Color);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCellBorderColor")]
        internal static extern int TN_SetCellBorderColor(IntPtr ID, int Color);
        
        // Sets and gets the cell border width, in pixels, used to draw just inside of the cells spacing.        
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCellBorderWidth")]
        internal static extern int TN_GetCellBorderWidth(IntPtr ID, out int Width);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCellBorderWidth")]
        internal static extern int TN_SetCellBorderWidth(IntPtr ID, int Width, [In, Out] ErrorInfo errorInfo);

        // Sets and gets the cell vertical spacing, in pixels, that is drawn in between cells.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCellVerticalSpacing")]
        internal static extern int TN_GetCellVerticalSpacing(IntPtr ID, out int Spacing);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCellVerticalSpacing")]
        internal static extern int TN_SetCellVerticalSpacing(IntPtr ID, int Spacing, [In, Out] ErrorInfo errorInfo);

        // Sets and gets cell width, in pixels, on the cell grid.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCellWidth")]
        internal static extern int TN_GetCellWidth(IntPtr ID, out int Width);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCellWidth")]
        internal static extern int TN_SetCellWidth(IntPtr ID, int Width, [In, Out] ErrorInfo errorInfo);
        
        // Sets and gets the handle of the NotateXpress instance to use when displaying annotations.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetNotateXpressInstance")]
        internal static extern int TN_GetNotateXpressInstance(IntPtr ID, out IntPtr handle);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetNotateXpressInstance")]
        internal static extern int TN_SetNotateXpressInstance(IntPtr ID, IntPtr handle);
        
        // Sets and gets the current logging output option. This option controls if the logging output is sent to a file or to the debug window.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetDebugLogging")]
        internal static extern int TN_GetDebugLogging(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetDebugLogging")]
        internal static extern int TN_SetDebugLogging(IntPtr ID, int value);
        
        // Sets and gets the debug log file name. This file name specifies where debug output is logged if logging output is set to go to a file.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetDebugLogFilename")]
        internal static extern int TN_GetDebugLogFilename(IntPtr ID, StringBuilder value, int Size);

        /// <summary>
        /// The string is marshalled in the default ANSI form, the same as the other plain string
        /// arguments without MarshalAs.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetDebugLogFilename")]
        internal static extern int TN_SetDebugLogFilename(IntPtr ID, string value);
        
        // Sets and gets descriptor caption alignment.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetDescriptorAlignment")]
        internal static extern int TN_GetDescriptorAlignment(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetDescriptorAlignment")]
        internal static extern int TN_SetDescriptorAlignment(IntPtr ID, int value, [In, Out] ErrorInfo errorInfo);
        
        // Sets and gets the text display options for the cells.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetDescriptorDisplay")]
        internal static extern int TN_GetDescriptorDisplay(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetDescriptorDisplay")]
        internal static extern int TN_SetDescriptorDisplay(IntPtr ID, int value, [In, Out] ErrorInfo errorInfo);
        
        // Sets and gets the main error handler. This value also controls the method of displaying errors to the user.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetErrorAction")]
        internal static extern int TN_GetErrorAction(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetErrorAction")]
        internal static extern int TN_SetErrorAction(IntPtr ID, int value, [In, Out] ErrorInfo errorInfo);

        // Sets and gets the amount of logging that is performed by the ThumbnailXpress engine.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetLoggingLevel")]
        internal static extern int TN_GetLoggingLevel(IntPtr ID, out int level);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetLoggingLevel")]
        internal static extern int TN_SetLoggingLevel(IntPtr ID, int val, [In, Out] ErrorInfo errorInfo);
        
        // Sets and gets the processing threshold where all bitmaps with greater bit depth are converted to a thumbnail bit depth to improve performance of the system.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetMaxBitDepth")]
        internal static extern int TN_GetMaxBitDepth(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetMaxBitDepth")]
        internal static extern int TN_SetMaxBitDepth(IntPtr ID, int value, [In, Out] ErrorInfo errorInfo);
        
        // Sets and gets the maximum number of worker threads that can be used when loading and rendering thumbnail data.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetMaxThreadCount")]
        internal static extern int TN_GetMaxThreadCount(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetMaxThreadCount")]
        internal static extern int TN_SetMaxThreadCount(IntPtr ID, int value, [In, Out] ErrorInfo errorInfo);

        // Sets and gets the direction in which scrolling takes place.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetScrollDirection")]
        internal static extern int TN_GetScrollDirection(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetScrollDirection")]
        internal static extern int TN_SetScrollDirection(IntPtr ID, int value, [In, Out] ErrorInfo errorInfo);
            
        // Gets the index of the top-left visible item in the current view.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetTopVisibleItem")]
        internal static extern int TN_GetTopVisibleItem(IntPtr ID, out int index);
        
        // Gets the count of the cells displayed horizontally in one complete display pass.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetVisibleColumnCount")]
        internal static extern int TN_GetVisibleColumnCount(IntPtr ID, out int value);
        
        // Gets the count of the cells displayed vertically in one complete display pass.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetVisibleRowCount")]
        internal static extern int TN_GetVisibleRowCount(IntPtr ID, out int value);
        
        // Gets the display rectangle of the control window display space.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetDisplayRect")]
        internal static extern int TN_GetDisplayRect(IntPtr ID, out int left, out int top, out int right, out int bottom);

        // Sets the cell display margins, in pixels, that define the left side of the cell display area.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetLeftMargin")]
        internal static extern int TN_GetLeftMargin(IntPtr ID, out int Margin);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetLeftMargin")]
        internal static extern int TN_SetLeftMargin(IntPtr ID, int Margin, [In, Out] ErrorInfo errorInfo);

        // Sets the cell display margins, in pixels, that define the top side of the cell display area.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetTopMargin")]
        internal static extern int TN_GetTopMargin(IntPtr ID, out int Margin);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetTopMargin")]
        internal static extern int TN_SetTopMargin(IntPtr ID, int Margin, [In, Out] ErrorInfo errorInfo);

        // Sets the cell display margins, in pixels, that define the right side of the cell display area.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetRightMargin")]
        internal static extern int TN_GetRightMargin(IntPtr ID, out int Margin);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetRightMargin")]
        internal static extern int TN_SetRightMargin(IntPtr ID, int Margin, [In, Out] ErrorInfo errorInfo);

        // Sets the cell display margins, in pixels, that define the bottom side of the cell display area.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetBottomMargin")]
        internal static extern int TN_GetBottomMargin(IntPtr ID, out int Margin);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetBottomMargin")]
        internal static extern int TN_SetBottomMargin(IntPtr ID, int Margin, [In, Out] ErrorInfo errorInfo);
        
        // Sets and gets the ability of the ThumbnailXpress engine to display default icons.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetEnableDefaultIcon")]
        internal static extern int TN_GetEnableDefaultIcon(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetEnableDefaultIcon")]
        internal static extern int TN_SetEnableDefaultIcon(IntPtr ID, int value);

        /// <summary>
        /// This is a 0/1 flag passed as int, like the other b-prefixed and Enable switches.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetShowHourglass")]
        internal static extern int TN_GetShowHourglass(IntPtr ID, out int value);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetShowHourglass")]
        internal static extern int TN_SetShowHourglass(IntPtr ID, int value);

        // This property controls how long the ThumbnailXpress engine will run before posting a request hung message.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetRequestDurationThreshold")]
        internal static extern int TN_SetRequestDurationThreshold(IntPtr ID, int duration, [In, Out] ErrorInfo errorInfo);

        /// <summary>
        /// The getter returns the same threshold that TN_SetRequestDurationThreshold stores, in the
        /// engine's units.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetRequestDurationThreshold")]
        internal static extern int TN_GetRequestDurationThreshold(IntPtr ID, out int duration);

        // This property controls how long the ThumbnailXpress engine will wait before blocking when a request is considered hung.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetHungRequestTimeoutThreshold")]
        internal static extern int TN_SetHungRequestTimeoutThreshold(IntPtr ID, int timeout, [In, Out] ErrorInfo errorInfo);
        
        /// <summary>
        /// The getter for the value stored by TN_SetHungRequestTimeoutThreshold.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetHungRequestTimeoutThreshold")]
        internal static extern int TN_GetHungRequestTimeoutThreshold(IntPtr ID, out int timeout);

        // Controls operation of "Preserve Black" when reducing an image from 24-bit color to 8-bit colored, or grayscale.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetPreserveBlackEnabled")]
        internal static extern int TN_SetPreserveBlackEnabled(IntPtr ID, int bEnabled);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetPreserveBlackEnabled")]
        internal static extern int TN_GetPreserveBlackEnabled(IntPtr ID, out int bEnabled);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCameraRawEnabled")]
        internal static extern int TN_SetCameraRawEnabled(IntPtr ID, int bEnabled);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCameraRawEnabled")]
        internal static extern int TN_GetCameraRawEnabled(IntPtr ID, out int bEnabled);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetUseCameraRawThumbnailEnabled")]
        internal static extern int TN_SetUseCameraRawThumbnailEnabled(IntPtr ID, int bEnabled);

        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetUseCameraRawThumbnailEnabled")]
        internal static extern int TN_GetUseCameraRawThumbnailEnabled(IntPtr ID, out int bEnabled);

        // Sets the FTP (File Transfer Program/Protocol) Username used during downloading of files from an FTP Server.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFTPUserName")]
        internal static extern int TN_SetFTPUserName(IntPtr ID, string FTPUserName, [In, Out] ErrorInfo errorInfo);
        
        /// <summary>
        /// The StringBuilder's capacity must be at least Length. The engine writes up to Length
        /// characters into it, so a smaller buffer would be overrun.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFTPUserName")]
        internal static extern int TN_GetFTPUserName(IntPtr ID, StringBuilder FTPUserName, int Length);
        
        // Sets the FTP (File Transfer Program/Protocol) Password used during downloading of files from an FTP Server.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFTPPassword")]
        internal static extern int TN_SetFTPPassword(IntPtr ID, string FTPPassword, [In, Out] ErrorInfo errorInfo);
        
        /// <summary>
        /// The same buffer rule applies: the capacity must cover Length.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFTPPassword")]
        internal static extern int TN_GetFTPPassword(IntPtr ID, StringBuilder FTPPassword, int Length);
        
        // Sets the Proxy Server information used when downloading files from an FTP server.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetProxyServer")]
        internal static extern int TN_SetProxyServer(IntPtr ID, string ProxyServer, [In, Out] ErrorInfo errorInfo);
        
        /// <summary>
        /// The same buffer rule applies: the capacity must cover Length.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetProxyServer")]
        internal static extern int TN_GetProxyServer(IntPtr ID, StringBuilder ProxyServer, int Length);

        // Sets the current password used to decrypt PDF files that have been encrypted.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetPDFPassword")]
        internal static extern int TN_SetPDFPassword(IntPtr ID, string PDFPassword, [In, Out] ErrorInfo errorInfo);

        /// <summary>
        /// A bare Boolean marshals by default as a 4-byte Win32 BOOL (nonzero means true), not as a
        /// 1-byte bool.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetPDFRepair")]
        internal static extern int TN_SetPDFRepair(IntPtr ID, Boolean pdfRepair);
        
        /// <summary>
        /// The StringBuilder capacity must cover Length.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetPDFPassword")]
        internal static extern int TN_GetPDFPassword(IntPtr ID, StringBuilder PDFPassword, int Length);

        /// <summary>
        /// The out bool is marshalled back from a 4-byte BOOL by default, matching TN_SetPDFRepair.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetPDFRepair")]
        internal static extern int TN_GetPDFRepair(IntPtr ID, out bool pdfRepair);
        
        /// <summary>
        /// The out bool uses the same default 4-byte BOOL marshalling as the other bool parameters
        /// here.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetUsePdfXpressForPDFsOnly")]
        internal static extern int TN_GetUsePdfXpressForPDFsOnly(IntPtr ID, out bool usePdfXpressForPDFsOnly);
        
        /// <summary>
        /// This bool also marshals as a 4-byte BOOL by default.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetUsePdfXpressForPDFsOnly")]
        internal static extern int TN_SetUsePdfXpressForPDFsOnly(IntPtr ID, bool usePdfXpressForPDFsOnly);


        // Misc methods for managing file system displays.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetDblClickDirDrillDown")]
        internal static extern int TN_SetDblClickDirDrillDown(IntPtr ID, int bDblClickDirDrillDown);

        /// <summary>
        /// The out int receives the flag as 0 or nonzero.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetDblClickDirDrillDown")]
        internal static extern int TN_GetDblClickDirDrillDown(IntPtr ID, out int bDblClickDirDrillDown);
        
        // Misc methods for drag and drop support.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetEnableInterComponentInternalDragDrop")]
        internal static extern int TN_SetEnableInterComponentInternalDragDrop(IntPtr ID, int bEnableInterComponentInternalDragDrop);

        /// <summary>
        /// Inter and Intra are separate switches, and each has its own getter and setter pair.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetEnableInterComponentInternalDragDrop")]
        internal static extern int TN_GetEnableInterComponentInternalDragDrop(IntPtr ID, out int bEnableInterComponentInternalDragDrop);

        /// <summary>
        /// This switch covers drag and drop within a single control.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetEnableIntraComponentInternalDragDrop")]
        internal static extern int TN_SetEnableIntraComponentInternalDragDrop(IntPtr ID, int bEnableIntraComponentInternalDragDrop);

        /// <summary>
        /// The getter for the within-control drag and drop switch.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetEnableIntraComponentInternalDragDrop")]
        internal static extern int TN_GetEnableIntraComponentInternalDragDrop(IntPtr ID, out int bEnableIntraComponentInternalDragDrop);
        
        /// <summary>
        /// This switch governs the control acting as the source when items are dragged out to other
        /// applications.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetEnableAsDragSourceForExternalDragDrop")]
        internal static extern int TN_SetEnableAsDragSourceForExternalDragDrop(IntPtr ID, int bEnableAsDragSourceForExternalDragDrop);

        /// <summary>
        /// The getter for the external drag source switch.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetEnableAsDragSourceForExternalDragDrop")]
        internal static extern int TN_GetEnableAsDragSourceForExternalDragDrop(IntPtr ID, out int bEnableAsDragSourceForExternalDragDrop);

        /// <summary>
        /// This switch governs accepting drops that come from outside the control.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetEnableAsDropTargetForExternalDragDrop")]
        internal static extern int TN_SetEnableAsDropTargetForExternalDragDrop(IntPtr ID, int bEnableAsDropTargetForExternalDragDrop);

        /// <summary>
        /// The getter for the external drop target switch.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetEnableAsDropTargetForExternalDragDrop")]
        internal static extern int TN_GetEnableAsDropTargetForExternalDragDrop(IntPtr ID, out int bEnableAsDropTargetForExternalDragDrop);

        /// <summary>
        /// This sets how many entries the search order holds. Entries are then filled one per index
        /// with TN_SetAnnotationSearchOrder, so the size is set first.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetAnnotationSearchOrderSize")]
        internal static extern int TN_SetAnnotationSearchOrderSize(IntPtr ID, int searchSize);

        /// <summary>
        /// searchIndex picks the slot to fill. The Boolean marshals as a 4-byte BOOL by default.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetAnnotationSearchOrder")]
        internal static extern int TN_SetAnnotationSearchOrder(IntPtr ID, int searchIndex, int typeChosen, string prefixChosen, string suffixChosen, Boolean includeFileExtension);

        // Marks the beginning of an update to the thumbnail control.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_BeginUpdate")]
        internal static extern int TN_BeginUpdate(IntPtr ID);

        // Marks the end of an update to the thumbnail control.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_EndUpdate")]
        internal static extern int TN_EndUpdate(IntPtr ID);

        // Scrolls the control to the specified index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_EnsureVisible")]
        internal static extern int TN_EnsureVisible(IntPtr ID, int Index, [In, Out] ErrorInfo errorInfo);

        // Cancels the operation and restores the item's previous state.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_Cancel")]
        internal static extern int TN_Cancel(IntPtr ID);

        // Resets the specified canceled item back to normal.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_ResetCanceledItem")]
        internal static extern int TN_ResetCanceledItem(IntPtr ID, int CanceledItemIndex, [In, Out] ErrorInfo errorInfo);
        
        // Returns the rectangle for the given item by index, if the index is valid.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemRect")]
        internal static extern int TN_GetItemRect(IntPtr ID, int Index, out int left, out int top, out int right, out int bottom, [In, Out] ErrorInfo errorInfo);

        // Gets the item index from a specified point.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemIndexFromPoint")]
        internal static extern int TN_GetItemIndexFromPoint(IntPtr ID, int X, int Y, out int Index, [In, Out] ErrorInfo errorInfo);
              
        // Scrolls the specified scroll type by the specified number of positions (Subtract to scroll to the right or down, add to scroll to the left or up).         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_Scroll")]
        internal static extern int TN_Scroll(IntPtr ID, int scrollType, int Position, [In, Out] ErrorInfo errorInfo);
        
        // Sets the automatic showing and hiding of scroll bars on the control.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_ShowScrollBar")]
        internal static extern int TN_ShowScrollBar(IntPtr ID, int bShow, [In, Out] ErrorInfo errorInfo);

        // This method allows you to register for events issues by the ThumbnailXpress engine.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetEventCallback")]
        internal static extern int TN_SetEventCallback(IntPtr ID, IntPtr Dummy, EventCallback CallbackFunction);

        // Enables a callback event type.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_EnableEvent")]
        internal static extern int TN_EnableEvent(IntPtr ID, ThumbnailXpressEvents.EventType EventType, int bEnable);

        // Passes in a handle to the window that will corrispond to the control.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetWindow")]
        internal static extern int TN_SetWindow(IntPtr ID, IntPtr hwnd, [In, Out] ErrorInfo errorInfo);
             
        // Gets an item at the specifed index value.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItem")]
        internal static extern int TN_GetItem(IntPtr ID, int Index, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        // Gets an item by a unique item id.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemFromID")]
        internal static extern int TN_GetItemFromID(IntPtr ID, int ItemID, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        /// <summary>
        /// The validity result comes back through the out int, separately from the call's own int
        /// return code.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_IsItemIDValid")]
        internal static extern int TN_IsItemIDValid(IntPtr ID, int ItemID, out int bIsItemValid);

        // Gets the item type for the specified item by index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemType")]
        internal static extern int TN_GetItemType(IntPtr ID, int Index, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        // Gets the current status for the item.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemStatus")]
        internal static extern int TN_GetItemStatus(IntPtr ID, int Index, out ThumbnailStatus status, [In, Out] ErrorInfo errorInfo);

        // Gets the number of items in the cache.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemCount")]
        internal static extern int TN_GetItemCount(IntPtr ID, out int Count);

        // Gets the current page for the item.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemPage")]
        internal static extern int TN_GetItemPage(IntPtr ID, int UniqueItemID, out int Page, [In, Out] ErrorInfo errorInfo);

        // Sets the item to a different page within the same file.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetItemPage")]
        internal static extern int TN_SetItemPage(IntPtr ID, int UniqueItemID, int Page, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        // Gets the filename from an item by index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemFilename")]
        internal static extern int TN_GetItemFilename(IntPtr ID, int UniqueItemID,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder Filename, int MaxLen, [In, Out] ErrorInfo errorInfo);

        /// <summary>
        /// The StringBuilder capacity must be at least MaxLen characters.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemAnnotationsFilename")]
        internal static extern int TN_GetItemAnnotationsFilename(IntPtr ID, int UniqueItemID, StringBuilder Filename, int MaxLen, [In, Out] ErrorInfo errorInfo);
        
        // Sets the filename of an item by index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetItemFilename")]
        internal static extern int TN_SetItemFilename(IntPtr ID, int UniqueItemID, [MarshalAs(UnmanagedType.BStr)] string Filename, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        // Get the description of an item.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemDescriptor")]
        internal static extern int TN_GetItemDescriptor(IntPtr ID, int UniqueItemID, StringBuilder Descriptor, int MaxLen, [In, Out] ErrorInfo errorInfo);

        /// <summary>
        /// The StringBuilder capacity must be at least MaxLen characters.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemDescriptorExt")]
        internal static extern int TN_GetItemDescriptorExt(IntPtr ID, int UniqueItemID, StringBuilder DescriptorExt, int MaxLen, [In, Out] ErrorInfo errorInfo);

        // Sets the description of an item.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetItemDescriptor")]
        internal static extern int TN_SetItemDescriptor(IntPtr ID, int UniqueItemID, [MarshalAs(UnmanagedType.BStr)] string Descriptor, [In, Out] ErrorInfo errorInfo);

        // Gets the pdf password of the spcified item.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemPdfPassword")]
        internal static extern int TN_GetItemPdfPassword(IntPtr ID, int UniqueItemID, StringBuilder PdfPassword, int MaxLen, [In, Out] ErrorInfo errorInfo);

        // Sets the PDF password of the specified item.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetItemPdfPassword")]
        internal static extern int TN_SetItemPdfPassword(IntPtr ID, int UniqueItemID, [MarshalAs(UnmanagedType.BStr)] string PdfPassword, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        // Gets the pdf repair flag for the spcified item.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemPdfRepair")]
        internal static extern int TN_GetItemPdfRepair(IntPtr ID, int UniqueItemID, out int PdfRepair, [In, Out] ErrorInfo errorInfo);

        // Sets the Pdf repair flag of the specified item.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetItemPdfRepair")]
        internal static extern int TN_SetItemPdfRepair(IntPtr ID, int UniqueItemID, int PdfRepair, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        // Sets and gets the key that may be associated with an item, that displays the cell border in this color.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemCellBorderColor")]
        internal static extern int TN_GetItemCellBorderColor(IntPtr ID, int UniqueItemID, out int cellBorderColor, [In, Out] ErrorInfo errorInfo);

        /// <summary>
        /// The engine returns the refreshed item state through itemInfo.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetItemCellBorderColor")]
        internal static extern int TN_SetItemCellBorderColor(IntPtr ID, int UniqueItemID, int cellBorderColor, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        // Sets and gets the key that may be associated with an item, that displays the itme thumbnail background in this color.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemCellBackColor")]
        internal static extern int TN_GetItemCellBackColor(IntPtr ID, int UniqueItemID, out int cellBackColor, [In, Out] ErrorInfo errorInfo);

        /// <summary>
        /// The engine returns the refreshed item state through itemInfo.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetItemCellBackColor")]
        internal static extern int TN_SetItemCellBackColor(IntPtr ID, int UniqueItemID, int cellBackColor, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        /// <summary>
        /// A ref Object marshals as a VARIANT by default, so the data must be a type that can be
        /// converted to a VARIANT.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetItemAnnotations")]
        internal static extern int TN_SetItemAnnotations(IntPtr ID, int UniqueItemID, ref Object variantData, [In, Out] ErrorInfo errorInfo);

        // Gets the HDIB handle for the item by index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemHDib")]
        internal static extern int TN_GetItemHDib(IntPtr ID, int UniqueItemID, [In, Out] ItemInfo itemInfo, out IntPtr HDib,
            int method, [In, Out] ErrorInfo errorInfo);

        // Gets the HBitmap handle for the item by index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemHBitmap")]
        internal static extern int TN_GetItemHBitmap(IntPtr ID, int UniqueItemID, [In, Out] ItemInfo itemInfo, out IntPtr HBitmap, [In, Out] ErrorInfo errorInfo);

        // Dispose of the HBitmap handle aquired.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_DisposeOfHBitmap")]
        internal static extern int TN_DisposeOfHBitmap(IntPtr ID, IntPtr HBitmap);

        // If possible load the TN item from memory instead of a file.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetItemLoadFromMemoryBuffer")]
        internal static extern int TN_SetItemLoadFromMemoryBuffer(IntPtr ID, int UniqueItemID, [In] byte[] buffer, int length, [In, Out] ErrorInfo errorInfo);
        
        // Gets the number of pages in the specified item.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemPageCount")]
        internal static extern int TN_GetItemPageCount(IntPtr ID, int UniqueItemID, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);

        // Gets an item index from a given item info struct.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetItemIndex")]
        internal static extern int TN_GetItemIndex(IntPtr ID, ItemInfo itemInfo, out int Index, [In, Out] ErrorInfo errorInfo);

        // Adds an item to the cache at the specified index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_AddItem")]
        internal static extern int TN_AddItem(IntPtr ID, int Index, [In, Out] ItemInfo itemInfo, int bVerify, out int newIndex, [In] byte[] buffer, int length, [In, Out] ErrorInfo errorInfo);

        // Adds a file or archive item to the cache at the specified index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_AddFileItems")]
        internal static extern int TN_AddFileItems(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string Filename, int InsertPosition,
            int ExpandMultiPage, out int AddCount, [In, Out] ErrorInfo errorInfo);
        
        // Adds directory items to the cache at the specified index.        
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_AddDirectoryItems")]
        internal static extern int TN_AddDirectoryItems(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string Directory, int InsertPosition, out int AddCount, [In, Out] ErrorInfo errorInfo);

        // Removes an item from the cache given an item info struct.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_RemoveItem")]
        internal static extern int TN_RemoveItem(IntPtr ID, [In, Out] ItemInfo itemInfo, out int RemovedItemIndex, [In, Out] ErrorInfo errorInfo);

        // Removes an item from the cache at the specified index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_RemoveItemByIndex")]
        internal static extern int TN_RemoveItemByIndex(IntPtr ID, int Index, [In, Out] ErrorInfo errorInfo);

        // Removes all the items in the cache.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_ClearItems")]
        internal static extern int TN_ClearItems(IntPtr ID);
        
        // Checks the cache for any files that have been updated and updates the cache if it finds any.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_RefreshItems")]
        internal static extern int TN_RefreshItems(IntPtr ID, out int DidChange, out int TotalItemCount, [In, Out] ErrorInfo errorInfo);

        // Marks the beggining of an enumeration of the items in the cache.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_EnumeratorLockItemList")]
        internal static extern int TN_EnumeratorLockItemList(IntPtr ID);
        
        // Marks the end of the cache's enumeration.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_EnumeratorUnlockItemList")]
        internal static extern int TN_EnumeratorUnlockItemList(IntPtr ID);
        
        // Gets the number of currently selected items in the cache.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetSelectedItemCount")]
        internal static extern int TN_GetSelectedItemCount(IntPtr ID, out int Count);

        // Gets the index of the selected item in the cache, based on the item index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetSelectedItem")]
        internal static extern int TN_GetSelectedItem(IntPtr ID, int Index, [In, Out] ItemInfo itemInfo, [In, Out] ErrorInfo errorInfo);
        
        // Gets or sets the selection mode of the control, used for determining how single/multiple items can be selected.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetSelectionMode")]
        internal static extern int TN_GetSelectionMode(IntPtr ID, out SelectionMode selectionMode);

        /// <summary>
        /// The enum crosses the boundary as its underlying integer value, so its numbering has to
        /// match the engine's.
        /// </summary>
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetSelectionMode")]
        internal static extern int TN_SetSelectionMode(IntPtr ID, SelectionMode selectionMode, [In, Out] ErrorInfo errorInfo);

        // Adds an item to the selection list, given an index and item info struct.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_AddSelectedItem")]
        internal static extern int TN_AddSelectedItem(IntPtr ID, int addIndex, [In, Out] ItemInfo itemInfo, out int newIndex, [In, Out] ErrorInfo errorInfo);

        // Removes an item from the selected list by the selected item's index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_RemoveSelectedItemByIndex")]
        internal static extern int TN_RemoveSelectedItemByIndex(IntPtr ID, int itemIndex, [In, Out] ErrorInfo errorInfo);

        // Removes an item from the selected list by the undelrying cached items index.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_RemoveSelectedItemByUniqueID")]
        internal static extern int TN_RemoveSelectedItemByUniqueID(IntPtr ID, int uniqueID, out int RemovedItemIndex, [In, Out] ErrorInfo errorInfo);
        
        // Unselects all of the selected items.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_ClearSelectedItems")]
        internal static extern int TN_ClearSelectedItems(IntPtr ID);

        // Begins the enumeration of the selected items list.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_EnumeratorLockSelectedItemList")]
        internal static extern int TN_EnumeratorLockSelectedItemList(IntPtr ID);

        // Ends the enumeration of the selected items list.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_EnumeratorUnlockSelectedItemList")]
        internal static extern int TN_EnumeratorUnlockSelectedItemList(IntPtr ID);
        
        // Gets the index of a selected item from a given item info struct.         
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetSelectedItemIndex")]
        internal static extern int TN_GetSelectedItemIndex(IntPtr ID, ItemInfo itemInfo, out int Index, [In, Out] ErrorInfo errorInfo);

        // Gets the operating mode of the control, eval or runtime.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetEvalMode")]
        internal static extern int TN_GetEvalMode(IntPtr ID, out int Mode);

        // Sets the operating mode of the control, eval or runtime.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetEvalMode")]
        internal static extern int TN_SetEvalMode(IntPtr ID, int Mode);

        // Sets the solution name used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetSolutionName")]
        internal static extern int TN_SetSolutionName(IntPtr ID, string solutionName);
        
        // Sets the solution key used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetSolutionKey")]
        internal static extern int TN_SetSolutionKey(IntPtr ID, UInt32 pw0, UInt32 pw1, UInt32 pw2, UInt32 pw3);
        
        // Sets the solution OEM key used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetOEMLicenseKey")]
        internal static extern int TN_SetOEMLicenseKey(IntPtr ID, string OEMkey);
        
        // Sets the solution name used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetIXSolutionName")]
        internal static extern int TN_SetIXSolutionName(IntPtr ID, string solutionName);

        // Sets the solution key used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetIXSolutionKey")]
        internal static extern int TN_SetIXSolutionKey(IntPtr ID, UInt32 pw0, UInt32 pw1, UInt32 pw2, UInt32 pw3);

        // Sets the solution OEM key used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetIXOEMLicenseKey")]
        internal static extern int TN_SetIXOEMLicenseKey(IntPtr ID, string OEMkey);

        #region PDFX Licensing

        // Sets the solution name used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetPDFXSolutionName")]
        internal static extern int TN_SetPDFXSolutionName(IntPtr ID, string solutionName);

        // Sets the solution key used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetPDFXSolutionKey")]
        internal static extern int TN_SetPDFXSolutionKey(IntPtr ID, UInt32 pw0, UInt32 pw1, UInt32 pw2, UInt32 pw3);

        // Sets the solution OEM key used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetPDFXOEMLicenseKey")]
        internal static extern int TN_SetPDFXOEMLicenseKey(IntPtr ID, string OEMkey);

        #endregion

        // Perform Worker Initialization
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_DesignRun")]
        internal static extern int TN_DesignRun(Int32 dwID, DesignRunProc pfnDR, IntPtr dwUser);

        // Sets the PDF license codes used by the control.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetPDFLicenseCodes")]
        internal static extern int TN_SetPDFLicenseCodes(IntPtr ID, int PW0, int PW1, int PW2, int PW3);

        // Sets the worker component DLL used.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetPDFWorkerDLL")]
        internal static extern int TN_SetPDFWorkerDLL(IntPtr ID, String Filename, int ControlType, int PDFXVersion, [In, Out] ErrorInfo errorInfo, IntPtr pdfxHdll);

        // Sets the component to use a single cache buffer.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetCacheMemoryLimit")]
        internal static extern int TN_SetCacheMemoryLimit(IntPtr ID, int Limit, [In, Out] ErrorInfo errorInfo);

        // Gets the cache limit for this component instance.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetCacheMemoryLimit")]
        internal static extern int TN_GetCacheMemoryLimit(IntPtr ID, out int Limit);

        // Empties the cache.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_CacheClearAll")]
        internal static extern int TN_CacheClearAll(IntPtr ID);
                
        // Gets the number of filters in the current filter list.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterCount")]
        internal static extern int TN_GetFilterCount(IntPtr ID, out int Count);

        // Gets the filter name of a given filter item.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterName")]
        internal static extern int TN_GetFilterName(IntPtr ID, int FilterItemIndex, StringBuilder FilterName, int FilterNameSize, [In, Out] ErrorInfo errorInfo);
        
        // Sets the filter name of a given filter item.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterName")]
        internal static extern int TN_SetFilterName(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string CurrentrFilterName, [MarshalAs(UnmanagedType.BStr)] string NewFilterName, [In, Out] ErrorInfo errorInfo);

        // Returns the type of filter item.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterType")]
        internal static extern int TN_GetFilterType(IntPtr ID, string FilterName, out FilterType Type, [In, Out] ErrorInfo errorInfo);
        
        // Sets the type of filter item.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterType")]
        internal static extern int TN_SetFilterType(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, FilterType Type, [In, Out] ErrorInfo errorInfo);

        // Returns the comparison type for the filter item.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterComparison")]
        internal static extern int TN_GetFilterComparison(IntPtr ID, string FilterName, out FilterComparison Comparison, [In, Out] ErrorInfo errorInfo);

        // Sets the comparison type for the filter item.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterComparison")]
        internal static extern int TN_SetFilterComparison(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, FilterComparison Comparison, [In, Out] ErrorInfo errorInfo);

        // Returns the filename match pattern for the filter item.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterFilenamePattern")]
        internal static extern int TN_GetFilterFilenamePattern(IntPtr ID, string FilterName, StringBuilder FilterFilenamePattern, int FilterFilenamePatternSize, [In, Out] ErrorInfo errorInfo);
        
        // Sets the filename match pattern for the filter item.
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterFilenamePattern")]
        internal static extern int TN_SetFilterFilenamePattern(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, string FilterFilenamePattern, [In, Out] ErrorInfo errorInfo);

        // Returns the file modified date for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterDate")]
        internal static extern int TN_GetFilterDate(IntPtr ID, string FilterName, [In, Out] SystemTime FilterDate, [In, Out] ErrorInfo errorInfo);

        // Sets the file modified date for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterDate")]
        internal static extern int TN_SetFilterDate(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, SystemTime FilterDate, [In, Out] ErrorInfo errorInfo);
        
        // Returns the file size for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterSize")]
        internal static extern int TN_GetFilterSize(IntPtr ID, string FilterName, out int FilterSize, [In, Out] ErrorInfo errorInfo);
        
        // Sets the file size for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterSize")]
        internal static extern int TN_SetFilterSize(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterSize, [In, Out] ErrorInfo errorInfo);

        // Returns the case sensitive switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterCaseSensitive")]
        internal static extern int TN_GetFilterCaseSensitive(IntPtr ID, string FilterName, out int FilterCaseSensitive, [In, Out] ErrorInfo errorInfo);
        
        // Sets the case sensitive switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterCaseSensitive")]
        internal static extern int TN_SetFilterCaseSensitive(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterCaseSensitive, [In, Out] ErrorInfo errorInfo);
        
        // Returns the include parent directory switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterIncludeParentDirectory")]
        internal static extern int TN_GetFilterIncludeParentDirectory(IntPtr ID, string FilterName, out int FilterIncludeParentDirectory, [In, Out] ErrorInfo errorInfo);
        
        // Sets the include parent directory switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterIncludeParentDirectory")]
        internal static extern int TN_SetFilterIncludeParentDirectory(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterIncludeParentDirectory, [In, Out] ErrorInfo errorInfo);
        
        // Returns the include sub directory switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterIncludeSubDirectory")]
        internal static extern int TN_GetFilterIncludeSubDirectory(IntPtr ID, string FilterName, out int FilterIncludeSubDirectory, [In, Out] ErrorInfo errorInfo);
        
        // Sets the include sub directory switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterIncludeSubDirectory")]
        internal static extern int TN_SetFilterIncludeSubDirectory(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterIncludeSubDirectory, [In, Out] ErrorInfo errorInfo);
        
        // Returns the include hidden switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterIncludeHidden")]
        internal static extern int TN_GetFilterIncludeHidden(IntPtr ID, string FilterName, out int FilterIncludeHidden, [In, Out] ErrorInfo errorInfo);
        
        // Sets the include hidden switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterIncludeHidden")]
        internal static extern int TN_SetFilterIncludeHidden(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterIncludeHidden, [In, Out] ErrorInfo errorInfo);
        
        // Returns the Match Applies To Directory switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterMatchAppliesToDirectory")]
        internal static extern int TN_GetFilterMatchAppliesToDirectory(IntPtr ID, string FilterName, out int FilterMatchAppliesToDirectory, [In, Out] ErrorInfo errorInfo);
    
        // Sets the Match Applies to directory switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterMatchAppliesToDirectory")]
        internal static extern int TN_SetFilterMatchAppliesToDirectory(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterMatchAppliesToDirectory, [In, Out] ErrorInfo errorInfo);
        
        // Returns the enabled switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterEnabled")]
        internal static extern int TN_GetFilterEnabled(IntPtr ID, string FilterName, out int FilterEnabled, [In, Out] ErrorInfo errorInfo);
    
        // Sets the enabled switch for the filter item
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_SetFilterEnabled")]
        internal static extern int TN_SetFilterEnabled(IntPtr ID,  [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterEnabled, [In, Out] ErrorInfo errorInfo);

        // Gets an item from the filter list
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_GetFilterItem")]
        internal static extern int TN_GetFilterItem(IntPtr ID, int FilterItemIndex, [In, Out] FilterItemInfo filterItemInfo, [In, Out] ErrorInfo errorInfo);

        // Appends an item to the filter list
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_AddFilterItem")]
        internal static extern int TN_AddFilterItem(IntPtr ID, int FilterItemIndex, [In, Out] FilterItemInfo filterItemInfo, out int NewIndex, [In, Out] ErrorInfo errorInfo);
        
        // Finds an item's index in the management list
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_FindFilterItemIndex")]
        internal static extern int TN_FindFilterItemIndex(IntPtr ID, [In, Out] FilterItemInfo filterItemInfo, out int FilterItemIndex);
        
        // Removes an item from the filter list
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_RemoveFilterItem")]
        internal static extern int TN_RemoveFilterItem(IntPtr ID,  [In, Out] FilterItemInfo filterItemInfo, [In, Out] ErrorInfo errorInfo);
                
        // Removes a filter item from the filter list by index
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_RemoveFilterItemByIndex")]
        internal static extern int TN_RemoveFilterItemByIndex(IntPtr ID, int FilterItemIndex, [In, Out] ErrorInfo errorInfo);
        
        // Clears the filter list
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_ClearFilters")]
        internal static extern int TN_ClearFilters(IntPtr ID);
        
        // Marks the beginning of an enumeration for the filter item list
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_EnumeratorLockFilterList")]
        internal static extern int TN_EnumeratorLockFilterList(IntPtr ID);
        
        // Marks the end of an enumeration for the filter item list
        [DllImport(acmWorkx4Dll, EntryPoint = "TN_EnumeratorUnlockFilterList")]
        internal static extern int TN_EnumeratorUnlockFilterList(IntPtr ID);

        #endregion DLL PInvokes

        #region DLL Management --------------------------------------------------

        // Get the Worker DLL name
        private static String GetWorkerDllName()
        {
            // File name must be picked appropriately for the version of .Net we are using.
            return "Drarivan.ThumbnailXpress5.Common." + ThumbnailImaging.TNVersion + ".ssm";
        }

        // Get the Worker DLL resource name to use
        private static String GetWorkerDllResourceName()
        {
            // IntPtr.Size is 8 only in a 64-bit process. A 64-bit process cannot load a 32-bit
            // DLL, so the embedded resource is chosen to match the bitness of the running process.
            if(IntPtr.Size == 8)
                return "Drarivan.ThumbnailXpressSdk." + "Drarivan.ThumbnailXpress5.Common64." + ThumbnailImaging.TNVersion + ".ssm";
            else
                return "Drarivan.ThumbnailXpressSdk." + "Drarivan.ThumbnailXpress5.Common." + ThumbnailImaging.TNVersion + ".ssm";
        }

        /// <summary>
        /// This loader is shared by all control instances. LoadWorkerDllFromResource makes it only
        /// when it really loads the DLL, so UnloadWorkerDll terminates through the loader that
        /// initialized it.
        /// </summary>
        private static WorkerLoader workerLoader;
        /// <summary>
        /// This flag is set only after WorkerLoaderInitialize returns without throwing. It is
        /// cleared only when WorkerLoaderTerminate reports success, so a failed unload leaves the
        /// DLL counted as loaded.
        /// </summary>
        private static bool workerDllLoaded = false;

        // load the Worker DLL
        internal static void LoadWorkerDllFromResource()
        {
            // this routine gets called multiple times when multiple objects are instantiated. Make sure data does not get corrupt.
            lock( thisLock )
            {
                // Every failure inside this try is rethrown, so callers always see an exception
                // when loading fails.
                try
                {
                    // Once the DLL is loaded, later calls skip extraction and loading, which makes
                    // repeated control creation cheap.
                    if (workerDllLoaded == false)
                        {
                        // instantiate the worker loader class
                        workerLoader = new WorkerLoader();

                        // This extracts the resource chosen for the process bitness under the
                        // worker file name, then loads it. It throws WorkerLoaderException on
                        // failure.
                        workerLoader.WorkerLoaderInitialize( GetWorkerDllName(), strTNailGuid, GetWorkerDllResourceName());

                        // The flag is set only after initialization succeeds, so a failed attempt
                        // is retried on the next call.
                        workerDllLoaded = true;
                    }
                }
                catch( WorkerLoaderException e )
                {
                    // The dll exists already and has failed to load somehow. We have no choice here but to throw what it tells us
                    if( File.Exists( workerLoader.GetExtractionNameAndPath() ) )
                    {
                        // The extracted file is present, so the failure happened while loading it.
                        // The caller gets a ThumbnailXpressException with a message that suggests
                        // checking the installed files.
                        throw new ThumbnailXpressException( "Could not initialize ThumbnailXpress, are all of the correct files on this PC?" );
                    }
                    else // can't throw the worker loader exception, as designed, since it exposes a non .Net class so we're forced to throw and leave this method abruptly
                    {
                        // No extracted file exists, so the failure happened before or during
                        // extraction, and the loader's own exception is passed on.
                        throw e;
                    }
                }
                catch( Exception e)
                {
                    // Any other exception is passed on to the caller. The lock is released as the
                    // exception leaves the lock block.
                    throw e;
                }
            }
        }


        // Unload the Worker DLL
        internal static void UnloadWorkerDll()
        {
            // this routine gets called multiple times when multiple instances of TN are used. Make sure objects are not corrupted.
            lock(thisLock)
            {
                // Check to see if it is loaded.
                if ( workerDllLoaded ) 
                {
                    // If the return is 0 then the unload failed  
                    workerDllLoaded = !workerLoader.WorkerLoaderTerminate();
                }
            }
        }


        #endregion DLL Management
	}
}
