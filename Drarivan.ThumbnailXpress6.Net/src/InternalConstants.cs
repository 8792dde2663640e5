namespace Drarivan.ThumbnailXpressSdk {
	/// <summary>
	/// These codes are shared with the native workers. Their values must stay in step with the
	/// worker enums and with ErrorInfo.ErrorCode.
	/// </summary>
	internal class InternalConstants {
		private InternalConstants() { }

		//NOTE: If any entries in this ErrorCode enum changes then the following changes must be made.
		// 1)  Change needs to be done on the other ErrorCode enums that are maintained for the 
		//     controls in the workers (SelectTree, Thumbnail, FileList).
		// 2)  Ths ErrorInfo.ErrorCode ENUM must also be kept the same as the ErrorCode enums (even though the names are different)
		internal const int TN_ERROR_UNKNOWN				= 16001;
		internal const int TN_ERROR_INVALID_PARAMETER	= 16002;
		internal const int TN_ERROR_ITEM_OUT_OF_RANGE	= 16003;
		internal const int TN_ERROR_SYSTEM				= 16004;
		internal const int TN_ERROR_FILE				= 16005;
		internal const int TN_ERROR_INTERNAL			= 16006;
		internal const int TN_ERROR_UNSUPPORTED			= 16007;
		internal const int TN_ERROR_IMAGEXPRESS			= 16008;
		internal const int TN_ERROR_PDFXPRESS			= 16009;
		internal const int TN_ERROR_ILLEGAL_OPERATION	= 16010;
		internal const int TN_ERROR_LICENSE_NOT_SET		= 16011;
	}
}
