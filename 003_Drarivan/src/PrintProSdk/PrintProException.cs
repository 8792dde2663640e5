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
}
