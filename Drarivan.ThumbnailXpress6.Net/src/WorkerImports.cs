/*
 * Declares the managed entry points into the native thumbnail worker and manages loading that
 * worker from an embedded resource. LoadWorkerDllFromResource, under a static lock, creates a
 * loader and hands it the import library name, a fixed identifier and a resource name picked by
 * process bitness, then marks the library loaded. UnloadWorkerDll terminates that same loader
 * under the same lock. Once the library is loaded, TN_Initialize yields the handle that most other
 * calls take as their first argument. Each import returns an int, and many also take an ErrorInfo
 * that the worker fills and the marshaler copies back; item and filter data move through the
 * formatted classes ItemInfo, FilterItemInfo and SystemTime.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;




namespace Drarivan.ThumbnailXpressSdk
{
	/// <summary>
	/// Static entry points into the native thumbnail worker library, plus the code that unpacks
	/// that library from embedded resources and releases it. Every TN_ call needs the library
	/// loaded first, and every call except TN_DesignRun takes the handle that TN_Initialize
	/// returns.
	/// </summary>
	internal class WorkerImports
	{
		/// <summary>
		/// This lock is shared by LoadWorkerDllFromResource and UnloadWorkerDll. It guards both
		/// workerLoader and workerDllLoaded.
		/// </summary>
		private static object thisLock = new object();

        /// <summary>
        /// This is the classic Windows path limit of 260 characters, which counts the terminating
        /// null. A StringBuilder sized from it must have a capacity of at least this value.
        /// </summary>
        public const int MAX_PATH = 260;
        /// <summary>
        /// These three constants feed INTERNET_MAX_URL_LENGTH, which sets the size of
        /// ItemInfo.Filename, so changing any of them shifts every later field of ItemInfo and
        /// breaks the layout the worker expects.
        /// </summary>
        public const int INTERNET_MAX_PATH_LENGTH = 2048;
        /// <summary>
        /// This is the scheme part of the URL buffer size, and it is summed with the other two
        /// constants.
        /// </summary>
        public const int INTERNET_MAX_SCHEME_LENGTH = 32;
        /// <summary>
        /// This is the separator allowance in the URL buffer size. It is counted in characters, as
        /// the other two constants are.
        /// </summary>
        public const int SIZEOF_COLON_BACKSLASH = 4;
        /// <summary>
        /// This adds up to 32 + 4 + 2048 = 2084 characters. It is the usual size for a buffer that
        /// holds a full URL.
        /// </summary>
        public const int INTERNET_MAX_URL_LENGTH =
            (INTERNET_MAX_SCHEME_LENGTH +
            SIZEOF_COLON_BACKSLASH +
            INTERNET_MAX_PATH_LENGTH);

        /// <summary>
        /// The identifier is passed to the loader unchanged during initialization. Changing it
        /// changes what the loader receives.
        /// </summary>
        private const string strTNailGuid = "{68A05AD0-0219-4515-BDBE-5FC2F1CB1F4B}";
        /// <summary>
        /// This is assigned only inside LoadWorkerDllFromResource while thisLock is held.
        /// UnloadWorkerDll reads it, and so does the load's error path. It stays null until the
        /// first load attempt, and a later load replaces it with a new instance.
        /// </summary>
        private static Drarivan.Loader.Net.WorkerLoader workerLoader;
        /// <summary>
        /// This is the callback shape for TN_DesignRun. A delegate handed to native code must stay
        /// referenced by managed code for as long as native code can call it, or the garbage
        /// collector may collect it.
        /// </summary>
        internal delegate bool DesignRunProc(IntPtr pUser);

        /// <summary>
        /// This is true only between a successful initialize and a successful terminate.
        /// </summary>
        private static bool workerDllLoaded = false;

        /// <summary>
        /// The process-wide LoadLibrary call from kernel32, using the platform's default character
        /// set.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = false, EntryPoint="LoadLibrary")]
        private static extern IntPtr LoadLibrary(String strDllName);
        //***********************************************
        // The imports start here
        //***********************************************


        [DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_Initialize")]
			internal static extern int TN_Initialize( out IntPtr ID, out IntPtr pPeg, IntPtr hwnd, string componentDllName, [Out, In] ErrorInfo errorInfo, int pdfControlType, int ixControlType);
		/// <summary>
		/// Shutdown and Destroy both act on the handle from TN_Initialize. Once it is destroyed,
		/// that handle must not be passed to any other TN_ call.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_Shutdown")]
			internal static extern int TN_Shutdown(IntPtr ID);
		/// <summary>
		/// This call takes only the handle and has no ErrorInfo, so a 0 return comes without any
		/// worker message to put into an exception.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_Destroy")]
			internal static extern int TN_Destroy(IntPtr ID);
		/// <summary>
		/// The current error icon comes back as a raw HICON through the out IntPtr. No managed Icon
		/// object is created.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCustomErrorIcon")]
			internal static extern int TN_GetCustomErrorIcon(IntPtr ID, out IntPtr hIcon);
		/// <summary>
		/// This takes a raw HICON. On a 0 return the worker fills errorInfo, which is marshaled
		/// both in and out.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCustomErrorIcon")]
			internal static extern int TN_SetCustomErrorIcon(IntPtr ID, IntPtr hIcon, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This has the same shape as the error-icon getter. It reads the icon shown while a
		/// thumbnail is generating.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCustomGeneratingIcon")]
			internal static extern int TN_GetCustomGeneratingIcon(IntPtr ID, out IntPtr hIcon);
		/// <summary>
		/// This is the setter for the generating icon. The worker's number and message arrive in
		/// errorInfo when it fails.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCustomGeneratingIcon")]
			internal static extern int TN_SetCustomGeneratingIcon(IntPtr ID, IntPtr hIcon, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// Colors cross this boundary as a plain int, the same form ItemInfo uses for its COLORREF
		/// fields.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetBackgroundColor")]
			internal static extern int TN_GetBackgroundColor(IntPtr ID, out int value);
		/// <summary>
		/// Color setters like this one take no ErrorInfo, so only the int result reports failure.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetBackgroundColor")]
			internal static extern int TN_SetBackgroundColor(IntPtr ID, int value);
		/// <summary>
		/// This reads the text background color into an out int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetTextBackgroundColor")]
			internal static extern int TN_GetTextBackgroundColor(IntPtr ID, out int value);
		/// <summary>
		/// This takes the new text background color as an int. It has no ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetTextBackgroundColor")]
			internal static extern int TN_SetTextBackgroundColor(IntPtr ID, int value);
		/// <summary>
		/// This reads the background color used for selected cells.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetSelectBackgroundColor")]
			internal static extern int TN_GetSelectBackgroundColor(IntPtr ID, out int value);
		/// <summary>
		/// This is the setter for the selected-cell background, and a 0 return has no worker
		/// message attached.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetSelectBackgroundColor")]
			internal static extern int TN_SetSelectBackgroundColor(IntPtr ID, int value);
		/// <summary>
		/// This sets the fore color as an int, with no ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetForeColor")]
			internal static extern int TN_SetForeColor(IntPtr ID, int value);
		/// <summary>
		/// This reads the cell spacing color into an out int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCellSpacingColor")]
			internal static extern int TN_GetCellSpacingColor(IntPtr ID, out int value);
		/// <summary>
		/// This is the setter for the cell spacing color, without ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCellSpacingColor")]
			internal static extern int TN_SetCellSpacingColor(IntPtr ID, int value);
		/// <summary>
		/// These arguments follow the fields of a Win32 LOGFONT in order, ending with the face
		/// name. Italic, Underline and StrikeOut are passed as 0 or nonzero.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFont")]
			internal static extern int TN_SetFont(IntPtr ID, int Height, int Width, int Escapement, int Orientation, int Weight, int Italic, int Underline, int StrikeOut, int CharSet, int OutPrecision, int ClipPrecision, int Quality, int PitchAndFamily, string FaceName);
		/// <summary>
		/// The border style comes back as a raw int rather than as an enum type.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetBorderStyle")]
			internal static extern int TN_GetBorderStyle(IntPtr ID, out int Style);
		/// <summary>
		/// Unlike the color setters, the style setter passes ErrorInfo, so a failure arrives with
		/// the worker's number and message.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetBorderStyle")]
			internal static extern int TN_SetBorderStyle(IntPtr ID, int Style, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// Cell sizes and spacings are plain ints, read through out parameters.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCellHeight")]
			internal static extern int TN_GetCellHeight(IntPtr ID, out int Height);
		/// <summary>
		/// This sets the cell height. A 0 return comes with errorInfo filled.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCellHeight")]
			internal static extern int TN_SetCellHeight(IntPtr ID, int Height, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the horizontal gap between cells.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCellHorizontalSpacing")]
			internal static extern int TN_GetCellHorizontalSpacing(IntPtr ID, out int Spacing);
		/// <summary>
		/// This is the setter for horizontal spacing, and it reports failure through errorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCellHorizontalSpacing")]
			internal static extern int TN_SetCellHorizontalSpacing(IntPtr ID, int Spacing, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This is the border color for the whole control. ItemInfo also carries a per-item
		/// CellBorderColor, with its own getter and setter below.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCellBorderColor")]
			internal static extern int TN_GetCellBorderColor(IntPtr ID, out int Color);
		/// <summary>
		/// This sets the control-wide cell border color, without ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCellBorderColor")]
			internal static extern int TN_SetCellBorderColor(IntPtr ID, int Color);
		/// <summary>
		/// This reads the cell border width into an out int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCellBorderWidth")]
			internal static extern int TN_GetCellBorderWidth(IntPtr ID, out int Width);
		/// <summary>
		/// This is the border width setter, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCellBorderWidth")]
			internal static extern int TN_SetCellBorderWidth(IntPtr ID, int Width, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the vertical gap between cells.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCellVerticalSpacing")]
			internal static extern int TN_GetCellVerticalSpacing(IntPtr ID, out int Spacing);
		/// <summary>
		/// This is the setter for vertical spacing, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCellVerticalSpacing")]
			internal static extern int TN_SetCellVerticalSpacing(IntPtr ID, int Spacing, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the cell width into an out int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCellWidth")]
			internal static extern int TN_GetCellWidth(IntPtr ID, out int Width);
		/// <summary>
		/// This is the cell width setter, with ErrorInfo, and it is the counterpart of the height
		/// setter above.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCellWidth")]
			internal static extern int TN_SetCellWidth(IntPtr ID, int Width, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This passes out an opaque IntPtr handle. The marshaler does no conversion, so its
		/// meaning rests entirely on the two sides.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetNotateXpressInstance")]
			internal static extern int TN_GetNotateXpressInstance(IntPtr ID, out IntPtr handle);
		/// <summary>
		/// This is the setter for that opaque handle. It is passed as a raw pointer-sized value
		/// with no ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetNotateXpressInstance")]
			internal static extern int TN_SetNotateXpressInstance(IntPtr ID, IntPtr handle);
		/// <summary>
		/// The debug logging setting is an int used as a flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetDebugLogging")]
			internal static extern int TN_GetDebugLogging(IntPtr ID, out int value);
		/// <summary>
		/// This is the setter for the logging flag, without ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetDebugLogging")]
			internal static extern int TN_SetDebugLogging(IntPtr ID, int value);
		/// <summary>
		/// This fills the caller's StringBuilder. Size must not exceed the builder's capacity, or
		/// the worker could write past the buffer the marshaler provides.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetDebugLogFilename")]
			internal static extern int TN_GetDebugLogFilename(IntPtr ID, StringBuilder value, int Size);
		/// <summary>
		/// The file name goes in as an ANSI string, the default for a DllImport that names no
		/// CharSet.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetDebugLogFilename")]
			internal static extern int TN_SetDebugLogFilename(IntPtr ID, string value);
		/// <summary>
		/// This reads the descriptor alignment as a raw int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetDescriptorAlignment")]
			internal static extern int TN_GetDescriptorAlignment(IntPtr ID, out int value);
		/// <summary>
		/// This is the alignment setter, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetDescriptorAlignment")]
			internal static extern int TN_SetDescriptorAlignment(IntPtr ID, int value, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the descriptor display setting as a raw int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetDescriptorDisplay")]
			internal static extern int TN_GetDescriptorDisplay(IntPtr ID, out int value);
		/// <summary>
		/// This is the display setter, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetDescriptorDisplay")]
			internal static extern int TN_SetDescriptorDisplay(IntPtr ID, int value, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the error action as a raw int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetErrorAction")]
			internal static extern int TN_GetErrorAction(IntPtr ID, out int value);
		/// <summary>
		/// This is the error action setter, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetErrorAction")]
			internal static extern int TN_SetErrorAction(IntPtr ID, int value, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the logging level into an out int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetLoggingLevel")]
			internal static extern int TN_GetLoggingLevel(IntPtr ID, out int level);
		/// <summary>
		/// This is the logging level setter, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetLoggingLevel")]
			internal static extern int TN_SetLoggingLevel(IntPtr ID, int val, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the maximum bit depth.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetMaxBitDepth")]
			internal static extern int TN_GetMaxBitDepth(IntPtr ID, out int value);
		/// <summary>
		/// This is the bit depth setter, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetMaxBitDepth")]
			internal static extern int TN_SetMaxBitDepth(IntPtr ID, int value, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the maximum thread count.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetMaxThreadCount")]
			internal static extern int TN_GetMaxThreadCount(IntPtr ID, out int value);
		/// <summary>
		/// This is the thread count setter, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetMaxThreadCount")]
			internal static extern int TN_SetMaxThreadCount(IntPtr ID, int value, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the scroll direction as a raw int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetScrollDirection")]
			internal static extern int TN_GetScrollDirection(IntPtr ID, out int value);
		/// <summary>
		/// This is the scroll direction setter, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetScrollDirection")]
			internal static extern int TN_SetScrollDirection(IntPtr ID, int value, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This writes the top visible item into an out int named index. Calls that take an item ID
		/// name their parameter UniqueItemID instead.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetTopVisibleItem")]
			internal static extern int TN_GetTopVisibleItem(IntPtr ID, out int index);
		/// <summary>
		/// This reads how many columns are visible.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetVisibleColumnCount")]
			internal static extern int TN_GetVisibleColumnCount(IntPtr ID, out int value);
		/// <summary>
		/// This reads how many rows are visible.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetVisibleRowCount")]
			internal static extern int TN_GetVisibleRowCount(IntPtr ID, out int value);
		/// <summary>
		/// The rectangle comes back as four separate out ints, not as a RECT structure.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetDisplayRect")]
			internal static extern int TN_GetDisplayRect(IntPtr ID, out int left, out int top, out int right, out int bottom);
		/// <summary>
		/// The four margins below are plain ints, each with a getter and a setter that takes
		/// ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetLeftMargin")]
			internal static extern int TN_GetLeftMargin(IntPtr ID, out int Margin);
		/// <summary>
		/// This is the left margin setter.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetLeftMargin")]
			internal static extern int TN_SetLeftMargin(IntPtr ID, int Margin, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the top margin.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetTopMargin")]
			internal static extern int TN_GetTopMargin(IntPtr ID, out int Margin);
		/// <summary>
		/// This is the top margin setter.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetTopMargin")]
			internal static extern int TN_SetTopMargin(IntPtr ID, int Margin, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the right margin.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetRightMargin")]
			internal static extern int TN_GetRightMargin(IntPtr ID, out int Margin);
		/// <summary>
		/// This is the right margin setter.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetRightMargin")]
			internal static extern int TN_SetRightMargin(IntPtr ID, int Margin, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the bottom margin.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetBottomMargin")]
			internal static extern int TN_GetBottomMargin(IntPtr ID, out int Margin);
		/// <summary>
		/// This is the bottom margin setter.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetBottomMargin")]
			internal static extern int TN_SetBottomMargin(IntPtr ID, int Margin, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The default icon setting is an int flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetEnableDefaultIcon")]
			internal static extern int TN_GetEnableDefaultIcon(IntPtr ID, out int value);
		/// <summary>
		/// This is the flag setter, with no ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetEnableDefaultIcon")]
			internal static extern int TN_SetEnableDefaultIcon(IntPtr ID, int value);
		/// <summary>
		/// The hourglass setting is an int flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetShowHourglass")]
			internal static extern int TN_GetShowHourglass(IntPtr ID, out int value);
		/// <summary>
		/// This is the hourglass setter, without ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetShowHourglass")]
			internal static extern int TN_SetShowHourglass(IntPtr ID, int value);
		/// <summary>
		/// The duration goes in as an int, and errorInfo carries the failure details.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetRequestDurationThreshold")]
			internal static extern int TN_SetRequestDurationThreshold(IntPtr ID, int duration, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the request duration threshold.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetRequestDurationThreshold")]
			internal static extern int TN_GetRequestDurationThreshold(IntPtr ID, out int duration);
		/// <summary>
		/// This sets the hung-request timeout as an int, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetHungRequestTimeoutThreshold")]
			internal static extern int TN_SetHungRequestTimeoutThreshold(IntPtr ID, int timeout, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the hung-request timeout.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetHungRequestTimeoutThreshold")]
			internal static extern int TN_GetHungRequestTimeoutThreshold(IntPtr ID, out int timeout);
		/// <summary>
		/// The flag pairs below all pass their value as an int, named with a b prefix, and none of
		/// them take ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetPreserveBlackEnabled")]
			internal static extern int TN_SetPreserveBlackEnabled(IntPtr ID, int bEnabled);
		/// <summary>
		/// This reads the preserve-black flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetPreserveBlackEnabled")]
			internal static extern int TN_GetPreserveBlackEnabled(IntPtr ID, out int bEnabled);
		/// <summary>
		/// This sets the camera raw flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCameraRawEnabled")]
			internal static extern int TN_SetCameraRawEnabled(IntPtr ID, int bEnabled);
		/// <summary>
		/// This reads the camera raw flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCameraRawEnabled")]
			internal static extern int TN_GetCameraRawEnabled(IntPtr ID, out int bEnabled);
		/// <summary>
		/// This sets whether the thumbnail embedded in a camera raw file is used.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetUseCameraRawThumbnailEnabled")]
			internal static extern int TN_SetUseCameraRawThumbnailEnabled(IntPtr ID, int bEnabled);
		/// <summary>
		/// This reads that flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetUseCameraRawThumbnailEnabled")]
			internal static extern int TN_GetUseCameraRawThumbnailEnabled(IntPtr ID, out int bEnabled);
		/// <summary>
		/// The user name goes in as an ANSI string. A 0 return fills errorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFTPUserName")]
			internal static extern int TN_SetFTPUserName(IntPtr ID, string FTPUserName, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This fills the StringBuilder. Length must stay within the builder's capacity.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFTPUserName")]
			internal static extern int TN_GetFTPUserName(IntPtr ID, StringBuilder FTPUserName, int Length);
		/// <summary>
		/// This sets the FTP password as an ANSI string, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFTPPassword")]
			internal static extern int TN_SetFTPPassword(IntPtr ID, string FTPPassword, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the FTP password into a caller-sized buffer.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFTPPassword")]
			internal static extern int TN_GetFTPPassword(IntPtr ID, StringBuilder FTPPassword, int Length);
		/// <summary>
		/// This sets the proxy server as an ANSI string, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetProxyServer")]
			internal static extern int TN_SetProxyServer(IntPtr ID, string ProxyServer, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the proxy server into a caller-sized buffer.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetProxyServer")]
			internal static extern int TN_GetProxyServer(IntPtr ID, StringBuilder ProxyServer, int Length);
		/// <summary>
		/// This sets the control-wide PDF password as an ANSI string.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetPDFPassword")]
			internal static extern int TN_SetPDFPassword(IntPtr ID, string PDFPassword, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// A bool parameter without MarshalAs is marshaled as a 4-byte Win32 BOOL, the same form
		/// ItemInfo.PdfRepair states explicitly.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetPDFRepair")]
			internal static extern int TN_SetPDFRepair(IntPtr ID, bool pdfRepair);
		/// <summary>
		/// This reads the control-wide PDF password into a caller-sized buffer.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetPDFPassword")]
			internal static extern int TN_GetPDFPassword(IntPtr ID, StringBuilder PDFPassword, int Length);
		/// <summary>
		/// The out bool is read back from a 4-byte BOOL, and any nonzero value becomes true.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetPDFRepair")]
			internal static extern int TN_GetPDFRepair(IntPtr ID, out bool pdfRepair);
		/// <summary>
		/// This out bool is also marshaled from a 4-byte BOOL.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetUsePdfXpressForPDFsOnly")]
			internal static extern int TN_GetUsePdfXpressForPDFsOnly(IntPtr ID, out bool usePdfXpressForPDFsOnly);
		/// <summary>
		/// This is the setter, which passes its bool as a 4-byte BOOL.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetUsePdfXpressForPDFsOnly")]
			internal static extern int TN_SetUsePdfXpressForPDFsOnly(IntPtr ID, bool usePdfXpressForPDFsOnly);
		/// <summary>
		/// The double-click drill-down setting is an int flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetDblClickDirDrillDown")]
			internal static extern int TN_SetDblClickDirDrillDown(IntPtr ID, int bDblClickDirDrillDown);
		/// <summary>
		/// This reads the drill-down flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetDblClickDirDrillDown")]
			internal static extern int TN_GetDblClickDirDrillDown(IntPtr ID, out int bDblClickDirDrillDown);
		/// <summary>
		/// The drag and drop settings below are four independent int flags, each with a setter and
		/// a getter.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetEnableInterComponentInternalDragDrop")]
			internal static extern int TN_SetEnableInterComponentInternalDragDrop(IntPtr ID, int bEnableInterComponentInternalDragDrop);
		/// <summary>
		/// This reads the inter-component flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetEnableInterComponentInternalDragDrop")]
			internal static extern int TN_GetEnableInterComponentInternalDragDrop(IntPtr ID, out int bEnableInterComponentInternalDragDrop);
		/// <summary>
		/// This sets the intra-component flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetEnableIntraComponentInternalDragDrop")]
			internal static extern int TN_SetEnableIntraComponentInternalDragDrop(IntPtr ID, int bEnableIntraComponentInternalDragDrop);
		/// <summary>
		/// This reads the intra-component flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetEnableIntraComponentInternalDragDrop")]
			internal static extern int TN_GetEnableIntraComponentInternalDragDrop(IntPtr ID, out int bEnableIntraComponentInternalDragDrop);
		/// <summary>
		/// This sets the flag for acting as a drag source to outside targets.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetEnableAsDragSourceForExternalDragDrop")]
			internal static extern int TN_SetEnableAsDragSourceForExternalDragDrop(IntPtr ID, int bEnableAsDragSourceForExternalDragDrop);
		/// <summary>
		/// This reads the drag source flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetEnableAsDragSourceForExternalDragDrop")]
			internal static extern int TN_GetEnableAsDragSourceForExternalDragDrop(IntPtr ID, out int bEnableAsDragSourceForExternalDragDrop);
		/// <summary>
		/// This sets the flag for accepting drops from outside sources.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetEnableAsDropTargetForExternalDragDrop")]
			internal static extern int TN_SetEnableAsDropTargetForExternalDragDrop(IntPtr ID, int bEnableAsDropTargetForExternalDragDrop);
		/// <summary>
		/// This reads the drop target flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetEnableAsDropTargetForExternalDragDrop")]
			internal static extern int TN_GetEnableAsDropTargetForExternalDragDrop(IntPtr ID, out int bEnableAsDropTargetForExternalDragDrop);
		/// <summary>
		/// This takes the number of annotation search entries as a plain int, with no ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetAnnotationSearchOrderSize")]
			internal static extern int TN_SetAnnotationSearchOrderSize(IntPtr ID, int searchSize);
		/// <summary>
		/// This sets one search entry by searchIndex. The prefix and suffix go in as ANSI strings,
		/// and includeFileExtension is passed as a 4-byte BOOL.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetAnnotationSearchOrder")]
			internal static extern int TN_SetAnnotationSearchOrder(IntPtr ID, int searchIndex, int typeChosen, string prefixChosen, string suffixChosen, bool includeFileExtension);
		/// <summary>
		/// This takes only the handle. TN_EndUpdate below is its counterpart.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_BeginUpdate")]
			internal static extern int TN_BeginUpdate(IntPtr ID);
		/// <summary>
		/// This is the counterpart of TN_BeginUpdate, and it also takes only the handle.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_EndUpdate")]
			internal static extern int TN_EndUpdate(IntPtr ID);
		/// <summary>
		/// This takes an item index. Failure details arrive in errorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_EnsureVisible")]
			internal static extern int TN_EnsureVisible(IntPtr ID, int Index, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This takes only the handle and returns no error details.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_Cancel")]
			internal static extern int TN_Cancel(IntPtr ID);
		/// <summary>
		/// This takes the index of a canceled item, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_ResetCanceledItem")]
			internal static extern int TN_ResetCanceledItem(IntPtr ID, int CanceledItemIndex, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The item's rectangle comes back as four out ints. The item is chosen by index.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemRect")]
			internal static extern int TN_GetItemRect(IntPtr ID, int Index, out int left, out int top, out int right, out int bottom, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// X and Y are in the control's client coordinates.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemIndexFromPoint")]
			internal static extern int TN_GetItemIndexFromPoint(IntPtr ID, int X, int Y, out int Index, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// scrollType and Position are raw ints, so the managed side does no range checking here.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_Scroll")]
			internal static extern int TN_Scroll(IntPtr ID, int scrollType, int Position, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// bShow is an int flag. A 0 return fills errorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_ShowScrollBar")]
			internal static extern int TN_ShowScrollBar(IntPtr ID, int bShow, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The EventCallback delegate is marshaled to a function pointer. That delegate instance
		/// must stay referenced from managed code while the worker can call it.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetEventCallback")]
			internal static extern int TN_SetEventCallback(IntPtr ID, IntPtr Dummy, EventCallback CallbackFunction);
		/// <summary>
		/// The event type enum is marshaled as its underlying integer, and bEnable is an int flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_EnableEvent")]
			internal static extern int TN_EnableEvent(IntPtr ID, ThumbnailXpressEvents.EventType EventType, int bEnable);
		/// <summary>
		/// This hands the worker a raw window handle, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetWindow")]
			internal static extern int TN_SetWindow(IntPtr ID, IntPtr hwnd, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This fills the caller's ItemInfo by list index. Because ItemInfo is a formatted class
		/// marked [Out, In], its fields go in and the worker's values are copied back after the
		/// call.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItem")]
			internal static extern int TN_GetItem(IntPtr ID, int Index, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This does the same as TN_GetItem but is keyed by item ID rather than by list index.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemFromID")]
			internal static extern int TN_GetItemFromID(IntPtr ID, int ItemID, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The validity answer comes back in bIsItemValid, apart from the call's own result.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_IsItemIDValid")]
			internal static extern int TN_IsItemIDValid(IntPtr ID, int ItemID, out int bIsItemValid);
		/// <summary>
		/// The type is written into the passed ItemInfo rather than into an out enum.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemType")]
			internal static extern int TN_GetItemType(IntPtr ID, int Index, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// Here the status comes back as an out ThumbnailStatus, marshaled as its underlying
		/// integer.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemStatus")]
			internal static extern int TN_GetItemStatus(IntPtr ID, int Index, out ThumbnailStatus status, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the number of items in the list, with no ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemCount")]
			internal static extern int TN_GetItemCount(IntPtr ID, out int Count);
		/// <summary>
		/// This takes an item ID, not an index, and writes the page number.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemPage")]
			internal static extern int TN_GetItemPage(IntPtr ID, int UniqueItemID, out int Page, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the page. The [Out, In] itemInfo lets the worker return the item's updated
		/// fields in the same call.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetItemPage")]
			internal static extern int TN_SetItemPage(IntPtr ID, int UniqueItemID, int Page, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// Unlike the other buffers, this one is marked LPTStr, which on Windows NT-based systems
		/// marshals as a wide-character string.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemFilename")]
			internal static extern int TN_GetItemFilename(IntPtr ID, int UniqueItemID, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder Filename, int MaxLen, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This uses the same buffer pattern without an explicit MarshalAs, so the builder is
		/// marshaled with the default ANSI char set.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemAnnotationsFilename")]
			internal static extern int TN_GetItemAnnotationsFilename(IntPtr ID, int UniqueItemID, StringBuilder Filename, int MaxLen, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The new name goes in as a BSTR, which the marshaler allocates and frees around the call.
		/// itemInfo can carry back the updated item.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetItemFilename")]
			internal static extern int TN_SetItemFilename(IntPtr ID, int UniqueItemID, [MarshalAs(UnmanagedType.BStr)] string Filename, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the descriptor into a caller-sized buffer, keyed by item ID.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemDescriptor")]
			internal static extern int TN_GetItemDescriptor(IntPtr ID, int UniqueItemID, StringBuilder Descriptor, int MaxLen, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the extended descriptor the same way.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemDescriptorExt")]
			internal static extern int TN_GetItemDescriptorExt(IntPtr ID, int UniqueItemID, StringBuilder DescriptorExt, int MaxLen, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The descriptor goes in as a BSTR. Unlike the filename setter, this call takes no
		/// itemInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetItemDescriptor")]
			internal static extern int TN_SetItemDescriptor(IntPtr ID, int UniqueItemID, [MarshalAs(UnmanagedType.BStr)] string Descriptor, [Out, In] ErrorInfo errorInfo);

		/// <summary>
		/// This reads the per-item PDF password into a caller-sized buffer.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemPdfPassword")]
			internal static extern int TN_GetItemPdfPassword(IntPtr ID, int UniqueItemID, StringBuilder PdfPassword, int MaxLen, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The password goes in as a BSTR, and itemInfo can return the updated item.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetItemPdfPassword")]
			internal static extern int TN_SetItemPdfPassword(IntPtr ID, int UniqueItemID, [MarshalAs(UnmanagedType.BStr)] string PdfPassword, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The per-item repair flag comes back as an int, while the control-wide getter uses a
		/// bool.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemPdfRepair")]
			internal static extern int TN_GetItemPdfRepair(IntPtr ID, int UniqueItemID, out int PdfRepair, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The per-item repair flag goes in as an int, and itemInfo is updated in the same call.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetItemPdfRepair")]
			internal static extern int TN_SetItemPdfRepair(IntPtr ID, int UniqueItemID, int PdfRepair, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This is the per-item border color, keyed by item ID.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemCellBorderColor")]
			internal static extern int TN_GetItemCellBorderColor(IntPtr ID, int UniqueItemID, out int cellBorderColor, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the item's border color and copies the item back through itemInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetItemCellBorderColor")]
			internal static extern int TN_SetItemCellBorderColor(IntPtr ID, int UniqueItemID, int cellBorderColor, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This is the per-item background color, keyed by item ID.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemCellBackColor")]
			internal static extern int TN_GetItemCellBackColor(IntPtr ID, int UniqueItemID, out int cellBackColor, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the item's background color and copies the item back through itemInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetItemCellBackColor")]
			internal static extern int TN_SetItemCellBackColor(IntPtr ID, int UniqueItemID, int cellBackColor, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// A ref object is marshaled as a VARIANT passed by reference, so the worker receives a
		/// pointer to it and can change the value the caller sees.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetItemAnnotations")]
			internal static extern int TN_SetItemAnnotations(IntPtr ID, int UniqueItemID, ref object variantData, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This returns a DIB handle through an out IntPtr, and method is passed as a raw int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemHDib")]
			internal static extern int TN_GetItemHDib(IntPtr ID, int UniqueItemID, [Out, In] ItemInfo itemInfo, out IntPtr HDib, int method, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This returns an HBITMAP through an out IntPtr. TN_DisposeOfHBitmap below takes such a
		/// handle back along with the worker handle.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemHBitmap")]
			internal static extern int TN_GetItemHBitmap(IntPtr ID, int UniqueItemID, [Out, In] ItemInfo itemInfo, out IntPtr HBitmap, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This hands an HBITMAP back to the worker as a raw IntPtr, with no ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_DisposeOfHBitmap")]
			internal static extern int TN_DisposeOfHBitmap(IntPtr ID, IntPtr HBitmap);
		/// <summary>
		/// The byte array is marked [In] only, so nothing is copied back. length is passed
		/// separately and should not exceed buffer.Length.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetItemLoadFromMemoryBuffer")]
			internal static extern int TN_SetItemLoadFromMemoryBuffer(IntPtr ID, int UniqueItemID, [In] byte[] buffer, int length, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The result is written into itemInfo, whose PageCount is -1 in a newly built ItemInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemPageCount")]
			internal static extern int TN_GetItemPageCount(IntPtr ID, int UniqueItemID, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// Here itemInfo has no [Out, In]. A reference type passed by value defaults to In only, so
		/// changes the worker makes are not copied back.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetItemIndex")]
			internal static extern int TN_GetItemIndex(IntPtr ID, ItemInfo itemInfo, out int Index, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This inserts at Index from itemInfo. bVerify is an int flag, newIndex receives the
		/// position, and buffer with length can carry image bytes, passed in only.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_AddItem")]
			internal static extern int TN_AddItem(IntPtr ID, int Index, [Out, In] ItemInfo itemInfo, int bVerify, out int newIndex, [In] byte[] buffer, int length, [Out, In] ErrorInfo errorInfo); 
		/// <summary>
		/// The file name is a BSTR. ExpandMultiPage is an int flag, and AddCount reports how many
		/// items were added.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_AddFileItems")]
			internal static extern int TN_AddFileItems(IntPtr ID, [MarshalAs(UnmanagedType.BStr )] string Filename, int InsertPosition, int ExpandMultiPage, out int AddCount, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The directory is a BSTR. AddCount reports how many items were added at InsertPosition.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_AddDirectoryItems")]
			internal static extern int TN_AddDirectoryItems(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string Directory, int InsertPosition, out int AddCount, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This removes the item described by itemInfo, and RemovedItemIndex reports where it was.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_RemoveItem")]
			internal static extern int TN_RemoveItem(IntPtr ID, [Out, In] ItemInfo itemInfo, out int RemovedItemIndex, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This removes by position, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_RemoveItemByIndex")]
			internal static extern int TN_RemoveItemByIndex(IntPtr ID, int Index, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This takes only the handle and returns no error details.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_ClearItems")]
			internal static extern int TN_ClearItems(IntPtr ID);
		/// <summary>
		/// DidChange is an int flag and TotalItemCount is the count after the refresh.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_RefreshItems")]
			internal static extern int TN_RefreshItems(IntPtr ID, out int DidChange, out int TotalItemCount, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This matches the shape WorkerCollectionEnumerator.LockList expects: an int result that
		/// the enumerator treats as failure when it is 0.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_EnumeratorLockItemList")]
			internal static extern int TN_EnumeratorLockItemList(IntPtr ID);
		/// <summary>
		/// WorkerCollectionEnumerator.Unlock runs only after its own Lock succeeded, so each
		/// successful lock is matched by one unlock.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_EnumeratorUnlockItemList")]
			internal static extern int TN_EnumeratorUnlockItemList(IntPtr ID);
		/// <summary>
		/// This reads the number of selected items.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetSelectedItemCount")]
			internal static extern int TN_GetSelectedItemCount(IntPtr ID, out int Count);
		/// <summary>
		/// This fills itemInfo for the selected item at Index, copying it back.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetSelectedItem")]
			internal static extern int TN_GetSelectedItem(IntPtr ID, int Index, [Out, In] ItemInfo itemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The mode comes back as an out SelectionMode, marshaled as its underlying integer.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetSelectionMode")]
			internal static extern int TN_GetSelectionMode(IntPtr ID, out SelectionMode selectionMode);
		/// <summary>
		/// The mode goes in as an enum value, with ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetSelectionMode")]
			internal static extern int TN_SetSelectionMode(IntPtr ID, SelectionMode selectionMode, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This adds itemInfo to the selection at addIndex, and newIndex receives where it landed.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_AddSelectedItem")]
			internal static extern int TN_AddSelectedItem(IntPtr ID, int addIndex, [Out, In] ItemInfo itemInfo, out int newIndex, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This removes from the selection by position.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_RemoveSelectedItemByIndex")]
			internal static extern int TN_RemoveSelectedItemByIndex(IntPtr ID, int itemIndex, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This removes from the selection by item ID, and RemovedItemIndex reports the position it
		/// had.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_RemoveSelectedItemByUniqueID")]
			internal static extern int TN_RemoveSelectedItemByUniqueID(IntPtr ID, int uniqueID, out int RemovedItemIndex, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This takes only the handle and returns no error details.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_ClearSelectedItems")]
			internal static extern int TN_ClearSelectedItems(IntPtr ID);
		/// <summary>
		/// This locks the selected list for enumeration, with the same 0-is-failure result as the
		/// item list lock.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_EnumeratorLockSelectedItemList")]
			internal static extern int TN_EnumeratorLockSelectedItemList(IntPtr ID);
		/// <summary>
		/// This unlocks the selected list. It pairs with the lock above.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_EnumeratorUnlockSelectedItemList")]
			internal static extern int TN_EnumeratorUnlockSelectedItemList(IntPtr ID);
		/// <summary>
		/// Here itemInfo is again In only, so the worker's changes to it are not copied back.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetSelectedItemIndex")]
			internal static extern int TN_GetSelectedItemIndex(IntPtr ID, ItemInfo itemInfo, out int Index, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The mode comes back as an out int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetEvalMode")]
			internal static extern int TN_GetEvalMode(IntPtr ID, out int Mode);
		/// <summary>
		/// This sets the mode as an int, without ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetEvalMode")]
			internal static extern int TN_SetEvalMode(IntPtr ID, int Mode);
		/// <summary>
		/// The name goes in as an ANSI string.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetSolutionName")]
			internal static extern int TN_SetSolutionName(IntPtr ID, string solutionName);
		/// <summary>
		/// The key is four uint values passed by value.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetSolutionKey")]
			internal static extern int TN_SetSolutionKey(IntPtr ID, uint pw0, uint pw1, uint pw2, uint pw3);
		/// <summary>
		/// The key goes in as an ANSI string.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetOEMLicenseKey")]
			internal static extern int TN_SetOEMLicenseKey(IntPtr ID, string OEMkey);
		/// <summary>
		/// This has the same shape as the solution name setter above.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetIXSolutionName")]
			internal static extern int TN_SetIXSolutionName(IntPtr ID, string solutionName);
		/// <summary>
		/// This has the same four-uint shape as the key setter above.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetIXSolutionKey")]
			internal static extern int TN_SetIXSolutionKey(IntPtr ID, uint pw0, uint pw1, uint pw2, uint pw3);
		/// <summary>
		/// This takes an ANSI string, like the other key string setters.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetIXOEMLicenseKey")]
			internal static extern int TN_SetIXOEMLicenseKey(IntPtr ID, string OEMkey);
		/// <summary>
		/// This has the same shape as the solution name setter above.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetPDFXSolutionName")]
			internal static extern int TN_SetPDFXSolutionName(IntPtr ID, string solutionName);
		/// <summary>
		/// This is another four-uint key setter.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetPDFXSolutionKey")]
			internal static extern int TN_SetPDFXSolutionKey(IntPtr ID, uint pw0, uint pw1, uint pw2, uint pw3);
		/// <summary>
		/// This takes an ANSI string key.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetPDFXOEMLicenseKey")]
			internal static extern int TN_SetPDFXOEMLicenseKey(IntPtr ID, string OEMkey);
		/// <summary>
		/// This is the only import here whose first argument is an int rather than the IntPtr
		/// handle. The delegate is marshaled to a function pointer, and dwUser has the same IntPtr
		/// type as the callback's pUser.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_DesignRun")]
			internal static extern int TN_DesignRun(int dwID, DesignRunProc pfnDR, IntPtr dwUser);
		/// <summary>
		/// These four values are ints, where the key setters above use uint.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetPDFLicenseCodes")]
			internal static extern int TN_SetPDFLicenseCodes(IntPtr ID, int PW0, int PW1, int PW2, int PW3);
		/// <summary>
		/// Filename, FontFolder and CMapFolder are ANSI strings. pdfxHdll comes last, after
		/// errorInfo, as a raw module handle.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetPDFWorkerDLL")]
			internal static extern int TN_SetPDFWorkerDLL(IntPtr ID, string Filename, string FontFolder, string CMapFolder, int ControlType, int PDFXVersion, [Out, In] ErrorInfo errorInfo, IntPtr pdfxHdll);
		/// <summary>
		/// The limit goes in as an int. A 0 return fills errorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetCacheMemoryLimit")]
			internal static extern int TN_SetCacheMemoryLimit(IntPtr ID, int Limit, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the cache limit into an out int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetCacheMemoryLimit")]
			internal static extern int TN_GetCacheMemoryLimit(IntPtr ID, out int Limit);
		/// <summary>
		/// This takes only the handle.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_CacheClearAll")]
			internal static extern int TN_CacheClearAll(IntPtr ID);
		/// <summary>
		/// This reads how many filters the list holds.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterCount")]
			internal static extern int TN_GetFilterCount(IntPtr ID, out int Count);
		/// <summary>
		/// This reads a filter's name by index. FilterItemInfo.FilterName holds MAX_PATH
		/// characters, so a builder of that capacity fits it.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterName")]
			internal static extern int TN_GetFilterName(IntPtr ID, int FilterItemIndex, StringBuilder FilterName, int FilterNameSize, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// Both names are BSTRs. Since filters are found by name, later calls must use the new name
		/// once this succeeds.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterName")]
			internal static extern int TN_SetFilterName(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string CurrentrFilterName, [MarshalAs(UnmanagedType.BStr)] string NewFilterName, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// Filter getters pass the name as an ANSI string, and setters pass it as a BSTR. Both look
		/// the filter up by that name.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterType")]
			internal static extern int TN_GetFilterType(IntPtr ID, string FilterName, out FilterType Type, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the filter type by name.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterType")]
			internal static extern int TN_SetFilterType(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, FilterType Type, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the comparison as an out enum.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterComparison")]
			internal static extern int TN_GetFilterComparison(IntPtr ID, string FilterName, out FilterComparison Comparison, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the comparison by name.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterComparison")]
			internal static extern int TN_SetFilterComparison(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, FilterComparison Comparison, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The pattern fills a caller-sized buffer, which FilterItemInfo sizes at MAX_PATH.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterFilenamePattern")]
			internal static extern int TN_GetFilterFilenamePattern(IntPtr ID, string FilterName, StringBuilder FilterFilenamePattern, int FilterFilenamePatternSize, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The filter name is a BSTR, but the pattern itself goes in as an ANSI string.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterFilenamePattern")]
			internal static extern int TN_SetFilterFilenamePattern(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, string FilterFilenamePattern, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// SystemTime is marked [Out, In], so the worker's date is copied back into its fields.
		/// ToDateTime then throws if those fields do not form a valid date.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterDate")]
			internal static extern int TN_GetFilterDate(IntPtr ID, string FilterName, [Out, In] SystemTime FilterDate, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// With no [Out, In], this SystemTime goes in only.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterDate")]
			internal static extern int TN_SetFilterDate(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, SystemTime FilterDate, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The size comes back as an out int.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterSize")]
			internal static extern int TN_GetFilterSize(IntPtr ID, string FilterName, out int FilterSize, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the size by name.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterSize")]
			internal static extern int TN_SetFilterSize(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterSize, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// The flag getters and setters below pass Win32 BOOL values as ints.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterCaseSensitive")]
			internal static extern int TN_GetFilterCaseSensitive(IntPtr ID, string FilterName, out int FilterCaseSensitive, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets case sensitivity by name.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterCaseSensitive")]
			internal static extern int TN_SetFilterCaseSensitive(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterCaseSensitive, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the parent-directory flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterIncludeParentDirectory")]
			internal static extern int TN_GetFilterIncludeParentDirectory(IntPtr ID, string FilterName, out int FilterIncludeParentDirectory, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the parent-directory flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterIncludeParentDirectory")]
			internal static extern int TN_SetFilterIncludeParentDirectory(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterIncludeParentDirectory, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the subdirectory flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterIncludeSubDirectory")]
			internal static extern int TN_GetFilterIncludeSubDirectory(IntPtr ID, string FilterName, out int FilterIncludeSubDirectory, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the subdirectory flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterIncludeSubDirectory")]
			internal static extern int TN_SetFilterIncludeSubDirectory(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterIncludeSubDirectory, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads the hidden-files flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterIncludeHidden")]
			internal static extern int TN_GetFilterIncludeHidden(IntPtr ID, string FilterName, out int FilterIncludeHidden, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the hidden-files flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterIncludeHidden")]
			internal static extern int TN_SetFilterIncludeHidden(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterIncludeHidden, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads whether the match applies to directories.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterMatchAppliesToDirectory")]
			internal static extern int TN_GetFilterMatchAppliesToDirectory(IntPtr ID, string FilterName, out int FilterMatchAppliesToDirectory, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets that flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterMatchAppliesToDirectory")]
			internal static extern int TN_SetFilterMatchAppliesToDirectory(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterMatchAppliesToDirectory, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This reads whether the filter is enabled.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterEnabled")]
			internal static extern int TN_GetFilterEnabled(IntPtr ID, string FilterName, out int FilterEnabled, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This sets the enabled flag.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_SetFilterEnabled")]
			internal static extern int TN_SetFilterEnabled(IntPtr ID, [MarshalAs(UnmanagedType.BStr)] string FilterName, int FilterEnabled, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This fills the whole FilterItemInfo by index and copies it back.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_GetFilterItem")]
			internal static extern int TN_GetFilterItem(IntPtr ID, int FilterItemIndex, [Out, In] FilterItemInfo filterItemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This adds the filter described by filterItemInfo at FilterItemIndex, and NewIndex
		/// receives the position.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_AddFilterItem")]
			internal static extern int TN_AddFilterItem(IntPtr ID, int FilterItemIndex, [Out, In] FilterItemInfo filterItemInfo, out int NewIndex, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This finds a filter's index from filterItemInfo. It takes no ErrorInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_FindFilterItemIndex")]
			internal static extern int TN_FindFilterItemIndex(IntPtr ID, [Out, In] FilterItemInfo filterItemInfo, out int FilterItemIndex);
		/// <summary>
		/// This removes the filter described by filterItemInfo.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_RemoveFilterItem")]
			internal static extern int TN_RemoveFilterItem(IntPtr ID, [Out, In] FilterItemInfo filterItemInfo, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This removes a filter by position.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_RemoveFilterItemByIndex")]
			internal static extern int TN_RemoveFilterItemByIndex(IntPtr ID, int FilterItemIndex, [Out, In] ErrorInfo errorInfo);
		/// <summary>
		/// This takes only the handle.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_ClearFilters")]
			internal static extern int TN_ClearFilters(IntPtr ID);
		/// <summary>
		/// This locks the filter list for enumeration, with the same 0-is-failure result as the
		/// other list locks.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_EnumeratorLockFilterList")]
			internal static extern int TN_EnumeratorLockFilterList(IntPtr ID);
		/// <summary>
		/// This unlocks the filter list and pairs with the lock above.
		/// </summary>
		[DllImport(@"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm", EntryPoint="TN_EnumeratorUnlockFilterList")]
			internal static extern int TN_EnumeratorUnlockFilterList(IntPtr ID);
		

		/// <summary>
		/// The private constructor stops anyone from creating an instance, because every member is
		/// static.
		/// </summary>
		private WorkerImports()
		{
		}

        /// <summary>
        /// This returns a constant, so every call gives the same name. LoadWorkerDllFromResource
        /// passes it as the first argument to WorkerLoaderInitialize.
        /// </summary>
        private static string GetWorkerDllName()
        {
            // This name must match the library name in every DllImport above. The runtime resolves
            // those imports by that name, and the loader receives the same name together with the
            // resource name.
            return @"Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm";
        }

        /// <summary>
        /// This is evaluated on each call. Its result goes to WorkerLoaderInitialize as the third
        /// argument, after the identifier.
        /// </summary>
        private static string GetWorkerDllResourceName()
        {
            // IntPtr.Size is 8 only in a 64-bit process. The embedded library must match the
            // bitness of the process, because a 32-bit process cannot load a 64-bit native library
            // and the reverse is also true.
            if (IntPtr.Size == 8)
            {
               // Manifest resource names begin with the project's default namespace. Renaming the
               // namespace or the embedded file changes this string, and the resource lookup then
               // fails.
               return "Drarivan.ThumbnailXpressSdk.Drarivan.ThumbnailXpress6.Common64.6.5.0.10.ssm";
            }
            else
            {
                // The 32-bit resource has the same file name as the import target. Only the 64-bit
                // resource carries the Common64 suffix.
                return "Drarivan.ThumbnailXpressSdk.Drarivan.ThumbnailXpress6.Common.6.5.0.10.ssm";    
            }            
        }

        /// <summary>
        /// Method loads the managed dll and unmanaged dll from the resource
        /// </summary>
        internal static void LoadWorkerDllFromResource()
        {
            // Load and unload share this lock so that two threads never see workerDllLoaded as
            // false together and both initialize, and so that an unload cannot run during a load.
            lock (WorkerImports.thisLock)
            {
                // The try wraps only the loader work. The lock statement releases thisLock whether
                // the body returns or throws.
                try
                {
                    // Initialization runs once per load, so repeated calls return without
                    // extracting or initializing again.
                    if (!workerDllLoaded)
                    {
                        // A new loader is created only for a real load, so the field keeps the
                        // initialized loader, and that is the one UnloadWorkerDll terminates.
                        workerLoader = new Drarivan.Loader.Net.WorkerLoader();
                        // The arguments are the library name, then the identifier, then the
                        // resource name. In a 64-bit process the import name says Common while the
                        // resource name says Common64.
                        workerLoader.WorkerLoaderInitialize(GetWorkerDllName(), strTNailGuid, GetWorkerDllResourceName());
                        // This is set only after WorkerLoaderInitialize returns without throwing.
                        // A failed attempt leaves the flag false, so a later call tries again.
                        workerDllLoaded = true;
                    }
                }
                catch (Drarivan.Loader.Net.WorkerLoaderException e)
                {
                    // If the extracted file is on disk, extraction worked and initialization
                    // failed for another reason, so a ThumbnailXpressException is thrown.
                    // Otherwise the loader's own exception goes on up unchanged.
                    if (System.IO.File.Exists(workerLoader.GetExtractionNameAndPath()))
                        throw new ThumbnailXpressException("Could not initialize ThumbnailXpress, are all of the correct files on this PC?");
                    else
                        throw e;
                }
                catch (Exception e)
                {
                    // Exceptions other than WorkerLoaderException are thrown again unchanged.
                    // workerDllLoaded stays false, so the next call creates a new loader and tries
                    // again.
                    throw e;
                }
            }
        }

        /// <summary>
        /// Method unloads the loaded managed and unmanaged dll
        /// </summary>
        internal static void UnloadWorkerDll()
        {
             // This runs under the same lock as the load, so a terminate cannot interleave with
             // WorkerLoaderInitialize. workerLoader is not cleared here, and a later load replaces
             // it with a new instance.
             lock (WorkerImports.thisLock)
             {
                // The flag guard makes a second unload, or an unload before any load, do nothing.
                if (workerDllLoaded)
                {
                    //If functions fails workerDllLoaded = true
                    workerDllLoaded = !workerLoader.WorkerLoaderTerminate();
                }
             }
        }
	}
}
