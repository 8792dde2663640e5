using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace Drarivan.PrintProSdk
{
	/// <summary>
	/// Represents the printer object.
	/// </summary>
	public class Printer : IDisposable
	{
		private const int PrintProInPrintJobError = 5001;
		private const int PrintDlgCancelledError = 5005;
		private const int PrintProUnsupportedError = 5016;
		private const int SetupDlgCancelledError = 5018;
		private const int PrintProPaperUnsupportedError = 5044;
		/// <summary>
		/// PP_PaperNum returns this code when the paper code is user-defined; the Paper getter then
		/// builds a UserPaper instead of reporting an error.
		/// </summary>
		private const int PrintProPaperUserDefinedFoundMessage = 5044;
		private const int PrintProInvalidValueError = 65502;

		/// <summary>
		/// Each Printer owns a separate PrintPro and worker, so settings made on one Printer do not
		/// reach the workspace or any other Printer. Values chosen in a dialog or read at
		/// construction must be copied explicitly. _ownPrintPro decides whether Dispose releases
		/// this PrintPro.
		/// </summary>
		internal PrintPro _printPro = null;
		internal bool _ownPrintPro;
		/// <summary>
		/// Stays -1 until a constructor reads or receives the printer number.
		/// </summary>
		private int _number = -1;
		private PrintingUnit _printUnit = PrintingUnit.Twip;
		private bool _disposed = false;
		private bool _filePrinter = false;
		/// <summary>
		/// Set from outside through SetInPrintJob. While it is true, the setters that check it
		/// report PrintProInPrintJobError through ErrorHandler.
		/// </summary>
		private bool _inPrintJob = false;
		private string _saveFileName = "";
		private SaveFileType _saveFileType;

		#region INTERNAL METHODS
		/// <summary>
		/// Called around a print job so that setters can refuse changes while the job runs.
		/// </summary>
		internal void SetInPrintJob(bool newValue)
		{
			_inPrintJob = newValue;
		}

		/// <summary>
		/// Converts a twips value from the SDK to the current PrintUnits by multiplying or dividing
		/// by a fixed factor per unit.
		/// </summary>
		internal float FromTwipsX(float inputMeasurement)
		{
			float theMeasurement;
			switch (_printUnit)
			{
				case PrintingUnit.Twip:
					theMeasurement = inputMeasurement;
					break;
				case PrintingUnit.Point:
					// 20 twips per point, so 1440 twips gives 72 points.
					theMeasurement = inputMeasurement * 0.05F;
					break;
				case PrintingUnit.Pixel:
					// 15 twips per pixel, so 1440 twips gives 96 pixels.
					theMeasurement = inputMeasurement * 0.06666667F;
					break;
				case PrintingUnit.Character:
					theMeasurement = inputMeasurement * 0.0083333335F;
					break;
				case PrintingUnit.Inch:
					theMeasurement = inputMeasurement / 1440;
					break;
				case PrintingUnit.Millimeter:
					// About 56.69 twips per millimetre, so 1440 twips gives about 25.4
					// millimetres.
					theMeasurement = inputMeasurement * 0.017638888F;
					break;
				case PrintingUnit.Centimeter:
					// 1440 twips gives about 2.54 centimetres.
					theMeasurement = inputMeasurement * 0.0017638889F;
					break;
				case PrintingUnit.HundredthsOfAnInch:
					theMeasurement = inputMeasurement / 14.4F;
					break;
				case PrintingUnit.ThreeHundredthsOfAnInch:
					theMeasurement = inputMeasurement / 4.8F;
					break;
				case PrintingUnit.ThousandthsOfAnInch:
					theMeasurement = inputMeasurement * 0.694444F;
					break;
				case PrintingUnit.TenthsOfAMillimeter:
					// 1440 twips gives about 254 tenths of a millimetre.
					theMeasurement = inputMeasurement * 0.17638889F;
					break;
				case PrintingUnit.HundredthsOfAMillimeter:
					theMeasurement = inputMeasurement * 1.763889F;
					break;
				default:
					// An unlisted unit yields 0 rather than an exception.
					theMeasurement = 0.0F;
					break;
			}
			return theMeasurement;
		}

		internal float FromTwipsY(float inputMeasurement)
		{
			float theMeasurement;
			switch (_printUnit)
			{
				case PrintingUnit.Twip:
					theMeasurement = inputMeasurement;
					break;
				case PrintingUnit.Point:
					theMeasurement = inputMeasurement * 0.05F;
					break;
				case PrintingUnit.Pixel:
					theMeasurement = inputMeasurement * 0.06666667F;
					break;
				case PrintingUnit.Character:
					theMeasurement = inputMeasurement * 0.0041666667F;
					break;
				case PrintingUnit.Inch:
					theMeasurement = inputMeasurement / 1440;
					break;
				case PrintingUnit.Millimeter:
					theMeasurement = inputMeasurement * 0.017638888F;
					break;
				case PrintingUnit.Centimeter:
					theMeasurement = inputMeasurement * 0.0017638889F;
					break;
				case PrintingUnit.HundredthsOfAnInch:
					theMeasurement = inputMeasurement / 14.4F;
					break;
				case PrintingUnit.ThreeHundredthsOfAnInch:
					theMeasurement = inputMeasurement / 4.8F;
					break;
				case PrintingUnit.ThousandthsOfAnInch:
					theMeasurement = inputMeasurement * 0.694444F;
					break;
				case PrintingUnit.TenthsOfAMillimeter:
					theMeasurement = inputMeasurement * 0.17638889F;
					break;
				case PrintingUnit.HundredthsOfAMillimeter:
					theMeasurement = inputMeasurement * 1.763889F;
					break;
				default:
					theMeasurement = 0;
					break;
			}
			return theMeasurement;
		}

		internal float ToTwipsX(float inputMeasurement)
		{
			return ToTwipsX(this._printUnit, inputMeasurement);
		}
		/// <summary>
		/// The static form converts from any unit without a Printer instance. Each case uses the
		/// inverse of the matching FromTwipsX factor, so the two round-trip within float precision.
		/// </summary>
		internal static float ToTwipsX(PrintingUnit inputUnit, float inputMeasurement)
		{
			float theMeasurement;
			switch (inputUnit)
			{
				case PrintingUnit.Twip:
					theMeasurement = inputMeasurement;
					break;
				case PrintingUnit.Point:
					// 72 points gives 1440 twips.
					theMeasurement = inputMeasurement / 0.05F;
					break;
				case PrintingUnit.Pixel:
					theMeasurement = inputMeasurement / 0.06666667F;
					break;
				case PrintingUnit.Character:
					theMeasurement = inputMeasurement / 0.0083333335F;
					break;
				case PrintingUnit.Inch:
					theMeasurement = inputMeasurement * 1440;
					break;
				case PrintingUnit.Millimeter:
					// 25.4 millimetres gives about 1440 twips.
					theMeasurement = inputMeasurement / 0.017638888F;
					break;
				case PrintingUnit.Centimeter:
					theMeasurement = inputMeasurement / 0.0017638889F;
					break;
				case PrintingUnit.HundredthsOfAnInch:
					theMeasurement = inputMeasurement * 14.4F;
					break;
				case PrintingUnit.ThreeHundredthsOfAnInch:
					theMeasurement = inputMeasurement * 4.8F;
					break;
				case PrintingUnit.ThousandthsOfAnInch:
					theMeasurement = inputMeasurement / 0.694444F;
					break;
				case PrintingUnit.TenthsOfAMillimeter:
					theMeasurement = inputMeasurement / 0.17638889F;
					break;
				case PrintingUnit.HundredthsOfAMillimeter:
					theMeasurement = inputMeasurement / 1.763889F;
					break;
				default:
					// An unlisted unit yields 0 rather than an exception.
					theMeasurement = 0.0F;
					break;
			}

			return theMeasurement;
		}

		internal float ToTwipsY(float inputMeasurement)
		{
			return ToTwipsY(this._printUnit, inputMeasurement);
		}

		/// <summary>
		/// The static form converts from any unit without a Printer instance, using the inverse of
		/// the matching FromTwipsY factor.
		/// </summary>
		internal static float ToTwipsY(PrintingUnit inputUnit, float inputMeasurement)
		{
			float theMeasurement;
			switch (inputUnit)
			{
				case PrintingUnit.Twip:
					theMeasurement = inputMeasurement;
					break;
				case PrintingUnit.Point:
					theMeasurement = inputMeasurement / 0.05F;
					break;
				case PrintingUnit.Pixel:
					theMeasurement = inputMeasurement / 0.06666667F;
					break;
				case PrintingUnit.Character:
					theMeasurement = inputMeasurement / 0.0041666667F;
					break;
				case PrintingUnit.Inch:
					theMeasurement = inputMeasurement * 1440;
					break;
				case PrintingUnit.Millimeter:
					theMeasurement = inputMeasurement / 0.017638888F;
					break;
				case PrintingUnit.Centimeter:
					theMeasurement = inputMeasurement / 0.0017638889F;
					break;
				case PrintingUnit.HundredthsOfAnInch:
					theMeasurement = inputMeasurement * 14.4F;
					break;
				case PrintingUnit.ThreeHundredthsOfAnInch:
					theMeasurement = inputMeasurement * 4.8F;
					break;
				case PrintingUnit.ThousandthsOfAnInch:
					theMeasurement = inputMeasurement / 0.694444F;
					break;
				case PrintingUnit.TenthsOfAMillimeter:
					theMeasurement = inputMeasurement / 0.17638889F;
					break;
				case PrintingUnit.HundredthsOfAMillimeter:
					theMeasurement = inputMeasurement / 1.763889F;
					break;
				default:
					theMeasurement = 0.0F;
					break;
			}

			return theMeasurement;
		}
		#endregion

		#region CONSTRUCTORS
		/// <summary>
		/// File-printer constructor. The printer number comes from the workspace worker (workerId),
		/// while the selection and print-to-file settings go to this object's own new worker. The
		/// file name and format are also kept in fields for FileName and SaveFileType.
		/// </summary>
		internal Printer(IntPtr workerId, string saveFileName, SaveFileType saveFileType, uint code1, uint code2, uint code3, uint code4, string solutionName, string oemLicenseKey, string debugLogFile, DebugErrorLevel debugErrorLevel, bool debug, EvaluationMode evaluationMode)
		{
			this._filePrinter = true;
			this._saveFileName = saveFileName;
			this._saveFileType = saveFileType;
			int number = -1;
			// The workspace's currently selected printer becomes this printer's number.
			ErrorHandler.HandleError(workerId, WorkerImports.PP_GetPrinterNum(workerId, out number));
			this._number = number;

			// Since this printer is a standalone, constructed printer, a new local PrintPro definition will be created for it.
			_printPro = new PrintPro();
			// The solution key is set only when all four codes are nonzero. A single zero code
			// leaves the new PrintPro without a solution key.
			if (code1 > 0 && code2 > 0 && code3 > 0 && code4 > 0)
			{
				_printPro.Licensing.SetSolutionKey(code1, code2, code3, code4);
			}
			// solutionName and oemLicenseKey must not be null, because .Length is read. An empty
			// string skips the call.
			if (solutionName.Length > 0)
			{
				_printPro.Licensing.SetSolutionName(solutionName);
			}
			if (oemLicenseKey.Length > 0)
			{
				_printPro.Licensing.SetOEMLicenseKey(oemLicenseKey);
			}
			_printPro.DebugLogFile = debugLogFile;
			_printPro.DebugErrorLevel = debugErrorLevel;
			_printPro.Debug = debug;
			_printPro.Licensing.EvaluationMode = (evaluationMode);

			// This object created the PrintPro above, so Dispose must release it.
			this._ownPrintPro = true;

			// The printer is selected on the new worker before the file output settings are
			// applied to it.
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SelectPrinter(_printPro._worker, this._number));
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetPrintToFile(_printPro._worker, true));
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetOutputFileName(_printPro._worker, saveFileName));
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetSaveFileType(_printPro._worker, saveFileType));
		}
		/// <summary>
		/// Takes the printer number directly instead of reading the workspace selection. The number
		/// is used when copying a non-file printer.
		/// </summary>
		internal Printer(IntPtr workerId, int printerNum, uint code1, uint code2, uint code3, uint code4, string solutionName, string oemLicenseKey, string debugLogFile, DebugErrorLevel debugErrorLevel, bool debug, EvaluationMode evaluationMode)
		{
			// Since this printer is a standalone, constructed printer, a new local PrintPro definition will be created for it.
			_printPro = new PrintPro();
			if (code1 > 0 && code2 > 0 && code3 > 0 && code4 > 0)
			{
				_printPro.Licensing.SetSolutionKey(code1, code2, code3, code4);
			}
			if (solutionName.Length > 0)
			{
				_printPro.Licensing.SetSolutionName(solutionName);
			}
			if (oemLicenseKey.Length > 0)
			{
				_printPro.Licensing.SetOEMLicenseKey(oemLicenseKey);
			}
			_printPro.DebugLogFile = debugLogFile;
			_printPro.DebugErrorLevel = debugErrorLevel;
			_printPro.Debug = debug;
			_printPro.Licensing.EvaluationMode = (evaluationMode);

			this._ownPrintPro = true;
			// _number is kept so that _CopyPrinter can select the same printer on a fresh worker.
			this._number = printerNum;

			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SelectPrinter(_printPro._worker, printerNum));
		}
		/// <summary>
		/// Builds a Printer for whatever printer the workspace currently has selected; see
		/// MiniPrinterConstructor.
		/// </summary>
		internal Printer(IntPtr workerId, uint code1, uint code2, uint code3, uint code4, string solutionName, string oemLicenseKey, string debugLogFile, DebugErrorLevel debugErrorLevel, bool debug, EvaluationMode evaluationMode)
		{
			MiniPrinterConstructor(workerId, code1, code2, code3, code4, solutionName, oemLicenseKey, debugLogFile, debugErrorLevel, debug, evaluationMode);
		}
		/// <summary>
		/// Reads the printer number currently selected on the workspace worker, so the caller must
		/// select a printer there first (default printer or print dialog). Otherwise the new
		/// Printer targets whatever that worker last had selected.
		/// </summary>
		internal void MiniPrinterConstructor(IntPtr workerId, uint code1, uint code2, uint code3, uint code4, string solutionName, string oemLicenseKey, string debugLogFile, DebugErrorLevel debugErrorLevel, bool debug, EvaluationMode evaluationMode)
		{
			int tempNumber = -1;
			ErrorHandler.HandleError(workerId, WorkerImports.PP_GetPrinterNum(workerId, out tempNumber));
			this._number = tempNumber;

			// Since this printer is a standalone, constructed printer, a new local PrintPro definition will be created for it.
			_printPro = new PrintPro();
			if (code1 > 0 && code2 > 0 && code3 > 0 && code4 > 0)
			{
				_printPro.Licensing.SetSolutionKey(code1, code2, code3, code4);
			}
			if (solutionName.Length > 0)
			{
				_printPro.Licensing.SetSolutionName(solutionName);
			}
			if (oemLicenseKey.Length > 0)
			{
				_printPro.Licensing.SetOEMLicenseKey(oemLicenseKey);
			}
			_printPro.DebugLogFile = debugLogFile;
			_printPro.DebugErrorLevel = debugErrorLevel;
			_printPro.Debug = debug;
			_printPro.Licensing.EvaluationMode = (evaluationMode);

			this._ownPrintPro = true;

			// Points this object's worker at the printer read from the workspace.
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SelectPrinter(_printPro._worker, _number));
		}
		#endregion

		#region PROPERTIES
		/// <summary>
		/// Gets the output file name.
		/// </summary>
		/// <value>The output file name.</value>
		public string FileName
		{
			get
			{
				// Only file printers have a file name. Other printers throw
				// InvalidOperationException instead of returning an empty string.
				if (_filePrinter)
				{
					return this._saveFileName;
				}
				else
				{
					throw new System.InvalidOperationException(Resources.PrinterObjectNotAFilePrinter);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is a file printer (<see cref="PrintPro.CreateFilePrinter"/>).
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is a file printer; otherwise, <c>false</c>.
		/// </value>
		public bool IsFilePrinter
		{
			get
			{
				return this._filePrinter;
			}
		}

		/// <summary>
		/// Gets the save format (<see cref="SaveFileType"/>) of this printer object.
		/// </summary>
		/// <value>The save format (<see cref="SaveFileType"/>) of this printer object.</value>
		public SaveFileType SaveFileType
		{
			get
			{
				// As with FileName, this throws InvalidOperationException for printers that do not
				// print to a file.
				if (_filePrinter)
				{
					return this._saveFileType;
				}
				else
				{
					throw new System.InvalidOperationException(Resources.PrinterObjectNotAFilePrinter);
				}
			}
		}
		#endregion

		#region STATIC METHODS
		/// <summary>
		/// Dialog choices live on the workspace worker, while the new Printer has its own worker,
		/// so each setting is read from both and written to the target only when they differ.
		/// Return codes here are never passed to ErrorHandler, so a setting the target rejects
		/// stays as it was and no exception is raised.
		/// </summary>
		internal static void CopyDialogValuesToPrinter(IntPtr worker, Printer targetPrinter)
		{
			int srcNumCopies = 0;
			int targetNumCopies = 0;
			WorkerImports.PP_GetCopies(worker, out srcNumCopies);
			WorkerImports.PP_GetCopies(targetPrinter._printPro._worker, out targetNumCopies);
			if (srcNumCopies != targetNumCopies)
			{
				WorkerImports.PP_SetCopies(targetPrinter._printPro._worker, srcNumCopies);
			}

			PrintColorMode srcColorMode = PrintColorMode.Monochrome;
			PrintColorMode targetColorMode = PrintColorMode.Monochrome;
			WorkerImports.PP_GetColorMode(worker, out srcColorMode);
			WorkerImports.PP_GetColorMode(targetPrinter._printPro._worker, out targetColorMode);
			if (srcColorMode != targetColorMode)
			{
				WorkerImports.PP_SetColorMode(targetPrinter._printPro._worker, srcColorMode);
			}

			int srcPrintQuality = 0;
			int targetPrintQuality = 0;
			WorkerImports.PP_GetPrintQuality(worker, out srcPrintQuality);
			WorkerImports.PP_GetPrintQuality(targetPrinter._printPro._worker, out targetPrintQuality);
			if (srcPrintQuality != targetPrintQuality)
			{
				WorkerImports.PP_SetPrintQuality(targetPrinter._printPro._worker, srcPrintQuality);
			}

			TrueTypeOption srcTrueTypeOption = TrueTypeOption.PrintAsGraphics;
			TrueTypeOption targetTrueTypeOption = TrueTypeOption.PrintAsGraphics;
			WorkerImports.PP_GetTTOptions(worker, out srcTrueTypeOption);
			WorkerImports.PP_GetTTOptions(targetPrinter._printPro._worker, out targetTrueTypeOption);
			if (srcTrueTypeOption != targetTrueTypeOption)
			{
				WorkerImports.PP_SetTTOptions(targetPrinter._printPro._worker, srcTrueTypeOption);
			}

			int srcZoom = 0;
			int targetZoom = 0;
			WorkerImports.PP_GetZoom(worker, out srcZoom);
			WorkerImports.PP_GetZoom(targetPrinter._printPro._worker, out targetZoom);
			if (srcZoom != targetZoom)
			{
				WorkerImports.PP_SetZoom(targetPrinter._printPro._worker, srcZoom);
			}

			int srcPdFromPage = 0;
			int targetPdFromPage = 0;
			// Scope the following 2 lines to make it easier to verify in a memory profiler
			{
				WorkerImports.PP_GetPdFromPage(worker, out srcPdFromPage);
				WorkerImports.PP_GetPdFromPage(targetPrinter._printPro._worker, out targetPdFromPage);
			}
			if (srcPdFromPage != targetPdFromPage)
			{
				WorkerImports.PP_SetPdFromPage(targetPrinter._printPro._worker, srcPdFromPage);
			}

			int srcPdToPage = 0;
			int targetPdToPage = 0;
			WorkerImports.PP_GetPdToPage(worker, out srcPdToPage);
			WorkerImports.PP_GetPdToPage(targetPrinter._printPro._worker, out targetPdToPage);
			if (srcPdToPage != targetPdToPage)
			{
				WorkerImports.PP_SetPdToPage(targetPrinter._printPro._worker, srcPdToPage);
			}

#pragma warning disable 219
			PrintRangeSelection srcPdRange = PrintRangeSelection.NoSelection;
			PrintRangeSelection targetPdRange = PrintRangeSelection.NoSelection;
			WorkerImports.PP_GetPdRange(worker, out srcPdRange);
			WorkerImports.PP_GetPdRange(targetPrinter._printPro._worker, out targetPdRange);
			if (srcPdRange != targetPdRange)
			{
				WorkerImports.PP_SetPdRange(targetPrinter._printPro._worker, srcPdRange);
			}

			bool srcCollate = false;
			bool targetCollate = false;
			WorkerImports.PP_GetCollate(worker, out srcCollate);
			WorkerImports.PP_GetCollate(targetPrinter._printPro._worker, out targetCollate);
			if (srcCollate != targetCollate)
			{
				WorkerImports.PP_SetCollate(targetPrinter._printPro._worker, srcCollate);
			}

			Orientation srcOrientation = Orientation.Portrait;
			Orientation targetOrientation = Orientation.Portrait;
			WorkerImports.PP_GetOrientation(worker, out srcOrientation);
			WorkerImports.PP_GetOrientation(targetPrinter._printPro._worker, out targetOrientation);
			if (srcOrientation != targetOrientation)
			{
				WorkerImports.PP_SetOrientation(targetPrinter._printPro._worker, srcOrientation);
			}

			int srcPaper = 0;
			int targetPaper = 0;
			WorkerImports.PP_GetPaperSize(worker, out srcPaper);
			WorkerImports.PP_GetPaperSize(targetPrinter._printPro._worker, out targetPaper);
			if (srcPaper != targetPaper)
			{
				int targetSaveValue = 0;
				int newTargetValue = 0;
				WorkerImports.PP_GetPaperSize(targetPrinter._printPro._worker, out targetSaveValue);
				WorkerImports.PP_SetPaperSize(targetPrinter._printPro._worker, srcPaper);
				WorkerImports.PP_GetPaperSize(targetPrinter._printPro._worker, out newTargetValue);

				//if the setting was invalid for the target, restore the original paper setting
				if (newTargetValue != srcPaper) 
				{
					WorkerImports.PP_SetPaperSize(targetPrinter._printPro._worker, targetSaveValue);
				}
			}

			PrintDuplex srcDuplex = PrintDuplex.Simplex;
			PrintDuplex targetDuplex = PrintDuplex.Simplex;
			WorkerImports.PP_GetDuplex(worker, out srcDuplex);
			WorkerImports.PP_GetDuplex(targetPrinter._printPro._worker, out targetDuplex);
			if (srcDuplex != targetDuplex)
			{
				bool duplexCap = false;
				WorkerImports.PP_GetDuplexCap(targetPrinter._printPro._worker, out duplexCap);
				//if the target supports duplex, update it
				if (duplexCap == true)
				{
					WorkerImports.PP_SetDuplex(targetPrinter._printPro._worker, srcDuplex);
				}
			}

			int srcPaperBin = 0;
			int targetPaperBin = 0;
			WorkerImports.PP_GetPaperBin(worker, out srcPaperBin);
			WorkerImports.PP_GetPaperBin(targetPrinter._printPro._worker, out targetPaperBin);
			if (srcPaperBin != targetPaperBin)
			{
				WorkerImports.PP_SetPaperBin(targetPrinter._printPro._worker, srcPaperBin);
			}
		}

		/// <summary>
		/// Copies job settings from this printer's worker to the target's. As in the dialog copy,
		/// SDK return codes are ignored, so a value the target cannot take is skipped without an
		/// error.
		/// </summary>
		internal void CopyValuesToPrinter(Printer targetPrinter)
		{
			// Both printers end the method with this printer's unit, so the target also loses its
			// own PrintUnits.
			PrintingUnit holdUnit = this._printUnit;
			//set units to twips on both printers...
			PrintUnits = PrintingUnit.Twip;
			targetPrinter.PrintUnits = PrintingUnit.Twip;

			bool autoMargin = false;
			bool targetAutoMargin = false;
			WorkerImports.PP_GetAutoMargin(this._printPro._worker, out autoMargin);
			WorkerImports.PP_GetAutoMargin(targetPrinter._printPro._worker, out targetAutoMargin);
			if (autoMargin != targetAutoMargin)
			{
				WorkerImports.PP_SetAutoMargin(targetPrinter._printPro._worker, autoMargin);
			}

			bool collate = false;
			bool targetCollate = false;
			WorkerImports.PP_GetCollate(this._printPro._worker, out collate);
			WorkerImports.PP_GetCollate(targetPrinter._printPro._worker, out targetCollate);
			if (collate != targetCollate)
			{
				WorkerImports.PP_SetCollate(targetPrinter._printPro._worker, collate);
			}

			PrintColorMode colorMode = PrintColorMode.Monochrome;
			PrintColorMode targetColorMode = PrintColorMode.Monochrome;
			WorkerImports.PP_GetColorMode(this._printPro._worker, out colorMode);
			WorkerImports.PP_GetColorMode(targetPrinter._printPro._worker, out targetColorMode);
			if (colorMode != targetColorMode)
			{
				WorkerImports.PP_SetColorMode(targetPrinter._printPro._worker, colorMode);
			}

			int copies = 0;
			int targetCopies = 0;
			WorkerImports.PP_GetCopies(this._printPro._worker, out copies);
			WorkerImports.PP_GetCopies(targetPrinter._printPro._worker, out targetCopies);
			if (copies != targetCopies)
			{
				WorkerImports.PP_SetCopies(targetPrinter._printPro._worker, copies);
			}


			int ditherType = 0;
			PrintDitherType dither = PrintDitherType.NotSet;
			WorkerImports.PP_GetDitherType(this._printPro._worker, out ditherType);
			// A code outside PrintDitherType is a driver-specific value and is treated as
			// UserDefined.
			if (Enum.IsDefined(typeof (PrintDitherType), ditherType))
			{
				dither = (PrintDitherType)ditherType;
			}
			else
			{
				dither = PrintDitherType.UserDefined;
			}

			//don't set the dither value if it's not supported. The print sdk will throw an error if you try.
			//if user defined, then we do need to set the value. If it's built in, the dither value gets set when the driver is set on the printer object.
			int targetDitherType = 0;
			// _filePrinter here is the source's flag, not the target's. None and NotSet mean the
			// driver has no dither setting, and writing one would make the SDK raise an error. The
			// raw code is copied, so user-defined values carry over unchanged.
			if (_filePrinter == false && dither != PrintDitherType.None && dither != PrintDitherType.NotSet)
			{
				targetDitherType = 0;
				WorkerImports.PP_GetDitherType(targetPrinter._printPro._worker, out targetDitherType);
				if (ditherType != targetDitherType)
				{
					WorkerImports.PP_SetDitherType(targetPrinter._printPro._worker, ditherType);
				}
			}

			PrintDuplex duplex;
			PrintDuplex targetDuplex;
			if (_filePrinter == false)
			{
				duplex = PrintDuplex.Simplex;
				targetDuplex = PrintDuplex.Simplex;
				WorkerImports.PP_GetDuplex(this._printPro._worker, out duplex);
				WorkerImports.PP_GetDuplex(targetPrinter._printPro._worker, out targetDuplex);
				if (duplex != targetDuplex)
				{
					bool targetDuplexCap = false;
					WorkerImports.PP_GetDuplexCap(targetPrinter._printPro._worker, out targetDuplexCap);
					if (targetDuplexCap == true)
					{
						WorkerImports.PP_SetDuplex(targetPrinter._printPro._worker, duplex);
					}
				}
			}

			int mediaType = 0;
			MediaType type = MediaType.NotSupported;
			WorkerImports.PP_GetMediaType(this._printPro._worker, out mediaType);
			// A code outside MediaType is a driver-specific value and is treated as UserDefined.
			// Only NotSupported skips the copy below.
			if (Enum.IsDefined(typeof (MediaType), mediaType))
			{
				type = (MediaType) mediaType;
			}
			else
			{
				type = MediaType.UserDefined;
			}

			//don't set the media type if it's not supported. The print sdk will throw an error if you try.
			//if user defined, then we do need to set the value. If it's built in, the media type gets set when the driver is set on the printer object.
			int targetMediaType = 0;
			if (_filePrinter == false && type != MediaType.NotSupported)
			{
				targetMediaType = 0;
				WorkerImports.PP_GetMediaType(targetPrinter._printPro._worker, out targetMediaType);
				if (mediaType != targetMediaType)
				{
					WorkerImports.PP_SetMediaType(targetPrinter._printPro._worker, mediaType);
				}
			}

			Orientation orientation = Orientation.Portrait;
			Orientation targetOrientation = Orientation.Portrait;
			WorkerImports.PP_GetOrientation(this._printPro._worker, out orientation);
			WorkerImports.PP_GetOrientation(targetPrinter._printPro._worker, out targetOrientation);
			if (orientation != targetOrientation)
			{
				WorkerImports.PP_SetOrientation(targetPrinter._printPro._worker, orientation);
			}

			int paperSize = 0;
			int paperIndex = 0;
			int numPapers = 0;
			WorkerImports.PP_GetNumPapers(this._printPro._worker, out numPapers);

			//check here to be sure paper is supported for the printer
			if (numPapers > 0)
			{
				WorkerImports.PP_GetPaperSize(this._printPro._worker, out paperSize);
				WorkerImports.PP_PaperNum(this._printPro._worker, paperSize, out paperIndex);

				//if the paper size is unsupported for the target, leave it to its default
				if (paperSize != 0)
				{
					int targetPaperSize = 0;
					WorkerImports.PP_PaperID(targetPrinter._printPro._worker, paperIndex, out targetPaperSize);
					WorkerImports.PP_SetPaperSize(targetPrinter._printPro._worker, paperSize);
				}
			}

			//can't call these APIs if its a file printer, the print sdk will throw an error
			if (_filePrinter == false)
			{
				int paperBin = 0;
				int binIndex = 0;
				int numBins = 0;
				WorkerImports.PP_GetNumBins(this._printPro._worker, out numBins);

				//check here to be sure paper bin is supported for the printer
				if (numBins > 0)
				{
					WorkerImports.PP_GetPaperBin(this._printPro._worker, out paperBin);
					WorkerImports.PP_BinNum(this._printPro._worker, paperBin, out binIndex);

					int targetPaperBin = 0;
					WorkerImports.PP_BinID(targetPrinter._printPro._worker, binIndex, out targetPaperBin);
					WorkerImports.PP_SetPaperBin(targetPrinter._printPro._worker, paperBin);
				}
			}

			int printQuality = 0;
			int targetPrintQuality = 0;
			WorkerImports.PP_GetPrintQuality(this._printPro._worker, out printQuality);
			WorkerImports.PP_GetPrintQuality(targetPrinter._printPro._worker, out targetPrintQuality);
			if (printQuality != targetPrintQuality)
			{
				WorkerImports.PP_SetPrintQuality(targetPrinter._printPro._worker, printQuality);
			}

			int pdFromPage = 0;
			int targetPdFromPage = 0;
			WorkerImports.PP_GetPdFromPage(this._printPro._worker, out pdFromPage);
			WorkerImports.PP_GetPdFromPage(targetPrinter._printPro._worker, out targetPdFromPage);
			if (pdFromPage != targetPdFromPage)
			{
				WorkerImports.PP_SetPdFromPage(targetPrinter._printPro._worker, pdFromPage);
			}

			int pdToPage = 0;
			int targetPdToPage = 0;
			WorkerImports.PP_GetPdToPage(this._printPro._worker, out pdToPage);
			WorkerImports.PP_GetPdToPage(targetPrinter._printPro._worker, out targetPdToPage);
			if (pdToPage != targetPdToPage)
			{
				WorkerImports.PP_SetPdToPage(targetPrinter._printPro._worker, pdToPage);
			}

			int requestedDpi = 0;
			int targetRequestedDpi = 0;
			WorkerImports.PP_GetRequestedDpi(this._printPro._worker, out requestedDpi);
			WorkerImports.PP_GetRequestedDpi(targetPrinter._printPro._worker, out targetRequestedDpi);
			if (requestedDpi != targetRequestedDpi)
			{
				WorkerImports.PP_SetRequestedDpi(targetPrinter._printPro._worker, requestedDpi);
			}

			TrueTypeOption trueTypeOption = TrueTypeOption.PrintAsGraphics;
			TrueTypeOption targetTrueTypeOption = TrueTypeOption.PrintAsGraphics;
			WorkerImports.PP_GetTTOptions(this._printPro._worker, out trueTypeOption);
			WorkerImports.PP_GetTTOptions(targetPrinter._printPro._worker, out targetTrueTypeOption);
			if (trueTypeOption != targetTrueTypeOption)
			{
				WorkerImports.PP_SetTTOptions(targetPrinter._printPro._worker, trueTypeOption);
			}

			int zoom = 0;
			int targetZoom = 0;
			WorkerImports.PP_GetZoom(this._printPro._worker, out zoom);
			WorkerImports.PP_GetZoom(targetPrinter._printPro._worker, out targetZoom);
			if (zoom != targetZoom)
			{
				WorkerImports.PP_SetZoom(targetPrinter._printPro._worker, zoom);
			}

			//return the unit from initial setting from this printer
			PrintUnits = holdUnit;
			targetPrinter.PrintUnits = holdUnit;
		}

		/// <summary>
		/// File printers are rebuilt through CreateFilePrinter so the copy prints to the same file
		/// and format. Other printers are rebuilt from _number. In both cases the job settings are
		/// then copied.
		/// </summary>
		internal static Printer CopyPrinter(Printer sourcePrinter)
		{
			if (sourcePrinter.IsFilePrinter)
			{
				return sourcePrinter._CopyFilePrinter();
			}
			else
			{
				return sourcePrinter._CopyPrinter();
			}
		}

		internal Printer _CopyFilePrinter()
		{
			// Passes this printer's own PrintPro as the workspace. The new printer therefore takes
			// its number and licensing from this printer's worker.
			Printer thePrinter = CreateFilePrinter(this._printPro, FileName, SaveFileType);

			this.CopyValuesToPrinter(thePrinter);

			return thePrinter;
		}

		internal Printer _CopyPrinter()
		{
			// The licensing and debug settings of this printer's PrintPro are carried over to the
			// copy's new PrintPro.
			Printer thePrinter = new Printer(this._printPro._worker, this._number, this._printPro.Licensing._code1, this._printPro.Licensing._code2, this._printPro.Licensing._code3, this._printPro.Licensing._code4, this._printPro.Licensing._solutionName, this._printPro.Licensing._oemKey, this._printPro.DebugLogFile, this._printPro.DebugErrorLevel, this._printPro.Debug, this._printPro.Licensing.EvaluationMode);

			this.CopyValuesToPrinter(thePrinter);

			return thePrinter;
		}
		#endregion

		#region PUBLIC METHODS
		/// <summary>
		/// Sets the printer to print to a file and sets its name and save format.
		/// </summary>
		/// <param name="fileName">Name of the file to save to.</param>
		/// <param name="saveFileType">The format to save the file to (<see cref="SaveFileType"/>).</param>
		public void ToFilePrinter(string fileName, SaveFileType saveFileType)
		{
			// The fields are set before the SDK calls that switch this worker to file output. This
			// turns an existing printer into a file printer in place, without creating a new
			// worker.
			_filePrinter = true;
			this._saveFileName = fileName;
			this._saveFileType = saveFileType;
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetPrintToFile(_printPro._worker, true));
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetOutputFileName(_printPro._worker, fileName));
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetSaveFileType(_printPro._worker, saveFileType));
		}

		/// <summary>
		/// Creates a printer for printing to a file.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the printer under.</param>
		/// <param name="fileName">Name of the file to save the output to.</param>
		/// <param name="saveFileType">The format to save the output to (<see cref="SaveFileType"/>).</param>
		/// <returns>The new <see cref="Printer"/> object.</returns>
		public static Printer CreateFilePrinter(PrintPro printProWorkspace, string fileName, SaveFileType saveFileType)
		{
			return new Printer(printProWorkspace._worker, fileName, saveFileType, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);
		}

		/// <summary>
		///  Selects the default printer. Returns a <see cref="Printer"/> object to represent the printer.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to retrieve the printer from.</param>
		/// <returns>A new <see cref="Printer"/> object created for the specified workspace.</returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace)
		{
			// Selecting the default changes the workspace's selection, which the constructor below
			// then reads.
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SelectDefaultPrinter(printProWorkspace._worker));
			return new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);
		}

		/// <summary>
		/// Allows the selection of a printer, paper, orientation, and Printer setting for the current document and other documents to be sent to the Printer object, if one is returned.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to retrieve the printer from.</param>
		/// <param name="showDialog">If set to true a Print dialog box will appear. If false no dialog box will appear.</param>
		/// <returns></returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace, bool showDialog)
		{
			if (showDialog)
			{
				// Cancelling is the only dialog result that returns null, so callers must handle
				// null. Any other non-success result goes to ErrorHandler.
				int theResult = WorkerImports.PP_PrintDialog(printProWorkspace._worker);
				if (theResult == PrintDlgCancelledError)
				{
					// Return no printer.
					return null;
				}
				else
				{
					ErrorHandler.HandleError(printProWorkspace._worker, theResult);
				}
				Printer thePrinter = new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);

				// The constructor only selects the printer on the new worker. Copies, paper,
				// duplex, range and the other dialog choices are copied afterwards.
				CopyDialogValuesToPrinter(printProWorkspace._worker, thePrinter);

				return thePrinter;
			}
			else
			{
				return Printer.SelectPrinter(printProWorkspace);
			}
		}

		/// <summary>
		/// Allows the selection of a printer, paper, orientation, and Printer setting for the current document and other documents to be sent to the Printer object, if one is returned.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to retrieve the printer from.</param>
		/// <param name="availableRange">Specifies if applications should display the Selection radio button and the Pages radio button and minimum and maximum boxes.</param>
		/// <returns>A new <see cref="Printer"/> object created for the specified workspace.</returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace, PrintRangeAvailable availableRange)
		{
			// The range controls are configured on the workspace before the dialog opens, and they
			// are not reset here afterwards.
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRangeEnable(printProWorkspace._worker, (int)availableRange));
			int theResult = WorkerImports.PP_PrintDialog(printProWorkspace._worker);
			if (theResult == PrintDlgCancelledError)
			{
				// Return no printer.
				return null;
			}
			else
			{
				ErrorHandler.HandleError(printProWorkspace._worker, theResult);
			}
			Printer thePrinter = new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);

			CopyDialogValuesToPrinter(printProWorkspace._worker, thePrinter);

			return thePrinter;
		}

		/// <summary>
		/// Allows the selection of a printer, paper, orientation, and Printer setting for the current document and other documents to be sent to the Printer object, if one is returned.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to retrieve the printer from.</param>
		/// <param name="availableRange">Specifies if applications should display the Selection radio button and the Pages radio button and minimum and maximum boxes.</param>
		/// <param name="defaultRangeSelection">Specifies which range will be selected initially.</param>
		/// <returns>A new <see cref="Printer"/> object created for the specified workspace.</returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace, PrintRangeAvailable availableRange, PrintRangeSelection defaultRangeSelection)
		{
			// Sets which range option is initially selected in the dialog, before the available
			// controls are configured.
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRange(printProWorkspace._worker, defaultRangeSelection));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRangeEnable(printProWorkspace._worker, (int)availableRange));
			int theResult = WorkerImports.PP_PrintDialog(printProWorkspace._worker);
			if (theResult == PrintDlgCancelledError)
			{
				// Return no printer.
				return null;
			}
			else
			{
				ErrorHandler.HandleError(printProWorkspace._worker, theResult);
			}
			Printer thePrinter = new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);

			CopyDialogValuesToPrinter(printProWorkspace._worker, thePrinter);

			return thePrinter;
		}

		/// <summary>
		/// Selects the <see cref="Printer"/> by name.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace.</param>
		/// <param name="name">The printer name (<see cref="PaperCollection.Item"/>).</param>
		/// <returns>A new <see cref="Printer"/> object created for the specified workspace.</returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace, string name)
		{
			// Only this overload checks for a null workspace. The name lookup is delegated to the
			// workspace's Printers indexer.
			if (printProWorkspace == null)
			{
				throw new ArgumentNullException("printProWorkspace");
			}

			return printProWorkspace.Printers[name];
		}

		/// <summary>
		/// Allows the selection of a printer, paper, orientation, and Printer setting for the current document and other documents to be sent to the Printer object, if one is returned.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to retrieve the printer from.</param>
		/// <param name="showDialog">If set to true a Print dialog box will appear. If false no dialog box will appear.</param>
		/// <param name="minPage">Sets the minimum range.</param>
		/// <param name="maxPage">Sets the maximum range.</param>
		/// <returns>A new <see cref="Printer"/> object created for the specified workspace.</returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace, bool showDialog, int minPage, int maxPage)
		{
			if (showDialog)
			{
				ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMinPage(printProWorkspace._worker, minPage));
				ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMaxPage(printProWorkspace._worker, maxPage));
				// With a dialog, minPage and maxPage bound the page boxes, and the Pages option is
				// enabled and preselected.
				ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRangeEnable(printProWorkspace._worker, (int)PrintRangeAvailable.Enable));
				ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRange(printProWorkspace._worker, PrintRangeSelection.Pages));

				int theResult = WorkerImports.PP_PrintDialog(printProWorkspace._worker);
				if (theResult == PrintDlgCancelledError)
				{
					// Return no printer.
					return null;
				}
				else
				{
					ErrorHandler.HandleError(printProWorkspace._worker, theResult);
				}
				Printer thePrinter = new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);

				CopyDialogValuesToPrinter(printProWorkspace._worker, thePrinter);

				return thePrinter;
			}
			else
			{
				// Without a dialog, minPage and maxPage become the from and to pages of the new
				// default-printer object. Here they are set on the new printer's worker, not the
				// workspace.
				ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SelectDefaultPrinter(printProWorkspace._worker));
				Printer thePrinter = new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);
				ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdFromPage(thePrinter._printPro._worker, minPage));
				ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdToPage(thePrinter._printPro._worker, maxPage));

				return thePrinter;
			}
		}

		/// <summary>
		/// Allows the selection of a printer, paper, orientation, and Printer setting for the current document and other documents to be sent to the Printer object, if one is returned.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to retrieve the printer from.</param>
		/// <param name="minPage">Sets the minimum range.</param>
		/// <param name="maxPage">Sets the maximum range.</param>
		/// <param name="availableRange">Specifies if applications should display the Selection radio button and the Pages radio button and minimum and maximum boxes.</param>
		/// <returns>A new <see cref="Printer"/> object created for the specified workspace.</returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace, int minPage, int maxPage, PrintRangeAvailable availableRange)
		{
			// Page bounds and available controls are set on the workspace before the dialog. The
			// initial range selection is left as the workspace last had it.
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMinPage(printProWorkspace._worker, minPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMaxPage(printProWorkspace._worker, maxPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRangeEnable(printProWorkspace._worker, (int)availableRange));

			int theResult = WorkerImports.PP_PrintDialog(printProWorkspace._worker);
			if (theResult == PrintDlgCancelledError)
			{
				// Return no printer.
				return null;
			}
			else
			{
				ErrorHandler.HandleError(printProWorkspace._worker, theResult);
			}
			Printer thePrinter = new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);

			CopyDialogValuesToPrinter(printProWorkspace._worker, thePrinter);

			return thePrinter;
		}

		/// <summary>
		/// Allows the selection of a printer, paper, orientation, and Printer setting for the current document and other documents to be sent to the Printer object, if one is returned.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to retrieve the printer from.</param>
		/// <param name="minPage">Sets the minimum range.</param>
		/// <param name="maxPage">Sets the maximum range.</param>
		/// <param name="availableRange">Specifies if applications should display the Selection radio button and the Pages radio button and minimum and maximum boxes.</param>
		/// <param name="defaultRangeSelection">Specifies which range will be selected initially.</param>
		/// <returns>A new <see cref="Printer"/> object created for the specified workspace.</returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace, int minPage, int maxPage, PrintRangeAvailable availableRange, PrintRangeSelection defaultRangeSelection)
		{
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMinPage(printProWorkspace._worker, minPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMaxPage(printProWorkspace._worker, maxPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRangeEnable(printProWorkspace._worker, (int)availableRange));
			// The initial range is set after the available controls, so the preselected option is
			// one the dialog shows.
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRange(printProWorkspace._worker, defaultRangeSelection));

			int theResult = WorkerImports.PP_PrintDialog(printProWorkspace._worker);
			if (theResult == PrintDlgCancelledError)
			{
				// Return no printer.
				return null;
			}
			else
			{
				ErrorHandler.HandleError(printProWorkspace._worker, theResult);
			}

			Printer thePrinter = new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);

			CopyDialogValuesToPrinter(printProWorkspace._worker, thePrinter);

			return thePrinter;
		}

		/// <summary>
		/// Allows the selection of a printer, paper, orientation, and Printer setting for the current document and other documents to be sent to the Printer object, if one is returned.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to retrieve the printer from.</param>
		/// <param name="minPage">Sets the minimum range.</param>
		/// <param name="maxPage">Sets the maximum range.</param>
		/// <param name="fromPage">Sets the default starting value in the From box. Sets and Gets the starting page number for printed output when the <see cref="RangeSelection"/> property is set to pages.</param>
		/// <param name="toPage">Sets the default ending value in the To box. Sets and Gets the ending page number for printed output when the <see cref="RangeSelection"/> property is set to pages.</param>
		/// <param name="availableRange">Specifies if applications should display the Selection radio button and the Pages radio button and minimum and maximum boxes.</param>
		/// <returns>A new <see cref="Printer"/> object created for the specified workspace.</returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace, int minPage, int maxPage, int fromPage, int toPage, PrintRangeAvailable availableRange)
		{
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMinPage(printProWorkspace._worker, minPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMaxPage(printProWorkspace._worker, maxPage));
			// From and to pages prefill the dialog's page boxes. They are set after the min and
			// max bounds they fall within.
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdFromPage(printProWorkspace._worker, fromPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdToPage(printProWorkspace._worker, toPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRangeEnable(printProWorkspace._worker, (int)availableRange));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRange(printProWorkspace._worker, PrintRangeSelection.Pages));

			int theResult = WorkerImports.PP_PrintDialog(printProWorkspace._worker);
			if (theResult == PrintDlgCancelledError)
			{
				// Return no printer.
				return null;
			}
			else
			{
				ErrorHandler.HandleError(printProWorkspace._worker, theResult);
			}
			Printer thePrinter = new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);

			CopyDialogValuesToPrinter(printProWorkspace._worker, thePrinter);

			return thePrinter;
		}

		/// <summary>
		/// Allows the selection of a printer, paper, orientation, and Printer setting for the current document and other documents to be sent to the Printer object, if one is returned.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to retrieve the printer from.</param>
		/// <param name="minPage">Sets the minimum range.</param>
		/// <param name="maxPage">Sets the maximum range.</param>
		/// <param name="fromPage">Sets the default starting value in the From box. Sets and Gets the starting page number for printed output when the <see cref="RangeSelection"/> property is set to pages.</param>
		/// <param name="toPage">Sets the default ending value in the To box. Sets and Gets the ending page number for printed output when the <see cref="RangeSelection"/> property is set to pages.</param>
		/// <returns>A new <see cref="Printer"/> object created for the specified workspace.</returns>
		public static Printer SelectPrinter(PrintPro printProWorkspace, int minPage, int maxPage, int fromPage, int toPage)
		{
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMinPage(printProWorkspace._worker, minPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdMaxPage(printProWorkspace._worker, maxPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdFromPage(printProWorkspace._worker, fromPage));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdToPage(printProWorkspace._worker, toPage));
			// This overload always enables the range controls and preselects Pages.
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRangeEnable(printProWorkspace._worker, (int)PrintRangeAvailable.Enable));
			ErrorHandler.HandleError(printProWorkspace._worker, WorkerImports.PP_SetPdRange(printProWorkspace._worker, PrintRangeSelection.Pages));

			int theResult = WorkerImports.PP_PrintDialog(printProWorkspace._worker);
			if (theResult == PrintDlgCancelledError)
			{
				// Return no printer.
				return null;
			}
			else
			{
				ErrorHandler.HandleError(printProWorkspace._worker, theResult);
			}

			Printer thePrinter = new Printer(printProWorkspace._worker, printProWorkspace.Licensing._code1, printProWorkspace.Licensing._code2, printProWorkspace.Licensing._code3, printProWorkspace.Licensing._code4, printProWorkspace.Licensing._solutionName, printProWorkspace.Licensing._oemKey, printProWorkspace.DebugLogFile, printProWorkspace.DebugErrorLevel, printProWorkspace.Debug, printProWorkspace.Licensing.EvaluationMode);

			CopyDialogValuesToPrinter(printProWorkspace._worker, thePrinter);

			return thePrinter;
		}
		#endregion

		#region METHODS
		/// <summary>
		/// Makes this printer the default printer. Subsequent printer objects will use this as the default printer.
		/// </summary>
		public void SetAsDefault()
		{
			// Changing the default printer during a job is reported through ErrorHandler before
			// the SDK call.
			if (_inPrintJob)
			{
				ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
			}
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetDefaultPrinter(_printPro._worker));
		}
		#endregion

		#region PROPERTIES
		/// <summary>
		/// Gets or sets a value indicating whether PrintPro will automatically adjust the 
		/// margins to fit the entire image on the paper. The default is true.
		/// </summary>
		public bool AutoMargin
		{
			get
			{
				bool autoMargin = false;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetAutoMargin(_printPro._worker, out autoMargin));
				return autoMargin;
			}
			set
			{
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetAutoMargin(_printPro._worker, value));
			}
		}

		/// <summary>
		/// Sets or gets a value which determines whether multiple copies of a document are printed as alternating groups of pages. 
		/// </summary>
		/// <value>
		/// 	<c>true</c> if collate; otherwise, <c>false</c>.
		/// </value>
		public bool Collate
		{
			get
			{
				bool collate = false;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetCollate(_printPro._worker, out collate));
				return collate;
			}
			set
			{
				// Job-wide settings such as collation are checked against _inPrintJob. AutoMargin,
				// Orientation, the range pages, RequestedDpi, TrueType and PaperBin have no such
				// check.
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetCollate(_printPro._worker, value));
			}
		}

		/// <summary>
		/// Gets or sets a value which determines if the printer will print in color or monochrome (black and white).
		/// </summary>
		/// <value>The color mode (<see cref="PrintColorMode"/>).</value>
		public PrintColorMode ColorMode
		{
			get
			{
				PrintColorMode theMode = PrintColorMode.Monochrome;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetColorMode(_printPro._worker, out theMode));
				return theMode;
			}
			set
			{
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetColorMode(_printPro._worker, value));
			}
		}

		/// <summary>
		/// Gets or sets the number of copies to print (when specified in application programs. 
		/// </summary>
		/// <value>The number of copies the printer will print.</value>
		public int Copies
		{
			get
			{
				int theNumCopies = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetCopies(_printPro._worker, out theNumCopies));
				return theNumCopies;
			}
			set
			{
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetCopies(_printPro._worker, value));
			}
		}

		/// <summary>
		/// Any user defined dither values ("hhh" is added to the value). Getting and Setting a value only work in conjunction 
		/// with the <see cref="Dither"/> property set to <see cref="PrintDitherType.UserDefined"/>
		/// </summary>
		/// <value>The user defined dither type.</value>
		/// <seealso cref="Dither"/>
		public int UserDither
		{
			get
			{
				int dither = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetDitherType(_printPro._worker, out dither));
				return dither;
			}
			set
			{
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}
				// A driver reporting None has no dither support, so the unsupported error is
				// reported instead of writing the value.
				if (Dither != PrintDitherType.None)
				{
					ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetDitherType(_printPro._worker, value));
				}
				else
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProUnsupportedError);
				}

				//test to see if dither was changed from a predefined dither type other than user defined, that does exactly that. Otherwise,
				//silently ignore the dither type for the x-style printer drivers
				if (UserDither != value)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInvalidValueError);
				}
			}
		}

		/// <summary>
		/// Built-in dither values. For user defined dither values use the <see cref="UserDither"/> property. 
		/// If the dither type changes, all image filters should be removed from the <see cref="Drarivan.PrintProSdk.AnnotationObject.ImageFilterCollection"/>. 
		/// </summary>
		/// <value>The PrintPro built in dither type (<see cref="PrintDitherType"/>).</value>
		/// <seealso cref="UserDither"/>
		public PrintDitherType Dither
		{
			get
			{
				int theCode = 0;
				ErrorHandler.HandleError(this._printPro._worker, WorkerImports.PP_GetDitherType(this._printPro._worker, out theCode));
				// A code outside PrintDitherType is driver-specific and is reported as
				// UserDefined. Use UserDither to read the raw code.
				if (System.Enum.IsDefined(typeof(PrintDitherType), theCode))
				{
					return (PrintDitherType)theCode;
				}
				else
				{
					return PrintDitherType.UserDefined;
				}
			}
			set
			{
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}

				//can't set a dither type if the driver doesn't support it (none signifies not supported)
				if (Dither == PrintDitherType.None)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInvalidValueError);
				}

				//if the user is setting the type with the Dither property, use the default. Otherwise, set the type to user defined and pass the value needed (see MS documentation for
				//return values, outline modes ("o###")
				int newValue = 1;
				// UserDefined rewrites the driver's current raw code unchanged. To store a
				// specific driver value, use UserDither.
				if (value == PrintDitherType.UserDefined)
				{
					ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetDitherType(_printPro._worker, out newValue));
				}
				else
				{
					newValue = (int)value;
				}

				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetDitherType(_printPro._worker, newValue));
			}
		}

		/// <summary>
		/// Gets the driver name of the selected printer.
		/// </summary>
		/// <value>The name of the printer driver.</value>
		public string DriverName
		{
			get
			{
				string theDriverName = string.Empty;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPrinterDriverName(_printPro._worker, out theDriverName));
				return theDriverName;
			}
		}

		/// <summary>
		/// Gets or sets a value which determines whether output is printed on one side of the paper or both sides (not all drivers support this feature). 
		/// Returns or sets a constant that specifies whether printing will occur on one side of the page or both sides of the page in either a vertical or 
		/// horizontal direction (<see cref="PrintDuplex"/>). 
		/// </summary>
		/// <value>The duplex setting (<see cref="PrintDuplex"/>).</value>
		/// <exception cref="ErrorHandler">When the duplex setting is not supported by the printer driver.</exception>
		public PrintDuplex Duplex
		{
			get
			{
				PrintDuplex duplex = PrintDuplex.Simplex;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetDuplex(_printPro._worker, out duplex));
				return duplex;
			}
			set
			{
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}
				//If duplex is not available, throw a exception.
				if (DuplexAvailable == false)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInvalidValueError);
				}
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetDuplex(_printPro._worker, value));
				//test to see if value was accepted or silently ignored by the SDK.
				PrintDuplex tempDuplex = PrintDuplex.Simplex;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetDuplex(_printPro._worker, out tempDuplex));
				if (value != tempDuplex)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInvalidValueError);
				}
			}
		}

		/// <summary>
		/// Gets a value which determines if duplex printing is supported.
		/// </summary>
		/// <value>True if the printer support duplex printing.</value>
		public bool DuplexAvailable
		{
			get
			{
				bool duplexAvail = false;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetDuplexCap(_printPro._worker, out duplexAvail));
				return duplexAvail;
			}
		}

		/// <summary>
		/// Gets the maximum number of copies allowed in a single print job. 
		/// </summary>
		/// <value>The max number of copies the printer supports.</value>
		public int MaxCopies
		{
			get
			{
				int numCopies = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetNumCopies(_printPro._worker, out numCopies));
				return numCopies;
			}
		}

		/// <summary>
		/// Gets the highest resolution supported by the printer.
		/// </summary>
		/// <value>The printer's maximum resolution.</value>
		public int MaxDpi
		{
			get
			{
				int theMaxDpi = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetMaxDpi(_printPro._worker, out theMaxDpi));
				return theMaxDpi;
			}
		}

		/// <summary>
		/// Returns the resolutions supported by the printer.
		/// </summary>
		/// <value>The supported dpis.</value>
		/// <remarks>In the original <a href="http://msdn.microsoft.com/en-us/library/system.drawing.printing.printersettings.printerresolution.aspx">Microsoft Printing specification</a>, printer resolution only represents single dots per inch (DPI), not X and Y DPI.</remarks>
		public ReadOnlyCollection<PrinterResolution> SupportedDpis
		{
			get
			{
				int theX = 0;
				int theY = 0;
				int numDpis = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetNumSupportedDpis(_printPro._worker, out numDpis));
				// A count of zero gives an empty read-only collection.
				List<PrinterResolution> resolutions = new List<PrinterResolution>(numDpis);

				// This will get each of the DPI settings that the printer currently supports
				for (int i = 0; i < numDpis; i++)
				{
					ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetSupportedDpis(_printPro._worker, i, out theX, out theY));

					// Does the same thing as spinning through the collection of System.Drawing.Printing.PrinterResolution
					// returned in GetSupportedResolutions
					PrinterResolution theResolution = new PrinterResolution();
					// Each entry is Custom with separate X and Y values, because drivers may
					// report different horizontal and vertical resolutions.
					theResolution.Kind = PrinterResolutionKind.Custom;
					theResolution.X = theX;
					theResolution.Y = theY;
					resolutions.Add(theResolution);
				}

				return new ReadOnlyCollection<PrinterResolution>(resolutions);
			}
		}

		/// <summary>
		/// Gets or sets a value to use a driver-specific media type as the media type when printing. 
		/// Use this property when you want a setting that is not available via. the (<see cref="PrintQuality"/>) 
		/// </summary>
		/// <value>The user media type value to use for all print jobs.</value>
		public int UserMediaType
		{
			get
			{
				int mediaType = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetMediaType(_printPro._worker, out mediaType));
				return mediaType;
			}
			set
			{
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetMediaType(_printPro._worker, value));
			}
		}

		/// <summary>
		/// Specifies a built-in media type value (for driver specific media types use the <see cref="UserMediaType"/> property). 
		/// Media type is quality associated with the type of paper, whether it is transparent, etc.
		/// </summary>
		/// <value>The media type.</value>
		public MediaType MediaType
		{
			get
			{
				int theCode = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetMediaType(_printPro._worker, out theCode));
				// A code outside MediaType is reported as UserDefined. Use UserMediaType to read
				// the raw code.
				if (Enum.IsDefined(typeof(MediaType), theCode))
				{
					return (MediaType)theCode;
				}
				else
				{
					return MediaType.UserDefined;
				}
			}
			set
			{
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}

				//if the user is setting the type with the MediaType property, use the default. Otherwise, set the type to user defined and pass the value needed.
				int newValue = 1;
				// UserDefined rewrites the current raw media code. Any other value writes its enum
				// code.
				if (value == MediaType.UserDefined)
				{
					ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetMediaType(_printPro._worker, out newValue));
				}
				else
				{
					newValue = (int)value;
				}
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetMediaType(_printPro._worker, newValue));

				//test to see if value was accepted or silently ignored by the SDK.
				int tempMediaType = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetMediaType(_printPro._worker, out tempMediaType));
				if (tempMediaType != newValue)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInvalidValueError);
				}
			}
		}

		/// <summary>
		/// Gets the printer name of the selected printer.
		/// </summary>
		/// <value>The printer name.</value>
		public string Name
		{
			get
			{
				string theName = String.Empty;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPrinterName(_printPro._worker, out theName));
				return theName;
			}
		}

		/// <summary>
		/// Gets or sets a value that determines whether the page will be printed with the vertical or horizontal side of the paper being the top side.
		/// </summary>
		/// <value>The page orientation, portrait or landscape (<see cref="Orientation"/>).</value>
		public Orientation Orientation
		{
			get
			{
				Orientation theOrientation = Orientation.Portrait;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetOrientation(_printPro._worker, out theOrientation));
				return theOrientation;
			}
			set
			{
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetOrientation(_printPro._worker, value));
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Paper"/> size.
		/// </summary>
		/// <value>The <see cref="Paper"/> size.</value>
		/// <exception cref="ErrorHandler">When the paper size is not supported by the printer.</exception>
		public Paper Paper
		{
			get
			{
				int theCode = 0;
				int paperIndex = 0;
				int numPapers = 0;

				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetNumPapers(_printPro._worker, out numPapers));

				//check here to be sure paper is supported for the printer
				if (numPapers > 0)
				{
					ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPaperSize(_printPro._worker, out theCode));
				}
				else
				{
					// No listed papers: the unsupported-paper error is reported and theCode stays
					// 0 for the lookup below.
					ErrorHandler.HandleError(_printPro._worker, PrintProPaperUnsupportedError);
				}

				// PP_PaperNum returns PrintProPaperUserDefinedFoundMessage when the paper code is
				// user-defined rather than a listed size. That result is handled as a UserPaper
				// built from the raw code and is not passed to ErrorHandler. Every other result
				// goes through ErrorHandler.
				int result = WorkerImports.PP_PaperNum(_printPro._worker, theCode, out paperIndex);
				if (result == PrintProPaperUserDefinedFoundMessage)
				{
					return new UserPaper(_printPro._worker, theCode);
				}
				else
				{
					ErrorHandler.HandleError(_printPro._worker, result);
					return new Paper(_printPro._worker, paperIndex);
				}
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}

				// The Paper object writes itself to this printer's PrintPro, so user-defined and
				// listed sizes can each apply their own kind of code.
				value.SetPaperSize(this._printPro);
			}
		}

		/// <summary>
		/// Gets or sets a value that specifies a driver-specific paper size when printing. 
		/// </summary>
		/// <value>The user paper value.</value>
		/// <exception cref="ErrorHandler">When the paper size is not supported by the printer.</exception>
		public int UserPaper
		{
			get
			{
				int theCode = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPaperSize(_printPro._worker, out theCode));
				return theCode;
			}
			set
			{
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}

				// The current paper is saved before the change. If the driver reads back a
				// different size, that paper is restored before the unsupported error is reported,
				// so a rejected value leaves the printer unchanged.
				int tempSavePaper = 0;
				int newPaper = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPaperSize(_printPro._worker, out tempSavePaper));
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetPaperSize(_printPro._worker, value));
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPaperSize(_printPro._worker, out newPaper));
				if (newPaper != value)
				{
					ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetPaperSize(_printPro._worker, tempSavePaper));
					ErrorHandler.HandleError(_printPro._worker, PrintProPaperUnsupportedError);
				}
			}
		}

		/// <summary>
		/// Gets a collection of paper sizes that the printer supports.
		/// </summary>
		/// <value>A collection of paper sizes that the printer supports.</value>
		public PaperCollection Papers
		{
			get
			{
				// Builds a new collection on every read, so it reflects the driver's current paper
				// list each time.
				return new PaperCollection(this._printPro._worker);
			}
		}

		/// <summary>
		/// Returns the width of the paper.
		/// </summary>
		/// <value>The width of the paper.</value>
		public float PaperWidth
		{
			get
			{
				float theMeasurement = 0;
				// The SDK reports paper size in twips, which is converted to the current
				// PrintUnits.
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPWidth(_printPro._worker, out theMeasurement));
				return FromTwipsX(theMeasurement);
			}
		}

		/// <summary>
		/// Returns the height of the paper.
		/// </summary>
		/// <value>The height of the paper.</value>
		public float PaperHeight
		{
			get
			{
				float theMeasurement = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPHeight(_printPro._worker, out theMeasurement));
				return FromTwipsY(theMeasurement);
			}
		}

		/// <summary>
		/// Gets or sets a value which defines which printer bin to use when printing documents, if the printer supports bin trays. 
		/// </summary>
		/// <value>The <see cref="PaperBin"/> (tray) to use when printing.</value>
		public PaperBin PaperBin
		{
			get
			{
				int binCode = 0;
				int binIndex = 0;
				int numBins = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetNumBins(_printPro._worker, out numBins));

				//check here to be sure paper bin is supported for the printer, if function is called with no printer selected, return.
				if (numBins > 0)
				{
					ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPaperBin(_printPro._worker, out binCode));
					// PP_BinNum turns the driver's bin code into its list position, which is what
					// PaperBin holds.
					ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_BinNum(_printPro._worker, binCode, out binIndex));
				}

				return new PaperBin(_printPro._worker, binIndex);
			}
			set
			{
				if (value == null)
				{
					throw new System.ArgumentNullException("value");
				}
				int theCode = 0;
				// value.Id is a list position, so PP_BinID turns it back into the driver's bin
				// code before setting it.
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_BinID(_printPro._worker, value.Id, out theCode));
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetPaperBin(_printPro._worker, theCode));
			}
		}

		/// <summary>
		/// Gets a collection of paper bins supported by the printer.
		/// </summary>
		/// <value>A bin tray collection.</value>
		public PaperBinCollection PaperBins
		{
			get
			{
				// Builds a new collection on every read.
				return new PaperBinCollection(this._printPro._worker);
			}
		}

		/// <summary>
		/// Gets the port name to which the printer is connected; for example LPT1 or COM2.
		/// </summary>
		/// <value>The name of the port the printer is connected to.</value>
		public string PortName
		{
			get
			{
				string printerPort = "";
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPrinterPortName(_printPro._worker, out printerPort));
				return printerPort;
			}
		}

		/// <summary>
		/// Sets or retrieves the current print quality for the printer. 
		/// Get this property from the available quality methods of <see cref="AvailablePrintQualities"/> 
		/// or <see cref="PrintPro.CurrentPrintQualities"/>, or a built-in (<see cref="PrintQuality"/>) 
		/// </summary>
		/// <value>The quality of the print (<see cref="PrintQuality"/>).</value>
		/// <seealso cref="PrintPro.CurrentPrintQualities"/>
		/// <seealso cref="AvailablePrintQualities"/>
		/// <seealso cref="CurrentPrintQuality"/>
		public PrintQuality PrintQuality
		{
			get
			{
				int quality = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPrintQuality(_printPro._worker, out quality));
				return new PrintQuality(quality);
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}

				// The SDK takes the PrintQuality's internal value, which is either a built-in
				// constant or a driver-specific one.
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetPrintQuality(_printPro._worker, value.InternalValue));
			}
		}

		/// <summary>
		/// Determines the unit of measure to use when expressing sizes and positions for slicing the image into printed pages. 
		/// </summary>
		/// <value>The unit of measure.</value>
		public PrintingUnit PrintUnits
		{
			get
			{
				return this._printUnit;
			}
			// This affects only the measurement conversions in this class. The SDK keeps working
			// in twips, and no SDK call is made.
			set
			{
				this._printUnit = value;
			}
		}

		/// <summary>
		/// Retrieves the output resolution in pixels/inch. 
		/// </summary>
		/// <value>The resolution.</value>
		public System.Drawing.Size PrintResolution
		{
			get
			{
				int resX = 0;
				int resY = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetResX(_printPro._worker, out resX));
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetResY(_printPro._worker, out resY));
				return new System.Drawing.Size(resX, resY);
			}
		}

		/// <summary>
		/// Retrieves the height of the printable region on a physical page in height units. 
		/// </summary>
		/// <value>The height.</value>
		public float PrintHeight
		{
			get
			{
				float height = 0;
				// The printable height arrives in twips and is converted to the current
				// PrintUnits, the same as PaperHeight.
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetScaleHeight(_printPro._worker, out height));
				return FromTwipsY(height);
			}
		}

		/// <summary>
		/// Retrieves the width of the printable region on a physical page in width units. 
		/// </summary>
		/// <value>The width.</value>
		public float PrintWidth
		{
			get
			{
				float width = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetScaleWidth(_printPro._worker, out width));
				return FromTwipsX(width);
			}
		}

		/// <summary>
		/// Gets or sets the print range (<see cref="PrintRangeSelection"/>).
		/// </summary>
		/// <value>The print range selection mode.</value>
		public PrintRangeSelection RangeSelection
		{
			get
			{
				PrintRangeSelection option = PrintRangeSelection.NoSelection;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPdRange(_printPro._worker, out option));
				return option;
			}
		}

		/// <summary>
		/// Internal only. RangeSelection is read-only to callers, and the range is otherwise chosen
		/// through the print dialog.
		/// </summary>
		internal void SetRangeSelection(PrintRangeSelection selection)
		{
			ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetPdRange(_printPro._worker, selection));
		}

		/// <summary>
		/// Gets or sets the starting page number for printed output when the <see cref="RangeSelection"/> property is set to pages.
		/// </summary>
		/// <value>The starting page number for printed output when the <see cref="RangeSelection"/> property is set to pages.</value>
		public int RangeFrom
		{
			get
			{
				int rangeFrom = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPdFromPage(_printPro._worker, out rangeFrom));
				return rangeFrom;
			}
			set
			{
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetPdFromPage(_printPro._worker, value));
			}
		}

		/// <summary>
		/// Gets or sets the ending page number for printed output when the <see cref="RangeSelection"/> property is set to pages.
		/// </summary>
		/// <value>The ending page number for printed output when the <see cref="RangeSelection"/> property is set to pages.</value>
		public int RangeTo
		{
			get
			{
				int rangeTo = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetPdToPage(_printPro._worker, out rangeTo));
				return rangeTo;
			}
			set
			{
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetPdToPage(_printPro._worker, value));
			}
		}

		/// <summary>
		/// Gets or sets the resolution the printer should attempt to use when printing. A value of 0 tells the printer use its resolution for draft mode printing.
		/// </summary>
		public int RequestedDpi
		{
			get
			{
				int dpi = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetRequestedDpi(_printPro._worker, out dpi));
				return dpi;
			}
			set
			{
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetRequestedDpi(_printPro._worker, value));
			}
		}

		/// <summary>
		/// Allows the user to access a standard printer setup dialog box seen in many application programs. No parameters are taken. 
		/// </summary>
		public void SetupDialog()
		{
			int result = WorkerImports.PP_SetupDialog(_printPro._worker);
			// Cancelling the setup dialog is not an error. Every other result, including success,
			// is passed to ErrorHandler.
			if (result != SetupDlgCancelledError)	//OK or Error
			{
				ErrorHandler.HandleError(_printPro._worker, result);
			}
		}

		/// <summary>
		/// Gets or sets a value which which determines if TrueType fonts should be printed as text (if the printer can do so) or graphics.
		/// </summary>
		/// <value>The TrueType option (<see cref="TrueTypeOption"/>).</value>
		public TrueTypeOption TrueType
		{
			get
			{
				TrueTypeOption trueTypeOption = TrueTypeOption.PrintAsGraphics;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetTTOptions(_printPro._worker, out trueTypeOption));
				return trueTypeOption;
			}
			set
			{
				// The value is read back because the SDK can ignore a TrueType option without
				// returning an error.
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetTTOptions(_printPro._worker, value));
				//test to see if value was accepted or silently ignored by the SDK.
				TrueTypeOption tempValue = TrueTypeOption.PrintAsGraphics;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetTTOptions(_printPro._worker, out tempValue));
				if (value != tempValue)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInvalidValueError);
				}
			}
		}

		/// <summary>
		/// Returns the width of one printer pixel in twips. 
		/// </summary>
		/// <value>The width of one printer pixel in twips.</value>
		public float TwipsPerPixelX
		{
			get
			{
				float theValue = 0.0F;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetTwipsPerPixelX(_printPro._worker, out theValue));
				return theValue;
			}
		}

		/// <summary>
		/// Returns the height of one printer pixel in twips. 
		/// </summary>
		/// <value>The height of one printer pixel in twips.</value>
		public float TwipsPerPixelY
		{
			get
			{
				float theValue = 0.0F;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetTwipsPerPixelY(_printPro._worker, out theValue));
				return theValue;
			}
		}

		/// <summary>
		/// Gets or sets the percent of slicing used in this document, if the printed output is too small or too big to be legible. 
		/// </summary>
		/// <value>
		/// The document zoom level.
		/// </value>
		public int Zoom
		{
			get
			{
				int theZoom = 0;
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_GetZoom(_printPro._worker, out theZoom));
				return theZoom;
			}
			set
			{
				if (_inPrintJob)
				{
					ErrorHandler.HandleError(_printPro._worker, PrintProInPrintJobError);
				}
				ErrorHandler.HandleError(_printPro._worker, WorkerImports.PP_SetZoom(_printPro._worker, value));
			}
		}
		#endregion

		protected void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				// Only a PrintPro this object created is disposed. It is nulled so a second
				// Dispose call does nothing.
				if (this._ownPrintPro)
				{
					if (this._printPro != null)
					{
						this._printPro.Dispose();
						this._printPro = null;
					}
				}
			}
			_disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			// Resources are already released, so the finalizer need not run.
			GC.SuppressFinalize(this);
		}

		~Printer()
		{
			// The finalizer follows the same path as Dispose and releases the owned PrintPro if
			// Dispose was never called.
			Dispose(false);
		}
	}
}
