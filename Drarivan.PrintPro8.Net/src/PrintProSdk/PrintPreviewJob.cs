using System;
using System.Drawing;

namespace Drarivan.PrintProSdk {
	/// <summary>
	/// Represents a print preview print job.
	/// </summary>	
	public class PrintPreviewJob : PrintJob {		
		private bool endPageCalled = false;

		#region Consctructors
		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer.
		/// </summary>
		/// <param name="printer">The Printer to create the PrintPreviewJob for.</param>
        /// <remarks>
        /// Uses the scale PrintPreviewScale.Scale1to2
        /// </remarks>
		public PrintPreviewJob(Printer printer) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(null, printer, PrintPreviewScale.Scale1to2, null, false, null);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the specified Printer.
        /// </summary>
        /// <param name="printer">The Printer to create the PrintPreviewJob for.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
        /// <remarks>
        /// Uses the scale PrintPreviewScale.Scale1to2
        /// </remarks>
		public PrintPreviewJob(Printer printer, string name) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(null, printer, PrintPreviewScale.Scale1to2, null, false, name);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the specified Printer based on the settings in the PrintPro workspace.
        /// </summary>
        /// <param name="printer">The Printer to create the PrintPreviewJob for.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(Printer printer, bool useHardwareMargins) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(null, printer, PrintPreviewScale.Scale1to2, null, useHardwareMargins, null);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the specified Printer based on the settings in the PrintPro workspace.
        /// </summary>
        /// <param name="printer">The Printer to create the PrintPreviewJob for.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(Printer printer, bool useHardwareMargins, string name) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(null, printer, PrintPreviewScale.Scale1to2, null, useHardwareMargins, name);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the default Printer based on the settings in the specified PrintPro object.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		public PrintPreviewJob(PrintPro printProWorkspace) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, PrintPreviewScale.Scale1to2, null, false, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the default Printer based on the settings in the specified PrintPro object.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, PrintPreviewScale.Scale1to2, null, false, name);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the default Printer based on the settings in the specified PrintPro object.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, bool useHardwareMargins) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, PrintPreviewScale.Scale1to2, null, useHardwareMargins, null);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the default Printer based on the settings in the specified PrintPro object.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, bool useHardwareMargins, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, PrintPreviewScale.Scale1to2, null, useHardwareMargins, name);
		}
		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer based on the settings in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printer">The Printer to create the PrintPreviewJob for.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, PrintPreviewScale.Scale1to2, null, false, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer based on the settings in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printer">The Printer to create the PrintPreviewJob for.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, PrintPreviewScale.Scale1to2, null, false, name);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer based on the settings in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printer">The Printer to create the PrintPreviewJob for.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, bool useHardwareMargins) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, PrintPreviewScale.Scale1to2, null, useHardwareMargins, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer based on the settings in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printer">The Printer to create the PrintPreviewJob for.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, bool useHardwareMargins, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, PrintPreviewScale.Scale1to2, null, useHardwareMargins, name);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the default Printer based on the settings in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Icm imageColorManagement) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, PrintPreviewScale.Scale1to2, imageColorManagement, false, null);
		}
		
		/// <summary>
		/// Creates a PrintPreviewJob to the default Printer based on the settings in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Icm imageColorManagement, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, PrintPreviewScale.Scale1to2, imageColorManagement, false, name);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the default Printer based on the settings in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Icm imageColorManagement, bool useHardwareMargins) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, PrintPreviewScale.Scale1to2, imageColorManagement, useHardwareMargins, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the default Printer based on the settings in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Icm imageColorManagement, bool useHardwareMargins, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, PrintPreviewScale.Scale1to2, imageColorManagement, useHardwareMargins, name);
		}
        /// <summary>
        /// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object.
        /// </summary>
        /// <param name="printer">The Printer to use when calculating the document size.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		public PrintPreviewJob(Printer printer, Icm imageColorManagement) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(null, printer, PrintPreviewScale.Scale1to2, imageColorManagement, false, null);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object.
        /// </summary>
        /// <param name="printer">The Printer to use when calculating the document size.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(Printer printer, Icm imageColorManagement, string name) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(null, printer, PrintPreviewScale.Scale1to2, imageColorManagement, false, name);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object.
        /// </summary>
        /// <param name="printer">The Printer to use when calculating the document size.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(Printer printer, Icm imageColorManagement, bool useHardwareMargins) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(null, printer, PrintPreviewScale.Scale1to2, imageColorManagement, useHardwareMargins, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object.
		/// </summary>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(Printer printer, Icm imageColorManagement, bool useHardwareMargins, string name) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(null, printer, PrintPreviewScale.Scale1to2, imageColorManagement, useHardwareMargins, name);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object and the Printer and other settings are specified in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="printer">The Printer to use when calculating the document size.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, Icm imageColorManagement) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, PrintPreviewScale.Scale1to2, imageColorManagement, false, null);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object and the Printer and other settings are specified in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="printer">The Printer to use when calculating the document size.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, Icm imageColorManagement, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, PrintPreviewScale.Scale1to2, imageColorManagement, false, name);
		}

        /// <summary>
        /// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object and the Printer and other settings are specified in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="printer">The Printer to use when calculating the document size.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, Icm imageColorManagement, bool useHardwareMargins) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, PrintPreviewScale.Scale1to2, imageColorManagement, useHardwareMargins, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object and the Printer and other settings are specified in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, Icm imageColorManagement, bool useHardwareMargins, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, PrintPreviewScale.Scale1to2, imageColorManagement, useHardwareMargins, name);
		}
		/// <summary>
		/// Creates a PrintJob to the default Printer based on the settings in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, PrintPreviewScale printPreviewScale) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, printPreviewScale, null, false, null);
		}

        /// <summary>
        /// Creates a PrintJob to the default Printer based on the settings in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, PrintPreviewScale printPreviewScale, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, printPreviewScale, null, false, name);
		}

        /// <summary>
        /// Creates a PrintJob to the default Printer based on the settings in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, PrintPreviewScale printPreviewScale, bool useHardwareMargins) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, printPreviewScale, null, useHardwareMargins, null);
		}

        /// <summary>
        /// Creates a PrintJob to the default Printer based on the settings in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, PrintPreviewScale printPreviewScale, bool useHardwareMargins, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, printPreviewScale, null, useHardwareMargins, name);
		}
		
		/// <summary>
		/// Creates a PrintJob to the default Printer based on the settings in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, PrintPreviewScale printPreviewScale, Icm imageColorManagement) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, printPreviewScale, imageColorManagement, false, null);
		}

        /// <summary>
        /// Creates a PrintJob to the default Printer based on the settings in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, PrintPreviewScale printPreviewScale, Icm imageColorManagement, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, printPreviewScale, imageColorManagement, false, name);
		}

        /// <summary>
        /// Creates a PrintJob to the default Printer based on the settings in the PrintPro workspace.
        /// </summary>
        /// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
        /// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
        /// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
        /// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, PrintPreviewScale printPreviewScale, Icm imageColorManagement, bool useHardwareMargins) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, printPreviewScale, imageColorManagement, useHardwareMargins, null);
		}

		/// <summary>
		/// Creates a PrintJob to the default Printer based on the settings in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, PrintPreviewScale printPreviewScale, Icm imageColorManagement, bool useHardwareMargins, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, null, printPreviewScale, imageColorManagement, useHardwareMargins, name);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object and the Printer and other settings are specified in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, PrintPreviewScale printPreviewScale, Icm imageColorManagement, bool useHardwareMargins) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, printPreviewScale, imageColorManagement, useHardwareMargins, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object and the Printer and other settings are specified in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, PrintPreviewScale printPreviewScale, Icm imageColorManagement, bool useHardwareMargins, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, printPreviewScale, imageColorManagement, useHardwareMargins, name);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. The Printer and other settings are specified in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, PrintPreviewScale printPreviewScale, bool useHardwareMargins) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, printPreviewScale, null, useHardwareMargins, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. The Printer and other settings are specified in the PrintPro workspace.
		/// </summary>
		/// <param name="printProWorkspace">The PrintPro workspace to create the PrintPreviewJob for.</param>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(PrintPro printProWorkspace, Printer printer, PrintPreviewScale printPreviewScale, bool useHardwareMargins, string name) {
			if( printProWorkspace == null ) {
				throw new ArgumentNullException("printProWorkspace");
			}
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(printProWorkspace, printer, printPreviewScale, null, useHardwareMargins, name);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer.
		/// </summary>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		public PrintPreviewJob(Printer printer, PrintPreviewScale printPreviewScale) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(null, printer, printPreviewScale, null, false, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer.
		/// </summary>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(Printer printer, PrintPreviewScale printPreviewScale, string name) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(null, printer, printPreviewScale, null, false, name);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer.
		/// </summary>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(Printer printer, PrintPreviewScale printPreviewScale, bool useHardwareMargins) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(null, printer, printPreviewScale, null, useHardwareMargins, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer.
		/// </summary>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(Printer printer, PrintPreviewScale printPreviewScale, bool useHardwareMargins, string name) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			PrintPreviewJobConstructor(null, printer, printPreviewScale, null, useHardwareMargins, name);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object.
		/// </summary>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		public PrintPreviewJob(Printer printer, PrintPreviewScale printPreviewScale, Icm imageColorManagement) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(null, printer, printPreviewScale, imageColorManagement, false, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object.
		/// </summary>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(Printer printer, PrintPreviewScale printPreviewScale, Icm imageColorManagement, string name) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(null, printer, printPreviewScale, imageColorManagement, false, name);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object.
		/// </summary>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		public PrintPreviewJob(Printer printer, PrintPreviewScale printPreviewScale, Icm imageColorManagement, bool useHardwareMargins) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(null, printer, printPreviewScale, imageColorManagement, useHardwareMargins, null);
		}

		/// <summary>
		/// Creates a PrintPreviewJob to the specified Printer. Where the font and image color settings are specified in the Icm object.
		/// </summary>
		/// <param name="printer">The Printer to use when calculating the document size.</param>
		/// <param name="printPreviewScale">Initial print preview scale, Scale1to1, Scale1to2, Scale1To4, Scale1To8, Scale1To16, OnePage, TwoPages, or FourPages. Default is Scale1to2.</param>
		/// <param name="imageColorManagement">The Icm object with print job specific settings.</param>
		/// <param name="useHardwareMargins">Specify whether these this PrintJob should use the hardware margins of the paper.</param>
		/// <param name="name">The name of the document shown in the print queue</param>
		public PrintPreviewJob(Printer printer, PrintPreviewScale printPreviewScale, Icm imageColorManagement, bool useHardwareMargins, string name) {
			if( printer == null ) {
				throw new ArgumentNullException("printer");
			}
			if( imageColorManagement == null ) {
				throw new ArgumentNullException("imageColorManagement");
			}
			PrintPreviewJobConstructor(null, printer, printPreviewScale, imageColorManagement, useHardwareMargins, name);
		}

		/// <summary>
		/// Every public constructor funnels here after its own null checks, so this helper itself
		/// trusts only that a null printer means "pick one from the workspace". A passed printer is
		/// copied rather than used directly, and the job owns whichever Printer it ends up with, so
		/// changes made during the job never touch the caller's object.
		/// </summary>
		private void PrintPreviewJobConstructor(PrintPro printProWorkspace, Printer printer, PrintPreviewScale printPreviewScale, Icm imageColorManagement, bool useHardwareMargins, string name) {
			if( printer == null ) {
				_Printer = Printer.SelectPrinter(printProWorkspace);
				_ownPrinter = true;
				_PrintPro = _Printer._printPro;
			} else if( !printer.IsFilePrinter ) {
				_Printer = Printer.CopyPrinter(printer);
				_ownPrinter = true;
				_PrintPro = _Printer._printPro;
			} else {
				// A file printer is rejected because a preview job renders pages to images, not to
				// a file, and the check runs before any worker state is changed.
				throw new ArgumentException(Resources.CannotCreatePrintPreviewJobFromFilePrinter);
			}
			// The printer is marked as busy before any worker setting is applied, so nothing else
			// can reconfigure it while the job is being set up.
			_Printer.SetInPrintJob(true);

			try {
				if( imageColorManagement == null ) {
					// With no Icm given, a fresh one is built from the worker's current settings. With
					// one given, the copy is pushed back into the worker so its values take effect for
					// this job.
					_Icm = new Icm(_PrintPro._worker, true);
				} else {
					_Icm = new Icm(imageColorManagement, true);
					_Icm.SetAllIcmValues(_PrintPro._worker);
				}

				// The scale must be set before StartNewPrint starts the preview, since it shapes the
				// preview pages that follow. An error here or below disposes the printer, which was
				// already marked busy, and throws out of the constructor.
				ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_SetPrintPreviewScale(_PrintPro._worker, printPreviewScale));
				// Hardware margins are only switched on, never off, so a worker left with them on
				// keeps them when false is passed.
				if( useHardwareMargins ) {
					ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_SetHardwareMargin(_PrintPro._worker, true));
				}
				// A null name leaves the worker's document name as it was, while an empty string is
				// still sent.
				if( name != null ) {
					ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_SetDocName(_PrintPro._worker, name));
				}
				// Starting the preview is the last step, so every setting above is in place before the
				// first page begins.
				StartNewPrint();
			} catch {
				_Printer.Dispose();
				throw;
			}
		}
		#endregion Constructor

		/// <summary>
		/// Called at job start; the preview-only flag is set before the preview starts so output
		/// goes only to the preview and not to paper.
		/// </summary>
		internal override void StartNewPrint() {
			// A fresh page has not been ended yet, so the page getters must end it before reading
			// it back.
			endPageCalled = false;
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_SetPrintPreviewOnly(_PrintPro._worker, true));
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_StartPrintPreview(_PrintPro._worker));
		}

		/// <summary>
		/// A page change ends the current preview page, moves to the next page and starts the
		/// preview again, in that order. Starting the new page before ending the old one would
		/// break the worker's page sequence.
		/// </summary>
		internal override void StartNewPrintPage() {
			endPageCalled = false;
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_EndPrintPreview(_PrintPro._worker));
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_NewPage(_PrintPro._worker));
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_StartPrintPreview(_PrintPro._worker));
		}

		/// <summary>
		/// Finishes the PrintPreviewJob and releases the memory resources used.
		/// </summary>
		public override void Finish() {
			// A second Finish call throws instead of ending the preview twice.
			if( !_PrintJobFinished ) {
				int result = WorkerImports.PP_EndPrintPreview(_PrintPro._worker);
				// The end-preview call may already have been made by a page getter, so 5024 is
				// accepted here along with 0 as a normal finish. Any other nonzero result is
				// raised as an error, but the job is still marked finished only if HandleError
				// returns.
				if( result != 5024 && result != 0 ) {
					ErrorHandler.HandleError(_PrintPro._worker, result);
				}
				_PrintJobFinished = true;
				// Setting this stops later page getters from calling end-preview again after the
				// job is finished.
				endPageCalled = true;
			} else {
				throw GetPrintJobFinishedException();
			}
		}

		/// <summary>
		/// Gets the device-independent bitmap representing the print preview image of the specified page.
		/// </summary>
		/// <param name="page">The page number starting at one of the print preview image to get.</param>
		/// <returns>The handle to the device-independent bitmap representing the print preview image of the specified page.</returns>
		public IntPtr GetPrintPreviewDib(int page) {
			// Only the page still being drawn needs ending; earlier pages were already ended by
			// StartNewPrintPage. The flag makes sure this happens at most once per page.
			if( page == Page && !endPageCalled ) {
				// We are trying to get the current page so we must call PP_EndPrintPreview on
				// the current page to prevent an invalid call to PP_GetPrintPreview.
				ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_EndPrintPreview(_PrintPro._worker));
				endPageCalled = true;
			}
			// The page must be selected first, because the DIB call returns the image of whichever
			// page the worker has selected.
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_GetPrintPreview(_PrintPro._worker, page));
			IntPtr handle = IntPtr.Zero;
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_GetPrintPreviewDib(_PrintPro._worker, out handle));
			// The raw handle goes to the caller, who must release it, since nothing here frees it.
			// It can be IntPtr.Zero if the worker returned none.
			return handle;
		}

		/// <summary>
		/// Gets an Image of the print preview image at the specified page.
		/// </summary>
		/// <param name="page">The page number starting at one of the print preview image to get.</param>
		/// <returns>An Image of the print preview image at the specified page.</returns>
		public Image GetPrintPreviewImage(int page) {
			// This follows the same rule as GetPrintPreviewDib: the live page is ended once before
			// it is read.
			if( page == Page && !endPageCalled ) {
				// We are trying to get the current page so we must call PP_EndPrintPreview on
				// the current page to prevent an invalid call to PP_GetPrintPreview.
				ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_EndPrintPreview(_PrintPro._worker));
				endPageCalled = true;
			}
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_GetPrintPreview(_PrintPro._worker, page));
			IntPtr handle = IntPtr.Zero;
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_GetPrintPreviewDdb(_PrintPro._worker, out handle));
			// A zero handle from the worker gives null instead of an exception, so callers must
			// check for null.
			if( handle == IntPtr.Zero ) {
				return null;
			} else {
				// FromHbitmap copies the bitmap into a new GDI+ Image, and the native DDB handle
				// is not released here.
				return Image.FromHbitmap(handle);
			}
		}

		/// <summary>
		/// Gets a Bitmap of the print preview image at the specified page.
		/// </summary>
		/// <param name="page">The page number starting at one of the print preview image to get.</param>
		/// <returns>A Bitmap of the print preview image at the specified page.</returns>
		public Bitmap GetPrintPreviewBitmap(int page) {
			// This follows the same rule as GetPrintPreviewDib: the live page is ended once before
			// it is read.
			if( page == Page && !endPageCalled ) {
				// We are trying to get the current page so we must call PP_EndPrintPreview on
				// the current page to prevent an invalid call to PP_GetPrintPreview.
				ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_EndPrintPreview(_PrintPro._worker));
				endPageCalled = true;
			}
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_GetPrintPreview(_PrintPro._worker, page));
			IntPtr handle = IntPtr.Zero;
			ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_GetPrintPreviewDdb(_PrintPro._worker, out handle));
			// A zero handle gives null, as in GetPrintPreviewImage.
			if( handle == IntPtr.Zero ) {
				return null;
			} else {
				// The returned Bitmap is a copy, and the native handle is left as it is.
				return Bitmap.FromHbitmap(handle);
			}
		}

		/// <summary>
		/// Gets a Graphics for the PrintJob.
		/// </summary>
		/// <returns>A Graphics for the PrintJob.</returns>
		public override Graphics GetGraphics() {
			// A drawing surface is handed out only while the job runs; after Finish this throws
			// instead.
			if( !_PrintJobFinished ) {
				IntPtr handle = IntPtr.Zero;
				// The Graphics wraps the worker's metafile DC, so drawing lands on the current
				// preview page. The caller should dispose it before the page changes.
				ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_GethMetaDC(_PrintPro._worker, out handle));
				if( handle == IntPtr.Zero ) {
					return null;
				} else {
					return Graphics.FromHdc(handle);
				}
			} else {
				throw GetPrintJobFinishedException();
			}
		}
		
		#region Properties
		/// <summary>
		/// Gets or sets the print preview scale of the PrintPreviewJob.
		/// </summary>
		public PrintPreviewScale PrintPreviewScale {
			get {
				// The initial value only fills the out parameter; the worker's answer replaces it,
				// and any error throws before it is returned.
				PrintPreviewScale scale = PrintPreviewScale.Scale1to2;
				ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_GetPrintPreviewScale(_PrintPro._worker, out scale));
				return scale;
			}
			set {
				// Setting the scale is passed straight to the worker with no check that the job is
				// still running.
				ErrorHandler.HandleError(_PrintPro._worker, WorkerImports.PP_SetPrintPreviewScale(_PrintPro._worker, value));
			}
		}
		#endregion Properties
	}
}
