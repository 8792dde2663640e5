using System;
using System.Runtime.Serialization;

namespace Drarivan.PrintProSdk {
	/// <summary>
	/// The exception that is thrown when a PrintPro errors
	/// </summary>
	[Serializable]
	public class PrintProException : ApplicationException {
		/// <summary>
		/// This stays 0 for the constructors that take no number, and it is not written into
		/// serialized data, so it reads as 0 after deserializing.
		/// </summary>
		private int errorNumber;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PrintProException"/>.
		/// </summary>
		public PrintProException() {}
		
		/// <summary>
        /// Initializes a new instance of the <see cref="PrintProException"/>.
		/// </summary>
		/// <param name="number">The PrintPro error number.</param>
        /// <param name="message">The PrintPro error message.</param>
		public PrintProException(int number, string message) : base(message) {
			// The message goes to the base exception, and the number is kept only in this field.
			errorNumber = number;
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="PrintProException"/>.
		/// </summary>
        /// <param name="number">The PrintPro error number.</param>
		public PrintProException(int number) {
			// Without a message, the base exception supplies its default text.
			errorNumber = number;
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="PrintProException"/>.
		/// </summary>
        /// <param name="message">The PrintPro error message.</param>
		public PrintProException(string message) : base(message) {
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="PrintProException"/>.
		/// </summary>
        /// <param name="message">The PrintPro error message.</param>
        /// <param name="inner">The inner exception</param>
		public PrintProException(string message, Exception inner) : base(message, inner) {
		}

		/// <summary>
		/// Gets the PrintPro error number.
		/// </summary>
		/// <value>The PrintPro error number.</value>
		public int ErrorNumber {
			// Returns 0 when the exception was built without an error number.
			get { return errorNumber; }
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PrintProException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		/// <exception cref="ArgumentNullException">The info parameter is null.</exception>
		/// <exception cref="SerializationException">The class name is null or HResult is zero (0).</exception>
		protected PrintProException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}

	/// <summary>
	/// Unable to obtain PrintPro print destination display context
	/// </summary>
	[Serializable]
	public sealed class NoPrinterDCException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="NoPrinterDCException"/>.
		/// </summary>
		public NoPrinterDCException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="NoPrinterDCException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		public NoPrinterDCException(int errorNumber) : base(errorNumber) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="NoPrinterDCException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		public NoPrinterDCException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="NoPrinterDCException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public NoPrinterDCException(int errorNumber, string message) : base(errorNumber, message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="NoPrinterDCException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		/// <param name="innerException">The inner exception</param>
		public NoPrinterDCException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// This private serialization constructor is the one the runtime calls to deserialize this
		/// sealed type; removing it makes deserializing fail.
		/// </summary>
		NoPrinterDCException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// The document has already been started
	/// </summary>
	[Serializable]
	public sealed class DocumentAlreadyStartedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentAlreadyStartedException"/>.
		/// </summary>
		public DocumentAlreadyStartedException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentAlreadyStartedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		public DocumentAlreadyStartedException(int errorNumber) : base(errorNumber) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentAlreadyStartedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		public DocumentAlreadyStartedException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentAlreadyStartedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public DocumentAlreadyStartedException(int errorNumber, string message) : base(errorNumber, message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentAlreadyStartedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		/// <param name="innerException">The inner exception</param>
		public DocumentAlreadyStartedException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// This is needed for deserialization in the same way as in NoPrinterDCException.
		/// </summary>
		DocumentAlreadyStartedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Attempt to send something to the printer before starting document
	/// </summary>
	[Serializable]
	public sealed class DocumentNotStartedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentNotStartedException"/>.
		/// </summary>
		public DocumentNotStartedException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentNotStartedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		public DocumentNotStartedException(int errorNumber) : base(errorNumber) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentNotStartedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		public DocumentNotStartedException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentNotStartedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public DocumentNotStartedException(int errorNumber, string message) : base(errorNumber, message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentNotStartedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		/// <param name="innerException">The inner exception</param>
		public DocumentNotStartedException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// This is needed for deserialization in the same way as in NoPrinterDCException.
		/// </summary>
		DocumentNotStartedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Unable to start the document
	/// </summary>
	[Serializable]
	public sealed class StartDocumentFailedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="StartDocumentFailedException"/>.
		/// </summary>
		public StartDocumentFailedException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StartDocumentFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		public StartDocumentFailedException(int errorNumber) : base(errorNumber) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StartDocumentFailedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		public StartDocumentFailedException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StartDocumentFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public StartDocumentFailedException(int errorNumber, string message) : base(errorNumber, message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StartDocumentFailedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		/// <param name="innerException">The inner exception</param>
		public StartDocumentFailedException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// This is needed for deserialization in the same way as in NoPrinterDCException.
		/// </summary>
		StartDocumentFailedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Unable to start a new page
	/// </summary>
	[Serializable]
	public sealed class StartPageFailedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="StartPageFailedException"/>.
		/// </summary>
		public StartPageFailedException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StartPageFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		public StartPageFailedException(int errorNumber) : base(errorNumber) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StartPageFailedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		public StartPageFailedException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StartPageFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public StartPageFailedException(int errorNumber, string message) : base(errorNumber, message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StartPageFailedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		/// <param name="innerException">The inner exception</param>
		public StartPageFailedException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// This is needed for deserialization in the same way as in NoPrinterDCException.
		/// </summary>
		StartPageFailedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}


	/// <summary>
	/// The print dialog failed
	/// </summary>
	[Serializable]
	public sealed class PrintDialogFailedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="PrintDialogFailedException"/>.
		/// </summary>
		public PrintDialogFailedException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintDialogFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		public PrintDialogFailedException(int errorNumber) : base(errorNumber) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintDialogFailedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		public PrintDialogFailedException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintDialogFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public PrintDialogFailedException(int errorNumber, string message) : base(errorNumber, message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintDialogFailedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		/// <param name="innerException">The inner exception</param>
		public PrintDialogFailedException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// This is needed for deserialization in the same way as in NoPrinterDCException.
		/// </summary>
		PrintDialogFailedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Exception was occurred while trying to close the page/job
	/// </summary>
	[Serializable]
	public sealed class EndPageFailedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="EndPageFailedException"/>.
		/// </summary>
		public EndPageFailedException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="EndPageFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		public EndPageFailedException(int errorNumber) : base(errorNumber) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="EndPageFailedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		public EndPageFailedException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="EndPageFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public EndPageFailedException(int errorNumber, string message) : base(errorNumber, message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="EndPageFailedException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		/// <param name="innerException">The inner exception</param>
		public EndPageFailedException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// This is needed for deserialization in the same way as in NoPrinterDCException.
		/// </summary>
		EndPageFailedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}


	/// <summary>
	/// The specified radius is invalid.
	/// </summary>
	[Serializable]
	public sealed class InvalidRadiusException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidRadiusException"/>.
		/// </summary>
		public InvalidRadiusException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidRadiusException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		public InvalidRadiusException(int errorNumber) : base(errorNumber) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidRadiusException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidRadiusException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidRadiusException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidRadiusException(int errorNumber, string message) : base(errorNumber, message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidRadiusException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		/// <param name="innerException">The inner exception</param>
		public InvalidRadiusException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// This is needed for deserialization in the same way as in NoPrinterDCException.
		/// </summary>
		InvalidRadiusException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// The specified angle is invalid.
	/// </summary>
	[Serializable]
	public sealed class InvalidAngleException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidAngleException"/>.
		/// </summary>
		public InvalidAngleException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidAngleException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		public InvalidAngleException(int errorNumber) : base(errorNumber) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidAngleException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidAngleException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidAngleException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidAngleException(int errorNumber, string message) : base(errorNumber, message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidAngleException"/>.
		/// </summary>
		/// <param name="message">The PrintPro error message.</param>
		/// <param name="innerException">The inner exception</param>
		public InvalidAngleException(string message, Exception innerException) : base(message, innerException) {}

		/// <summary>
		/// This is needed for deserialization in the same way as in NoPrinterDCException.
		/// </summary>
		InvalidAngleException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// The Windows StretchBlt function failed when printing a bitmap (error 5009)
	/// </summary>
	[Serializable]
	public sealed class StretchBltFailedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="StretchBltFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public StretchBltFailedException(int errorNumber, string message) : base(errorNumber, message) {}

		StretchBltFailedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Out of memory (error 5010)
	/// </summary>
	[Serializable]
	public sealed class OutOfMemoryException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="OutOfMemoryException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public OutOfMemoryException(int errorNumber, string message) : base(errorNumber, message) {}

		OutOfMemoryException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid printer number (error 5011)
	/// </summary>
	[Serializable]
	public sealed class InvalidPrinterNumberException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidPrinterNumberException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidPrinterNumberException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidPrinterNumberException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// An invalid parameter was specified for the desired action (error 5012)
	/// </summary>
	[Serializable]
	public sealed class InvalidParameterException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidParameterException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidParameterException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidParameterException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// No printer selected for operation (error 5013)
	/// </summary>
	[Serializable]
	public sealed class NoPrinterSelectedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="NoPrinterSelectedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public NoPrinterSelectedException(int errorNumber, string message) : base(errorNumber, message) {}

		NoPrinterSelectedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Cannot open printer (error 5014)
	/// </summary>
	[Serializable]
	public sealed class CannotOpenPrinterException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotOpenPrinterException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public CannotOpenPrinterException(int errorNumber, string message) : base(errorNumber, message) {}

		CannotOpenPrinterException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// The selected printer does not support getting values for this property (error 5015)
	/// </summary>
	[Serializable]
	public sealed class CannotGetPrinterPropertyException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotGetPrinterPropertyException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public CannotGetPrinterPropertyException(int errorNumber, string message) : base(errorNumber, message) {}

		CannotGetPrinterPropertyException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// The selected printer does not support setting values for this property (error 5016)
	/// </summary>
	[Serializable]
	public sealed class CannotSetPrinterPropertyException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotSetPrinterPropertyException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public CannotSetPrinterPropertyException(int errorNumber, string message) : base(errorNumber, message) {}

		CannotSetPrinterPropertyException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid DIB handle (error 5017)
	/// </summary>
	[Serializable]
	public sealed class InvalidDibHandleException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidDibHandleException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidDibHandleException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidDibHandleException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Error setting up dialog (error 5018)
	/// </summary>
	[Serializable]
	public sealed class SetupDialogFailedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="SetupDialogFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public SetupDialogFailedException(int errorNumber, string message) : base(errorNumber, message) {}

		SetupDialogFailedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// The DIB has not been set (error 5019)
	/// </summary>
	[Serializable]
	public sealed class NoDibException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="NoDibException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public NoDibException(int errorNumber, string message) : base(errorNumber, message) {}

		NoDibException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Cannot get the default printer (error 5020)
	/// </summary>
	[Serializable]
	public sealed class CannotGetDefaultPrinterException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotGetDefaultPrinterException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public CannotGetDefaultPrinterException(int errorNumber, string message) : base(errorNumber, message) {}

		CannotGetDefaultPrinterException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Cannot write to the printer (error 5021)
	/// </summary>
	[Serializable]
	public sealed class CannotWriteToPrinterException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotWriteToPrinterException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public CannotWriteToPrinterException(int errorNumber, string message) : base(errorNumber, message) {}

		CannotWriteToPrinterException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Error ending document (error 5022)
	/// </summary>
	[Serializable]
	public sealed class EndDocumentFailedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="EndDocumentFailedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public EndDocumentFailedException(int errorNumber, string message) : base(errorNumber, message) {}

		EndDocumentFailedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// The specified page does not exist (error 5023)
	/// </summary>
	[Serializable]
	public sealed class InvalidPageNumberException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidPageNumberException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidPageNumberException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidPageNumberException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// No print preview (error 5024)
	/// </summary>
	[Serializable]
	public sealed class NoPrintPreviewException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="NoPrintPreviewException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public NoPrintPreviewException(int errorNumber, string message) : base(errorNumber, message) {}

		NoPrintPreviewException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Cannot get metafile DC (error 5025)
	/// </summary>
	[Serializable]
	public sealed class CannotGetMetafileDCException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotGetMetafileDCException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public CannotGetMetafileDCException(int errorNumber, string message) : base(errorNumber, message) {}

		CannotGetMetafileDCException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Cannot create overlay (error 5026)
	/// </summary>
	[Serializable]
	public sealed class CannotCreateOverlayException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotCreateOverlayException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public CannotCreateOverlayException(int errorNumber, string message) : base(errorNumber, message) {}

		CannotCreateOverlayException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Cannot open file (error 5027)
	/// </summary>
	[Serializable]
	public sealed class OpenFileException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="OpenFileException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public OpenFileException(int errorNumber, string message) : base(errorNumber, message) {}

		OpenFileException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// The DIB is invalid (error 5028)
	/// </summary>
	[Serializable]
	public sealed class InvalidDib : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidDib"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidDib(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidDib(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Error reading file (error 5029)
	/// </summary>
	[Serializable]
	public sealed class FileReadException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="FileReadException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public FileReadException(int errorNumber, string message) : base(errorNumber, message) {}

		FileReadException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid TIFF size (error 5030)
	/// </summary>
	[Serializable]
	public sealed class InvalidTiffSizeException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidTiffSizeException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidTiffSizeException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidTiffSizeException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Error writing file (error 5031)
	/// </summary>
	[Serializable]
	public sealed class FileWriteException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="FileWriteException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public FileWriteException(int errorNumber, string message) : base(errorNumber, message) {}

		FileWriteException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// TIFF tag not found (error 5032)
	/// </summary>
	[Serializable]
	public sealed class TiffTagNotFoundException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="TiffTagNotFoundException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public TiffTagNotFoundException(int errorNumber, string message) : base(errorNumber, message) {}

		TiffTagNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// TIFF tag item not found (error 5033)
	/// </summary>
	[Serializable]
	public sealed class TiffTagItemNotFoundException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="TiffTagItemNotFoundException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public TiffTagItemNotFoundException(int errorNumber, string message) : base(errorNumber, message) {}

		TiffTagItemNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// A color profile associated with the ICM object is invalid (error 5034)
	/// </summary>
	[Serializable]
	public sealed class InvalidProfileException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidProfileException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidProfileException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidProfileException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Generic GDI error (error 5035)
	/// </summary>
	[Serializable]
	public sealed class GenericGdiException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="GenericGdiException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public GenericGdiException(int errorNumber, string message) : base(errorNumber, message) {}

		GenericGdiException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid template (error 5036)
	/// </summary>
	[Serializable]
	public sealed class InvalidTemplateException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidTemplateException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidTemplateException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidTemplateException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid print preview (error 5037)
	/// </summary>
	[Serializable]
	public sealed class InvalidPrintPreviewException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidPrintPreviewException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidPrintPreviewException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidPrintPreviewException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid handle (error 5038)
	/// </summary>
	[Serializable]
	public sealed class InvalidHandleException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidHandleException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidHandleException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidHandleException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Cannot get error message (error 5039)
	/// </summary>
	[Serializable]
	public sealed class CannotGetErrorMessageException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotGetErrorMessageException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public CannotGetErrorMessageException(int errorNumber, string message) : base(errorNumber, message) {}

		CannotGetErrorMessageException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Generic Win32 error (error 5040)
	/// </summary>
	[Serializable]
	public sealed class GenericWin32Exception : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="GenericWin32Exception"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public GenericWin32Exception(int errorNumber, string message) : base(errorNumber, message) {}

		GenericWin32Exception(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Printing disabled (error 5041)
	/// </summary>
	[Serializable]
	public sealed class PrintingDisabledException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="PrintingDisabledException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public PrintingDisabledException(int errorNumber, string message) : base(errorNumber, message) {}

		PrintingDisabledException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid pointer (error 5042)
	/// </summary>
	[Serializable]
	public sealed class InvalidPointerException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidPointerException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidPointerException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidPointerException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid bin ID (error 5043)
	/// </summary>
	[Serializable]
	public sealed class InvalidBinIDException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidBinIDException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidBinIDException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidBinIDException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid paper ID (error 5044)
	/// </summary>
	[Serializable]
	public sealed class InvalidPaperIDException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidPaperIDException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidPaperIDException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidPaperIDException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Cannot create compatible device (error 5045)
	/// </summary>
	[Serializable]
	public sealed class CannotCreateCompatibleDeviceException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotCreateCompatibleDeviceException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public CannotCreateCompatibleDeviceException(int errorNumber, string message) : base(errorNumber, message) {}

		CannotCreateCompatibleDeviceException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid license edition (error 5333)
	/// </summary>
	[Serializable]
	public sealed class InvalidLicenseEditionException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidLicenseEditionException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidLicenseEditionException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidLicenseEditionException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Unable to perform desired action due to an invalid worker object being used (error 5400)
	/// </summary>
	[Serializable]
	public sealed class InvalidWorkerObjectIDException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidWorkerObjectIDException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidWorkerObjectIDException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidWorkerObjectIDException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Error initializing worker (error 5500)
	/// </summary>
	[Serializable]
	public sealed class WorkerInitializationException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkerInitializationException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public WorkerInitializationException(int errorNumber, string message) : base(errorNumber, message) {}

		WorkerInitializationException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Internal error (error 5900)
	/// </summary>
	[Serializable]
	public sealed class InternalErrorException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InternalErrorException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InternalErrorException(int errorNumber, string message) : base(errorNumber, message) {}

		InternalErrorException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid license (error 5995)
	/// </summary>
	[Serializable]
	public sealed class InvalidLicenseException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidLicenseException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidLicenseException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidLicenseException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Invalid web code (error 5996)
	/// </summary>
	[Serializable]
	public sealed class InvalidWebCode : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidWebCode"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidWebCode(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidWebCode(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// Not licensed (error 5999)
	/// </summary>
	[Serializable]
	public sealed class NotLicensedException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="NotLicensedException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public NotLicensedException(int errorNumber, string message) : base(errorNumber, message) {}

		NotLicensedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>
	/// The value provided for the printer property is invalid (error 65502)
	/// </summary>
	[Serializable]
	public sealed class InvalidValueException : PrintProException {
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidValueException"/>.
		/// </summary>
		/// <param name="errorNumber">The PrintPro error number.</param>
		/// <param name="message">The PrintPro error message.</param>
		public InvalidValueException(int errorNumber, string message) : base(errorNumber, message) {}

		InvalidValueException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
