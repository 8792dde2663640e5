/*
 * Turns an integer status code from the worker into control flow: zero returns normally, and every
 * other value throws. Each known code selects its own exception type with a fixed message, built
 * from the code and that text. Codes with no case fall to a general PrintProException whose
 * message carries the number, so callers can pass any worker return value straight in without
 * checking it first.
 */
using System;
using System.Globalization;

namespace Drarivan.PrintProSdk
{
	/// <summary>
	/// Summary description for ErrorHandler.
	/// </summary>
	internal class ErrorHandler
	{
		/// <summary>
		/// The constructor is private, so no instance can be made outside the class; the only other
		/// member is static.
		/// </summary>
		private ErrorHandler()
		{
		}

		/// <summary>
		/// Wrap every worker call's return code in this method. PaperBin.Name, for example, passes
		/// the result of PP_BinName through here, so a failed lookup surfaces as an exception
		/// rather than an empty name.
		/// </summary>
		public static void HandleError(IntPtr workerId, Int32 errorNumber)
		{
			// Zero is the success code and the only value that returns normally.
			if (errorNumber == 0)
			{
				return;
			}

			String errorNumberText;
			// The text form of the number is computed before the switch but read only by the
			// default branch.
			errorNumberText = errorNumber.ToString(new CultureInfo(""));
			// The cases are sparse: 5000 through 5045 run without gaps, and then come 5333, 5400,
			// 5500, 5900, 5995, 5996, 5999 and 65502. Any value between them, such as 5046 or
			// 5100, matches no case and reaches the default branch.
			switch (errorNumber)
			{
				case 5000:
					throw new NoPrinterDCException(errorNumber, "No printer DC.");
				case 5001:
					throw new DocumentAlreadyStartedException(errorNumber, "The requested operation cannot be performed once a print job has been started.");
				case 5002:
					throw new DocumentNotStartedException(errorNumber, "Document not started.");
				case 5003:
					throw new StartDocumentFailedException(errorNumber, "Error starting document.");
				case 5004:
					throw new StartPageFailedException(errorNumber, "Error starting page.");
				case 5005:
					throw new PrintDialogFailedException(errorNumber, "Error printing dialog.");
				case 5006:
					throw new EndPageFailedException(errorNumber, "Error ending page.");
				case 5007:
					throw new InvalidRadiusException(errorNumber, "An invalid radius was specified.");
				case 5008:
					throw new InvalidAngleException(errorNumber, "An invalid angle was specified.");
				case 5009:
					throw new StretchBltFailedException(errorNumber, "The Windows StretchBlt function failed when printing a bitmap.");
				case 5010:
					throw new OutOfMemoryException(errorNumber, "Out of memory.");
				case 5011:
					throw new InvalidPrinterNumberException(errorNumber, "Invalid printer number.");
				case 5012:
					throw new InvalidParameterException(errorNumber, "An invalid parameter was specified for the desired action.");
				case 5013:
					throw new NoPrinterSelectedException(errorNumber, "No printer selected for operation.");
				case 5014:
					throw new CannotOpenPrinterException(errorNumber, "Cannot open printer.");
				case 5015:
					throw new CannotGetPrinterPropertyException(errorNumber, "The selected printer does not support getting values for this property.");
				case 5016:
					throw new CannotSetPrinterPropertyException(errorNumber, "The selected printer does not support setting values for this property.");
				case 5017:
					throw new InvalidDibHandleException(errorNumber, "Invalid DIB handle.");
				case 5018:
					throw new SetupDialogFailedException(errorNumber, "Error setting up dialog.");
				case 5019:
					throw new NoDibException(errorNumber, "The DIB has not been set.");
				case 5020:
					throw new CannotGetDefaultPrinterException(errorNumber, "Cannot get the default printer.");
				case 5021:
					throw new CannotWriteToPrinterException(errorNumber, "Cannot write to the printer.");
				case 5022:
					throw new EndDocumentFailedException(errorNumber, "Error ending document.");
				case 5023:
					throw new InvalidPageNumberException(errorNumber, "The specified page does not exist.");
				case 5024:
					throw new NoPrintPreviewException(errorNumber, "No print preview.");
				case 5025:
					throw new CannotGetMetafileDCException(errorNumber, "Cannot get metafile DC.");
				case 5026:
					throw new CannotCreateOverlayException(errorNumber, "Cannot create overlay.");
				case 5027:
					throw new OpenFileException(errorNumber, "Cannot open file.");
				case 5028:
					throw new InvalidDib(errorNumber, "The DIB is invalid.");
				case 5029:
					throw new FileReadException(errorNumber, "Error reading file.");
				case 5030:
					throw new InvalidTiffSizeException(errorNumber, "Invalid TIFF size.");
				case 5031:
					throw new FileWriteException(errorNumber, "Error writing file.");
				case 5032:
					throw new TiffTagNotFoundException(errorNumber, "TIFF tag not found.");
				case 5033:
					throw new TiffTagItemNotFoundException(errorNumber, "TIFF tag item not found.");
				case 5034:
					throw new InvalidProfileException(errorNumber, "A color profile associated with the ICM object is invalid.");
				case 5035:
					throw new GenericGdiException(errorNumber, "Generic GDI error.");
				case 5036:
					throw new InvalidTemplateException(errorNumber, "Invalid template.");
				case 5037:
					throw new InvalidPrintPreviewException(errorNumber, "Invalid print preview.");
				case 5038:
					throw new InvalidHandleException(errorNumber, "Invalid handle.");
				case 5039:
					throw new CannotGetErrorMessageException(errorNumber, "Cannot get error message.");
				case 5040:
					throw new GenericWin32Exception(errorNumber, "Generic Win32 error.");
				case 5041:
					throw new PrintingDisabledException(errorNumber, "Printing disabled.");
				case 5042:
					throw new InvalidPointerException(errorNumber, "Invalid pointer.");
				case 5043:
					throw new InvalidBinIDException(errorNumber, "Invalid bin ID.");
				case 5044:
					throw new InvalidPaperIDException(errorNumber, "Invalid paper ID.");
				case 5045:
					throw new CannotCreateCompatibleDeviceException(errorNumber, "Cannot create compatible device.");
				case 5333:
					throw new InvalidLicenseEditionException(errorNumber, "Invalid license edition.");
				case 5400:
					throw new InvalidWorkerObjectIDException(errorNumber, "Unable to perform desired action due to an invalid worker object being used.");
				case 5500:
					throw new WorkerInitializationException(errorNumber, "Error initializing worker.");
				case 5900:
					throw new InternalErrorException(errorNumber, "Internal error.");
				case 5995:
					throw new InvalidLicenseException(errorNumber, "Invalid license.");
				case 5996:
					throw new InvalidWebCode(errorNumber, "Invalid web code.");
				case 5999:
					throw new NotLicensedException(errorNumber, "Not licensed.");
				// 65502 stands well outside the 5000s block, so it must match exactly; a nearby
				// value like 65501 still gets the general exception.
				case 65502:
					throw new InvalidValueException(errorNumber, "The value provided for the printer property is invalid.");
				default:
					// Trace: errorNumber 4242 matches no case, so this throws PrintProException
					// with code 4242 and the message "General error  --> 4242", using the text
					// prepared before the switch.
					throw new PrintProException(errorNumber, "General error  --> " + errorNumberText);
			}
		}

	}
}
