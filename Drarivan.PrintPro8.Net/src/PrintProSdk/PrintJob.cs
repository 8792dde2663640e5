using System;
using System.Drawing;

namespace Drarivan.PrintProSdk
{
/// <summary>Represents the output of a single print job.</summary>
/// <remarks>
/// <p class="Notes">Drarivan.PrintProSdk.PrintJob is used by creating an
/// instance of Drarivan.PrintProSdk.PrintJob and using its methods to print to
/// its associated Printer Object. Drarivan.PrintProSdk.PrintJob is used
/// internally by Drarivan.PrintProSdk.Printer to print to all
/// physical printers and print files.</p></remarks>  
/// <seealso cref="Drarivan.PrintProSdk.Printer" />

public class PrintJob : IDisposable
{				
	/// <summary>
	/// This is the printer the job selected or copied. The job owns it, disposes it in Dispose and
	/// then sets it to null.
	/// </summary>
	internal Printer _Printer = null;
	internal bool _ownPrinter;

	/// <summary>
	/// This is taken from _Printer at construction and disposed together with the job.
	/// </summary>
	internal PrintPro _PrintPro = null;
	/// <summary>
	/// This is set once Dispose has disposed _PrintPro, so a later Dispose neither finishes the
	/// document nor disposes the PrintPro again.
	/// </summary>
	internal bool _PrintProDisposed = false;

	
	/// <summary>
	/// This is set by Finish and Kill. Every printing member checks it and throws
	/// InvalidOperationException once it is true.
	/// </summary>
	internal bool _PrintJobFinished = false; 

	internal Icm _Icm;

	/// <summary>
	/// This leaves every field at its default: no printer, no PrintPro and no started document.
	/// Members that use _PrintPro need it set before they are called, while Dispose copes with it
	/// being null.
	/// </summary>
	internal PrintJob ()
	{
	}

	/// <overloads>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>.</overloads>
	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the default printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor uses default designations to set the values of the printer. Default
	/// designations are: application default printer on Windows or Mac OS. The first printer if there is no
	/// default printer on Windows or Linux.</p>
	/// <p class="Notes">This constructor causes the designer to Lock the printer for the calling application, preventing
	/// other applications from using the default printer.</p>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace)
	{
		// The workspace is used to select the printer, so it must be given.
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		this.PrintJobConstructor (printProWorkspace, null, null, false, null);
	}
	
	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the default printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="useHardwareMargins"></param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor uses default designations to set the values of the printer. Default
	/// designations are: application default printer on Windows or Mac OS. The first printer if there is no
	/// default printer on Windows or Linux.</p>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">This constructor causes the designer to Lock the printer for the calling application, preventing
	/// other applications from using the default printer.</p>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, bool useHardwareMargins)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		this.PrintJobConstructor (printProWorkspace, null, null, useHardwareMargins, null);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the default printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="imageColorManagement">Initialized Image Color Management Object
	/// (<see cref="Drarivan.PrintProSdk.Icm"/>).</param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor uses default designations to set the values of the printer. Default
	/// designations are: application default printer on Windows or Mac OS. The first printer if there is no
	/// default printer on Windows or Linux.</p>
	/// <p class="Notes">This constructor causes the designer to Lock the printer for the calling application, preventing
	/// other applications from using the default printer.</p>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Icm imageColorManagement)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (printProWorkspace, null, imageColorManagement, false, null);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the default printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro">PrintPro</see>.</param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor uses default designations to set the values of the printer. Default
	/// designations are: application default printer on Windows or Mac OS. The first printer if there is no
	/// default printer on Windows or Linux.</p>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor causes the designer to Lock the printer for the calling application, preventing
	/// other applications from using the default printer.</p>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, string name)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		this.PrintJobConstructor (printProWorkspace, null, null, false, name);
		
	}
	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the default printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/></param>
	/// <param name="imageColorManagement">Initialized Image Color Management Object
	/// (<see cref="Drarivan.PrintProSdk.Icm"/>).</param>
	/// <param name="useHardwareMargins"></param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor uses default designations to set the values of the printer. Default
	/// designations are: application default printer on Windows or Mac OS. The first printer if there is no
	/// default printer on Windows or Linux.</p>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">This constructor causes the designer to Lock the printer for the calling application, preventing
	/// other applications from using the default printer.</p>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Icm imageColorManagement, bool useHardwareMargins)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (printProWorkspace, null, imageColorManagement, useHardwareMargins, null);
		
	}
	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the default printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="imageColorManagement">Initialized Image Color Management Object
	/// (<see cref="Drarivan.PrintProSdk.Icm"/>).</param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor uses default designations to set the values of the printer. Default
	/// designations are: application default printer on Windows or Mac OS. The first printer if there is no
	/// default printer on Windows or Linux.</p>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor causes the designer to Lock the printer for the calling application, preventing
	/// other applications from using the default printer.</p>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Icm imageColorManagement, string name)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (printProWorkspace, null, imageColorManagement, false, name);
		
	}
	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the default printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="useHardwareMargins"></param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor uses default designations to set the values of the printer. Default
	/// designations are: application default printer on Windows or Mac OS. The first printer if there is no
	/// default printer on Windows or Linux.</p>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor causes the designer to Lock the printer for the calling application, preventing
	/// other applications from using the default printer.</p>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, bool useHardwareMargins, string name)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		this.PrintJobConstructor (printProWorkspace, null, null, useHardwareMargins, name);
		
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the default printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="imageColorManagement">Initialized Image Color Management Object
	/// (<see cref="Drarivan.PrintProSdk.Icm"/>).</param>
	/// <param name="useHardwareMargins"></param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor uses default designations to set the values of the printer. Default
	/// designations are: application default printer on Windows or Mac OS. The first printer if there is no
	/// default printer on Windows or Linux.</p>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor causes the designer to Lock the printer for the calling application, preventing
	/// other applications from using the default printer.</p>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Icm imageColorManagement,
			bool useHardwareMargins, string name)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (printProWorkspace, null, imageColorManagement,
			useHardwareMargins, name);
	}


	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the specified printer.</summary>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (Printer printer)
	{
		if (printer == null)
			throw new ArgumentNullException ("printer");
		this.PrintJobConstructor (null, printer, null, false, null);
	}


	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the specified printer.</summary>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="useHardwareMargins"></param>
	///
	/// <remarks>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (Printer printer, bool useHardwareMargins)
	{
		if (printer == null)
			throw new ArgumentNullException ("printer");
		this.PrintJobConstructor (null, printer, null, useHardwareMargins, null);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the specified printer.</summary>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="imageColorManagement">Initialized Image Color Management Object
	/// (<see cref="Drarivan.PrintProSdk.Icm"/>).</param>
	///
	/// <remarks>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (Printer printer, Icm imageColorManagement)
	{
		if (printer == null)
			throw new ArgumentNullException ("printer");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (null, printer, imageColorManagement, false, null);
	}


	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the specified printer.</summary>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (Printer printer, string name)
	{
		if (printer == null)
			throw new ArgumentNullException ("printer");
		// Only this overload rejects a null name. The others pass null on, and then no document
		// name is sent.
		if (name == null)
			throw new ArgumentNullException ("name");
		this.PrintJobConstructor (null, printer, null, false, name);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the specified printer.</summary>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="imageColorManagement">Initialized Image Color Management Object
	/// (<see cref="Drarivan.PrintProSdk.Icm"/>).</param>
	/// <param name="useHardwareMargins"></param>
	///
	/// <remarks>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (Printer printer, Icm imageColorManagement, bool useHardwareMargins)
	{
		if (printer == null)
			throw new ArgumentNullException ("printer");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (null, printer, imageColorManagement, useHardwareMargins, null);
	}
	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the specified printer.</summary>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="imageColorManagement">Initialized Image Color Management Object
	/// (<see cref="Drarivan.PrintProSdk.Icm"/>).</param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (Printer printer, Icm imageColorManagement, string name)
	{
		if (printer == null)
			throw new ArgumentNullException ("printer");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (null, printer, imageColorManagement, false, name);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the specified printer.</summary>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="useHardwareMargins"></param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor causes the designer to Lock the printer for the calling application, preventing
	/// other applications from using the default printer.</p>
	/// <p class="Note">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (Printer printer, bool useHardwareMargins, string name)
	{
		if (printer == null)
			throw new ArgumentNullException ("printer");
		this.PrintJobConstructor (null, printer, null, useHardwareMargins, name);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// associated with the specified printer.</summary>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="imageColorManagement">Initialized Image Color Management Object
	/// (<see cref="Drarivan.PrintProSdk.Icm"/>).</param>
	/// <param name="useHardwareMargins"></param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor should be used if you wish to print to a non-default printer. Use
	/// Drarivan.PrintProSDK.Designer.SelectPrinter to obtain Drarivan.PrintProSDK.Printer object that represents
	/// the selected printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (Printer printer, Icm imageColorManagement, bool useHardwareMargins, string name)
	{
		if (printer == null)
			throw new ArgumentNullException ("printer");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (null, printer, imageColorManagement, useHardwareMargins, name);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// that uses the settings from the specified printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor should be used to print to a print file. Use
	/// Drarivan.PrintProSDK.Designer.NewPrintFilePrinter to obtain Drarivan.PrintProSDK.Printer object that
	/// represents a print file printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Printer printer)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (printer == null)
			throw new ArgumentNullException ("printer");
		// With both given, the job's PrintPro comes from the copied printer; the workspace only
		// passes the null check.
		this.PrintJobConstructor (printProWorkspace, printer, null, false, null);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// that uses the settings from the specified printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/></param>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/></param>
	/// <param name="useHardwareMargins"></param>
	///
	/// <remarks>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">This constructor should be used to print to a print file. Use
	/// Drarivan.PrintProSDK.Designer.NewPrintFilePrinter to obtain Drarivan.PrintProSDK.Printer object that
	/// represents a print file printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Printer printer, bool useHardwareMargins)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (printer == null)
			throw new ArgumentNullException ("printer");
		this.PrintJobConstructor (printProWorkspace, printer, null, useHardwareMargins, null);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// that uses the settings from the specified printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="imageColorManagement">Initialized Image Color Management Object
	/// (<see cref="Drarivan.PrintProSdk.Icm"/>).</param>
	///
	/// <remarks>
	/// <p class="Notes">This constructor should be used to print to a print file. Use
	/// Drarivan.PrintProSDK.Designer.NewPrintFilePrinter to obtain Drarivan.PrintProSDK.Printer object that
	/// represents a print file printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Printer printer, Icm imageColorManagement)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (printer == null)
			throw new ArgumentNullException ("printer");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (printProWorkspace, printer, imageColorManagement, false, null);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// that uses the settings from the specified printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor should be used to print to a print file. Use
	/// Drarivan.PrintProSDK.Designer.NewPrintFilePrinter to obtain Drarivan.PrintProSDK.Printer object that
	/// represents a print file printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Printer printer, string name)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (printer == null)
			throw new ArgumentNullException ("printer");
		this.PrintJobConstructor (printProWorkspace, printer, null, false, name);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// that uses the settings from the specified printer.</summary>
	/// <param name="printProWorkspace"><see cref="Drarivan.PrintProSdk.PrintPro"/>
	/// Object.</param>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="imageColorManagement">Image Color Managment Object that
	/// will be used to print images.</param>
	/// <param name="useHardwareMargins"></param>
	///
	/// <remarks>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">This constructor should be used to print to a print file. Use
	/// Drarivan.PrintProSDK.Designer.NewPrintFilePrinter to obtain Drarivan.PrintProSDK.Printer object that
	/// represents a print file printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Printer printer, Icm imageColorManagement, bool useHardwareMargins)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (printer == null)
			throw new ArgumentNullException ("printer");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (printProWorkspace, printer, imageColorManagement, useHardwareMargins, null);
	}


	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// that uses the settings from the specified printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="useHardwareMargins"></param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">If set to True designer and printjob will use the Printers Hardware Margins when printing.</p>
	/// <p class="Notes">This constructor should be used to print to a print file. Use
	/// Drarivan.PrintProSDK.Designer.NewPrintFilePrinter to obtain Drarivan.PrintProSDK.Printer object that
	/// represents a print file printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Printer printer, bool useHardwareMargins, string name)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (printer == null)
			throw new ArgumentNullException ("printer");
		this.PrintJobConstructor (printProWorkspace, printer, null, useHardwareMargins, name);
	}

	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// that uses the settings from the specified printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="imageColorManagement">Image Color Managment Object that
	/// will be used to print images.</param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor should be used to print to a print file. Use
	/// Drarivan.PrintProSDK.Designer.NewPrintFilePrinter to obtain Drarivan.PrintProSDK.Printer object that
	/// represents a print file printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Printer printer, Icm imageColorManagement, string name)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (printer == null)
			throw new ArgumentNullException ("printer");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (printProWorkspace, printer, imageColorManagement, false, name);
	}


	/// <summary>Creates a new instance of <see cref="Drarivan.PrintProSdk.PrintJob"/>
	/// that uses the settings from the specified printer.</summary>
	/// <param name="printProWorkspace">An initialized instance of
	/// <see cref="Drarivan.PrintProSdk.PrintPro"/>.</param>
	/// <param name="printer">An intialized instance of
	/// <see cref="Drarivan.PrintProSdk.Printer"/>.</param>
	/// <param name="imageColorManagement">Image Color Managment Object that
	/// will be used to print images.</param>
	/// <param name="useHardwareMargins"></param>
	/// <param name="name">Identifies the name of the print job.</param>
	///
	/// <remarks>
	/// <p class="Notes">The <paramref name="name" /> determines how the print job appears to the Print Manager.</p>
	/// <p class="Notes">This constructor should be used to print to a print file. Use
	/// Drarivan.PrintProSDK.Designer.NewPrintFilePrinter to obtain Drarivan.PrintProSDK.Printer object that
	/// represents a print file printer, then call the appropriate constructor to create a new instance of
	/// Drarivan.PrintProSDK.PrintJob.</p></remarks>
	public PrintJob (PrintPro printProWorkspace, Printer printer,
			Icm imageColorManagement, bool useHardwareMargins, string name)
	{
		if (printProWorkspace == null)
			throw new ArgumentNullException ("printProWorkspace");
		if (printer == null)
			throw new ArgumentNullException ("printer");
		if (imageColorManagement == null)
			throw new ArgumentNullException ("imageColorManagement");
		this.PrintJobConstructor (printProWorkspace, printer, imageColorManagement, useHardwareMargins, name);
	}

	/// <summary>
	/// Shared body of every public constructor. With no printer it selects one through the
	/// workspace. With a printer it holds what Printer.CopyPrinter returns, not the caller's
	/// object, and all later state changes and the final Dispose go to that held printer.
	/// </summary>
	private void PrintJobConstructor (PrintPro printProWorkspace, Printer printer, Icm imageColorManagement, bool useHardwareMargins, string name)
	{
		if (printer == null)
		{
			this._Printer = Printer.SelectPrinter (printProWorkspace);
			this._ownPrinter = true;
			// The job's PrintPro always comes from the held printer. It is never taken straight
			// from the workspace argument.
			this._PrintPro = this._Printer._printPro;
		}
		else
		{
			this._Printer = Printer.CopyPrinter (printer);
			// Both paths set ownership, so Dispose always disposes the held printer.
			this._ownPrinter = true;
			this._PrintPro = this._Printer._printPro;
		}

		// The printer is marked as in a print job before any job setting is sent to the worker.
		this._Printer.SetInPrintJob (true);

		try
		{
			// Without a caller Icm the job makes a fresh one on the worker. With one, it builds its
			// own Icm from it and then pushes all of that Icm's values to the worker, so the Icm
			// property never returns the caller's instance.
			if (imageColorManagement == null)
				this._Icm = new Icm (this._PrintPro._worker, true);
			else
			{
				this._Icm = new Icm (imageColorManagement, true);
				this._Icm.SetAllIcmValues (this._PrintPro._worker);
			}

			// Only true is sent. With false the worker's hardware-margin setting is left as it is.
			if (useHardwareMargins)
				ErrorHandler.HandleError (_PrintPro._worker, WorkerImports.PP_SetHardwareMargin (this._PrintPro._worker, true));
			
			// A null name sends nothing, so the worker keeps whatever document name it already has.
			if (name != null)
				ErrorHandler.HandleError (_PrintPro._worker, WorkerImports.PP_SetDocName (_PrintPro._worker, name));

			// This must stay last, so the hardware margin and document name are sent before the
			// document is started.
			this.StartNewPrint ();
		}
		catch
		{
			// No job reaches the caller to dispose, so the printer held above is disposed here.
			this._Printer.Dispose ();
			throw;
		}
	}
		
	/// <summary>
	/// This is virtual and reached from the constructors, so an override runs before the body of a
	/// derived constructor.
	/// </summary>
	internal virtual void StartNewPrint()
	{
		ErrorHandler.HandleError (_PrintPro._worker, WorkerImports.PP_StartPrintDoc (_PrintPro._worker));
	}

	internal virtual void StartNewPrintPage()
	{
		ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_NewPage (this._PrintPro._worker));
	}
	
	/// <summary>
	/// This runs only when Dispose() was never called, because Dispose() suppresses finalization.
	/// An error ending the document has no caller to reach here, and on the finalizer thread it
	/// would end the process, so it is dropped.
	/// </summary>
	~PrintJob()
	{
		try
		{
			this.Dispose (false);
		}
		catch (PrintProException)
		{
		}
	}

	/// <value>Returns an instance of <see cref="Drarivan.PrintProSdk.Printer"/>,
	/// which represents the printer used by this print job.</value>
	public Printer Printer
	{
		get
		{
			return this._Printer;
		}
	}

	/// <value>An instance of <see cref="Drarivan.PrintProSdk.Icm"/>, which is
	/// color collection of meta functions used in coloring calibration.</value>
	public Icm Icm
	{
		get
		{
			return this._Icm;
		}
	}

	/// <summary>Finishes the print job by sending the final print page.
	/// </summary>
	public virtual void Finish ()
	{
		// A second call throws InvalidOperationException rather than ending the document twice.
		if (!_PrintJobFinished)
		{
			// The flag is set before the error is handled. A failing end therefore still leaves
			// the job finished, and Dispose will not try to end it again.
			int error = WorkerImports.PP_EndPrintDoc (_PrintPro._worker);
			_PrintJobFinished = true;		
			ErrorHandler.HandleError (_PrintPro._worker, error);
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <summary>Kills the print job, aborting printing.</summary>
	/// <remarks>
	/// <p class="Note">Once this method is called, the <see cref="Drarivan.PrintProSdk.Printer"/>
	/// object will be locked until it is disposed.</p></remarks>
	public void Kill ()
	{
		// After a kill the job counts as finished, so Dispose does not call Finish on it.
		if (!_PrintJobFinished)
		{
			ErrorHandler.HandleError (_PrintPro._worker, WorkerImports.PP_KillPrintDoc (_PrintPro._worker));
			_PrintJobFinished = true;
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <summary>
	/// The exception is returned rather than thrown, so each caller's own throw statement is where
	/// the stack trace starts.
	/// </summary>
	internal System.InvalidOperationException GetPrintJobFinishedException ()
	{
		return new System.InvalidOperationException ("Cannot perform additional printing operations on a print job after it has finished.");
	}

	/// <summary>Signals the end of the current printed page and begins a new one.
	/// </summary>
	public void NewPage ()
	{
		if (!_PrintJobFinished)
		{
			// Pages can be added only until Finish or Kill has run.
			this.StartNewPrintPage();	
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <value>Gets or sets a value indicating whether the contents of this
	/// print job can go into the hardware margin. </value>
	/// <remarks>
	/// <p class="Notes">If U and V are set to 0, and this property is <B>false</B>, then the printer
	/// will prevent the contents of the print job from going into the hardware margins of the selected printer
	/// by adjusting U and V to compensate.</p>
	/// <p class="Note">Hardware margins are the region at the edge of a printer that cannot be printed on.</p></remarks>
	public bool UseHardwareMargins
	{
		get
		{
			bool hardwareMargin = false;
			// The value is read from the worker on each get, so it reflects the constructor's
			// setting and any later set.
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GetHardwareMargin (this._PrintPro._worker, out hardwareMargin));
			return hardwareMargin;
		}
		set
		{
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SetHardwareMargin (this._PrintPro._worker, value));
		}
	}

	/// <value>Gets or sets the offset from the bottom printing margin. </value>
	/// <remarks>
	/// <p class="Note">If this value is larger than the <see cref="Drarivan.PrintProSdk.Printer.PaperHeight">Printer.PaperHeight</see>
	/// and <see cref="Drarivan.PrintProSdk.Printer.TopMargin">Printer.TopMargin</see>
	/// the <see cref="Drarivan.PrintProSdk.Printer.PrintHeight">Printer.PrintHeight</see>
	/// is set to the <see cref="Drarivan.PrintProSdk.Printer.PaperHeight">Printer.PaperHeight</see> minus the
	/// total of the <see cref="Drarivan.PrintProSdk.Printer.TopMargin">Printer.TopMargin</see>
	/// and this value.</p></remarks>
	public float BottomMargin
	{
		get
		{
			float twipsMargin = 0;
			// Top and bottom margins go through the printer's Y conversions on get and on set, so
			// a value read back is in the same units as one that was set.
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GetBMargin (this._PrintPro._worker, out twipsMargin));
			return this._Printer.FromTwipsY (twipsMargin);
		}
		set
		{
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SetBMargin (this._PrintPro._worker, this._Printer.ToTwipsY (value)));
		}
	}

	/// <value>Gets or sets the offset from the top printing margin. </value>
	/// <remarks>
	/// <p class="Note">If this value is larger than the <see cref="Drarivan.PrintProSdk.Printer.PaperHeight">Printer.PaperHeight</see>
	/// and <see cref="Drarivan.PrintProSdk.Printer.BottomMargin">Printer.BottomMargin</see>
	/// the <see cref="Drarivan.PrintProSdk.Printer.PrintHeight">Printer.PrintHeight</see>
	/// is set to the <see cref="Drarivan.PrintProSdk.Printer.PaperHeight">Printer.PaperHeight</see>
	/// minus the total of the <see cref="Drarivan.PrintProSdk.Printer.BottomMargin">Printer.BottomMargin</see>
	/// and this value.</p></remarks>
	public float TopMargin
	{
		get
		{
			float twipsMargin = 0;
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GetTMargin (this._PrintPro._worker, out twipsMargin));
			return this._Printer.FromTwipsY (twipsMargin);
		}
		set
		{
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SetTMargin (this._PrintPro._worker, this._Printer.ToTwipsY (value)));
		}
	}

	/// <value>Gets or sets the offset from the left printing margin. </value>
	/// <remarks>
	/// <p class="Note">If this value is larger than the <see cref="Drarivan.PrintProSdk.Printer.PaperWidth">Printer.PaperWidth</see>
	/// and <see cref="Drarivan.PrintProSdk.Printer.RightMargin">Printer.RightMargin</see>
	/// the <see cref="Drarivan.PrintProSdk.Printer.PrintWidth">Printer.PrintWidth</see>
	/// is set to the <see cref="Drarivan.PrintProSdk.Printer.PaperWidth">Printer.PaperWidth</see>
	/// minus the total of the <see cref="Drarivan.PrintProSdk.Printer.RightMargin">Printer.RightMargin</see>
	/// and this value.</p></remarks>
	public float LeftMargin
	{
		get
		{
			float twipsMargin = 0;
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GetLmargin (this._PrintPro._worker, out twipsMargin));
			// The left margin uses the X conversions, where top and bottom use the Y ones.
			return this._Printer.FromTwipsX (twipsMargin);
		}
		set
		{
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SetLmargin (this._PrintPro._worker, this._Printer.ToTwipsX (value)));
		}
	}

	/// <value>Gets the width of the printable area of the page (in device pixels). </value>
	public float PrintWidth
	{
		get
		{
			// This comes from the job's printer, not from the worker directly.
			return this._Printer.PrintWidth;
		}
	}

	/// <value>Gets the height of the printable area of the page (in device pixels). </value>
	public float PrintHeight
	{
		get
		{
			return this._Printer.PrintHeight;
		}
	}

	/// <value>Gets the width of the paper. </value>
	public float PaperWidth
	{
		get
		{
			return this._Printer.PaperWidth;
		}
	}

	/// <value>Gets the height of the paper. </value>
	public float PaperHeight
	{
		get
		{
			return this._Printer.PaperHeight;
		}
	}

	/// <value>Gets the X coordinate of the Printer origin relative to the display origin.</value>
	public float DisplayX
	{
		get
		{
			float twipsOrigin = 0;
			// This is converted with FromTwipsX, while DisplayY uses FromTwipsY.
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GetDisplayX (this._PrintPro._worker, out twipsOrigin));
			return this._Printer.FromTwipsX (twipsOrigin);
		}
	}

	/// <value>Gets the Y coordinate of the Printer origin relative to the display origin.</value>
	public float DisplayY
	{
		get
		{
			float twipsOrigin = 0;
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GetDisplayY (this._PrintPro._worker, out twipsOrigin));
			return this._Printer.FromTwipsY (twipsOrigin);
		}
	}

	/// <value>Gets the name of the print job.</value>
	/// <remarks><p class="Note">The Print Manager uses this name.</p></remarks>
	public string Name
	{
		get
		{
            string pDocName = "";
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GetDocName (this._PrintPro._worker, out pDocName));
			return pDocName;
		}
	}

	/// <value>Gets the current page number of the printer, starting at 1.</value>
	public int Page
	{
		get
		{
			int page = 0;
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GetPage (this._PrintPro._worker, out page));
			return page;
		}
	}

	/// <value>Gets or sets the name of the Printer template.</value>
	/// <remarks>
	/// <p class="Note">Setting this value will return an error if there are no lines added to the printer.</p></remarks>
	public string TemplateFileName
	{
		get
		{
			string pTemplateFileName = "";
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GetTemplateFile (this._PrintPro._worker, out pTemplateFileName));
			return pTemplateFileName;
		}
		set
		{
			// Errors from the worker, such as setting a template when the printer has no lines,
			// surface through the error handler.
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SetTemplateFile (this._PrintPro._worker, value));
		}
	}

	/// <summary>Prints the specified bitmap object to a a template line.</summary>
	/// <param name="bitmap">An initialized instance of <see cref="Bitmap"/> to print.</param>
	/// <param name="line">The line number (in a printer template) to print the image.</param>
	/// <remarks>
	/// <p class="Note">This function can be used to change the contents of a print template
	/// between and during <see cref="Drarivan.PrintProSdk.Printer.StartPrint()">StartPrint</see> and
	/// <see cref="Drarivan.PrintProSdk.Printer.EndPrint">EndPrint</see> calls.</p></remarks>
	public void PrintTemplateBitmap (Bitmap bitmap, int line)
	{
		if (!_PrintJobFinished)
		{
			// This is checked after the finished test, so a finished job reports
			// InvalidOperationException even for a null bitmap.
			if (bitmap == null) throw new ArgumentNullException ("bitmap");
			// The DIB made here belongs to this method. It is destroyed on both the success and
			// the failure path, and the exception is rethrown unchanged.
			IntPtr hDib =PrintPro.GetDibFromBitmap (this._PrintPro._worker, bitmap);
			try
			{
				this.PrintTemplateDib (hDib, line);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (this._PrintPro._worker, ref hDib);
                throw;
			}
			PrintPro.DestroyDibObtainedFromImage (this._PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <summary>Prints the specified image to a a template line.</summary>
	/// <param name="image">An initialized instance of <see cref="Image"/> to print.</param>
	/// <param name="line">The line number (in a printer template) to print the image.</param>
	/// <remarks>
	/// <p class="Note">This function can be used to change the contents of a print template
	/// between and during <see cref="Drarivan.PrintProSdk.Printer.StartPrint()">StartPrint</see> and
	/// <see cref="Drarivan.PrintProSdk.Printer.EndPrint">EndPrint</see> calls.</p></remarks>
	public void PrintTemplateImage (Image image, int line)
	{
		if (!_PrintJobFinished)
		{
			if (image == null) throw new ArgumentNullException ("image");
			IntPtr hDib =PrintPro.GetDibFromImage (this._PrintPro._worker, image);
			try
			{
				this.PrintTemplateDib (hDib, line);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (this._PrintPro._worker, ref hDib);
                throw;
			}
			PrintPro.DestroyDibObtainedFromImage (this._PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <summary>Prints the specified device-independent bitmap (DIB) to a template line.</summary>
	/// <param name="dib">Handle to the DIB to print.</param>
	/// <param name="line">The line number (in a printer template) to print the image.</param>
	/// <remarks>
	/// <p class="Note">This function can be used to change the contents of a print template
	/// between and during <see cref="Drarivan.PrintProSdk.Printer.StartPrint()">StartPrint</see> and
	/// <see cref="Drarivan.PrintProSdk.Printer.EndPrint">EndPrint</see> calls.</p></remarks>
	public void PrintTemplateDib (IntPtr dib, int line)
	{
		if (!_PrintJobFinished)
		{
			// The worker holds the caller's DIB only for this one call and is reset to IntPtr.Zero
			// after it. This method never destroys the DIB, which stays the caller's.
			WorkerImports.PP_SethDib (this._PrintPro._worker, dib);
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_PrintTemplateDIB (this._PrintPro._worker, line));
			WorkerImports.PP_SethDib (this._PrintPro._worker, IntPtr.Zero);
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <summary>Prints the specified image at the destination position and size specified.</summary>
	/// <param name="image">An initialized instance of <see cref="Image"/> to print.</param>
	/// <param name="destination">The x-coordinate and y-coordinate of the upper-left corner
	/// of the printed image.</param>
	/// <param name="destinationSize">The width and height of the printed image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	public void PrintImage (Image image, PointF destination,
			SizeF destinationSize, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			if (image == null) throw new ArgumentNullException ("image");
			IntPtr hDib =PrintPro.GetDibFromImage (this._PrintPro._worker, image);
			try
			{
				// The source defaults to the whole image; for example, a 640 by 480 image prints
				// the source rectangle 0,0,640,480. Only the destination values go through the
				// printer's ToTwips conversions, and the source values are passed as given.
				this._PrintDib (hDib, 0, 0, image.Width, image.Height,
					this._Printer.ToTwipsX (destination.X), this._Printer.ToTwipsY (destination.Y),
					this._Printer.ToTwipsX (destinationSize.Width), this._Printer.ToTwipsY (destinationSize.Height),
					aspect);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
				throw;
			}
			PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <summary>Prints the specified image at the destination position and size specified.</summary>
	/// <param name="image">An initialized instance of <see cref="Image"/> to print.</param>
	/// <param name="source">The x-coordinate of the upper left corner of the portion of the source image to print.</param>
	/// <param name="sourceSize">Size of the portion of the source image to print.</param>
	/// <param name="destination">Desitination location of upper left corner of the printed image.</param>
	/// <param name="destinationSize">The width and height of the printed image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	public void PrintImage (Image image, PointF source, SizeF sourceSize,
			PointF destination, SizeF destinationSize, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			if (image == null) throw new ArgumentNullException ("image");
			IntPtr hDib =PrintPro.GetDibFromImage (this._PrintPro._worker, image);
			try
			{
				// The source point and size are passed as given; only the destination values are
				// converted.
				this._PrintDib (hDib, source.X, source.Y, sourceSize.Width, sourceSize.Height,
					this._Printer.ToTwipsX (destination.X), this._Printer.ToTwipsY (destination.Y),
					this._Printer.ToTwipsX (destinationSize.Width), this._Printer.ToTwipsY (destinationSize.Height),
					aspect);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
				throw;
			}
			PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}
		
	/// <summary>Prints the specified image at the destination position and size specified.</summary>
	/// <param name="image">An initialized instance of <see cref="Image"/> to print.</param>
	/// <param name="destinationX">The X coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationY">The Y coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationWidth">The width of the printed image.</param>
	/// <param name="destinationHeight">The height of the printed image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	public void PrintImage (Image image, float destinationX, float destinationY,
			float destinationWidth, float destinationHeight, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			if (image == null) throw new ArgumentNullException ("image");
			IntPtr hDib =PrintPro.GetDibFromImage (this._PrintPro._worker, image);
			try
			{
				// Same as the PointF overload: the whole image is the source, and only the
				// destination is converted.
				this._PrintDib (hDib, 0, 0, image.Width, image.Height,
					this._Printer.ToTwipsX (destinationX), this._Printer.ToTwipsY (destinationY),
					this._Printer.ToTwipsX (destinationWidth), this._Printer.ToTwipsY (destinationHeight),
					aspect);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
				throw;
			}
			PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <summary>Prints the specified image at the destination position and size specified.</summary>
	/// <param name="image">An initialized instance of <see cref="Image"/> to print.</param>
	/// <param name="sourceX">The x-coordinate of the upper left corner of the portion of the source image to print.</param>
	/// <param name="sourceY">The y-coordinate of the upper left corner of the portion of the source image to print.</param>
	/// <param name="sourceWidth">Width of the portion of the image to print.</param>
	/// <param name="sourceHeight">Height of the portion of the image to print.</param>
	/// <param name="destinationX">The X coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationY">The Y coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationWidth">The width of the printed image.</param>
	/// <param name="destinationHeight">The height of the printed image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	public void PrintImage (Image image, float sourceX, float sourceY,
			float sourceWidth, float sourceHeight, float destinationX, float destinationY,
			float destinationWidth, float destinationHeight, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			if (image == null) throw new ArgumentNullException ("image");
			IntPtr hDib =PrintPro.GetDibFromImage (this._PrintPro._worker, image);
			try
			{
				this._PrintDib (hDib, sourceX, sourceY, sourceWidth, sourceHeight,
					this._Printer.ToTwipsX (destinationX), this._Printer.ToTwipsY (destinationY),
					this._Printer.ToTwipsX (destinationWidth), this._Printer.ToTwipsY (destinationHeight),
					aspect);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
				throw;
			}
			PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}	

	/// <summary>Prints a specified device-independent bitmap (DIB) at a specified position.</summary>
	/// <param name="dib">An initailzied device-independent bitmap (DIB) to print.</param>
	/// <param name="source">The x-coordinate and y-coordinate of a point on the source DIB</param>
	/// <param name="sourceSize">Size of the portion of the image to print.</param>
	/// <param name="destination">The x-coordinate and y-coordinate of a point on the page.</param>
	/// <param name="destinationSize">Defines the size in which to print the image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	/// <remarks>
	/// <p class="Note">This method prints part of the image using the rectangle defined by the X and Y offset of
	/// its upper-left corner, its width, and its height. The DIB is stretched or compressed
	/// to fit the dimensions of the rectangle if they differ from the DIB's dimensions.
	/// </p>
	/// </remarks>
	public void PrintDib (IntPtr dib, PointF source, SizeF sourceSize,
			PointF destination, SizeF destinationSize, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			// The destination is converted here because the worker call is given converted
			// destination values. The DIB stays the caller's and is not destroyed by this method.
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SethDib (this._PrintPro._worker, dib));
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_PrintDIB (this._PrintPro._worker,
				this._Printer.ToTwipsX (destination.X), this._Printer.ToTwipsY (destination.Y),
				this._Printer.ToTwipsX (destinationSize.Width), this._Printer.ToTwipsY (destinationSize.Height),
				source.X, source.Y, sourceSize.Width, sourceSize.Height, aspect));
			// This clears the worker's DIB handle so that none is held after the call.
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SethDib (this._PrintPro._worker, IntPtr.Zero));
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <summary>Prints a specified device-independent bitmap (DIB) at a specified position.</summary>
	/// <param name="dib">An initailzied device-independent bitmap (DIB) to print.</param>
	/// <param name="sourceX">The x-coordinate of the upper left corner of the portion of the source DIB to print.</param>
	/// <param name="sourceY">The y-coordinate of the upper left corner of the portion of the source DIB to print.</param>
	/// <param name="sourceWidth">Width of the portion of the image to print.</param>
	/// <param name="sourceHeight">Height of the portion of the image to print.</param>
	/// <param name="destinationX">The X coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationY">The Y coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationWidth">The width of the printed image.</param>
	/// <param name="destinationHeight">The height of the printed image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	/// <remarks>
	/// <p class="Note">This method prints part of the DIB using the rectangle defined by the X and Y offset of
	/// its upper-left corner, its width, and its height. The DIB is stretched or compressed
	/// to fit the dimensions of the rectangle if they differ from the DIB's dimensions.
	/// </p>
	/// </remarks>
	public void PrintDib (IntPtr dib, float sourceX, float sourceY,
			float sourceWidth, float sourceHeight, float destinationX, float destinationY,
			float destinationWidth, float destinationHeight, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SethDib (this._PrintPro._worker, dib));
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_PrintDIB (this._PrintPro._worker,
				this._Printer.ToTwipsX (destinationX), this._Printer.ToTwipsY (destinationY),
				this._Printer.ToTwipsX (destinationWidth), this._Printer.ToTwipsY (destinationHeight),
				sourceX, sourceY, sourceWidth, sourceHeight, aspect));
			ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SethDib (this._PrintPro._worker, IntPtr.Zero));
		}
		else
			throw GetPrintJobFinishedException ();
	}

	/// <summary>
	/// This takes the destination already converted and the source as given. Converting again here
	/// would convert the destination twice.
	/// </summary>
	private void _PrintDib (IntPtr dib, float sourceX, float sourceY,
			float sourceWidth, float sourceHeight, float destinationX, float destinationY,
			float destinationWidth, float destinationHeight, bool aspect)
	{
		// The DIB is set on the worker only for the print call and cleared after it, before
		// callers destroy the DIBs they created.
		ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SethDib (this._PrintPro._worker, dib));
		ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_PrintDIB (this._PrintPro._worker,
			destinationX, destinationY, destinationWidth, destinationHeight,
			sourceX, sourceY, sourceWidth, sourceHeight, aspect));
		ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_SethDib (this._PrintPro._worker, IntPtr.Zero));
	}
		
	/// <summary>Prints a specified bitmap at a specified position.</summary>
	/// <param name="bitmap">An initialized instance of Bitmap to print.</param>
	/// <param name="destination">The x-coordinate and y-coordinate of a point on the page.</param>
	/// <param name="destinationSize">Defines the size in which to print the image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	/// <remarks>
	/// <p class="Note">This method prints part of the bitmap using the rectangle defined by the X and Y offset of
	/// its upper-left corner, its width, and its height. The bitmap is stretched or compressed
	/// to fit the dimensions of the rectangle if they differ from the bitmap's dimensions.
	/// </p></remarks>
	public void PrintBitmap (Bitmap bitmap, PointF destination,
			SizeF destinationSize, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			if (bitmap == null) throw new ArgumentNullException ("bitmap");
			IntPtr hDib =PrintPro.GetDibFromBitmap (this._PrintPro._worker, bitmap);
			try
			{
				// The whole bitmap is the source, from 0,0 to its Width and Height; only the
				// destination is converted.
				this._PrintDib (hDib, 0, 0, bitmap.Width, bitmap.Height,
					this._Printer.ToTwipsX (destination.X), this._Printer.ToTwipsY (destination.Y),
					this._Printer.ToTwipsX (destinationSize.Width), this._Printer.ToTwipsY (destinationSize.Height),
					aspect);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
				throw;
			}
			PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}
		
	/// <summary>Prints a specified bitmap at a specified position.</summary>
	/// <param name="bitmap">An initialized instance of Bitmap to print.</param>
	/// <param name="source">The x-coordinate and y-coordinate of a point on the source bitmap.</param>
	/// <param name="sourceSize">Size of the portion of the image to print.</param>
	/// <param name="destination">The x-coordinate and y-coordinate of a point on the page.</param>
	/// <param name="destinationSize">Defines the size in which to print the image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	/// <remarks>
	/// <p class="Note">This method prints part of the bitmap using the rectangle defined by the X and Y offset of
	/// its upper-left corner, its width, and its height. The bitmap is stretched or compressed
	/// to fit the dimensions of the rectangle if they differ from the bitmap's dimensions.
	/// </p></remarks>
	public void PrintBitmap (Bitmap bitmap, PointF source, SizeF sourceSize,
			PointF destination, SizeF destinationSize, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			if (bitmap == null) throw new ArgumentNullException ("bitmap");
			IntPtr hDib =PrintPro.GetDibFromBitmap (this._PrintPro._worker, bitmap);
			try
			{
				this._PrintDib (hDib, source.X, source.Y, sourceSize.Width, sourceSize.Height,
					this._Printer.ToTwipsX (destination.X), this._Printer.ToTwipsY (destination.Y),
					this._Printer.ToTwipsX (destinationSize.Width), this._Printer.ToTwipsY (destinationSize.Height),
					aspect);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
				throw;
			}
			PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}
		
	/// <summary>Prints the specified bitmap at the destination position and size specified.</summary>
	/// <param name="bitmap">An initialized instance of Bitmap to print.</param>
	/// <param name="destinationX">The X coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationY">The Y coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationWidth">The width of the printed image.</param>
	/// <param name="destinationHeight">The height of the printed image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	public void PrintBitmap (Bitmap bitmap, float destinationX, float destinationY,
			float destinationWidth, float destinationHeight, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			if (bitmap == null) throw new ArgumentNullException ("bitmap");
			IntPtr hDib =PrintPro.GetDibFromBitmap (this._PrintPro._worker, bitmap);
			try
			{
				this._PrintDib (hDib, 0, 0, bitmap.Width, bitmap.Height,
					this._Printer.ToTwipsX (destinationX), this._Printer.ToTwipsY (destinationY),
					this._Printer.ToTwipsX (destinationWidth), this._Printer.ToTwipsY (destinationHeight),
					aspect);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
				throw;
			}
			PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}
		
	/// <summary>Prints the specified bitmap at the destination position and size specified.</summary>
	/// <param name="bitmap">An initialized instance of Bitmap to print.</param>
	/// <param name="sourceX">The x-coordinate of the upper left corner of the
	/// portion of the source bitmap to print.</param>
	/// <param name="sourceY">The y-coordinate of the upper left corner of the
	/// portion of the source bitmap to print.</param>
	/// <param name="sourceWidth">Width of the portion of the image to print.</param>
	/// <param name="sourceHeight">Height of the portion of the image to print.</param>
	/// <param name="destinationX">The X coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationY">The Y coordinate of the upper left corner of
	/// the printed image.</param>
	/// <param name="destinationWidth">The width of the printed image.</param>
	/// <param name="destinationHeight">The height of the printed image.</param>
	/// <param name="aspect">Indicates whether to maintain the original aspect of the image.</param>
	public void PrintBitmap (Bitmap bitmap, float sourceX, float sourceY,
			float sourceWidth, float sourceHeight, float destinationX, float destinationY,
			float destinationWidth, float destinationHeight, bool aspect)
	{
		if (!_PrintJobFinished)
		{
			if (bitmap == null) throw new ArgumentNullException ("bitmap");
			IntPtr hDib =PrintPro.GetDibFromBitmap (this._PrintPro._worker, bitmap);
			try
			{
				this._PrintDib (hDib, sourceX, sourceY, sourceWidth, sourceHeight,
					this._Printer.ToTwipsX (destinationX), this._Printer.ToTwipsY (destinationY),
					this._Printer.ToTwipsX (destinationWidth), this._Printer.ToTwipsY (destinationHeight),
					aspect);
			}
			catch (Exception)
			{
				PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
				throw;
			}
			PrintPro.DestroyDibObtainedFromImage (_PrintPro._worker, ref hDib);
		}
		else
			throw GetPrintJobFinishedException ();
	}


	/// <summary>Returns a <see cref="Graphics"/> object that represents the drawing surface
	/// at which object picture commands will take place.</summary>
	/// <remarks>
	/// <p class="Notes">This function is useful if you wish to draw on the printer printed canvas instead of a
	/// windows or print file canvas.</p>
	/// <p class="Notes">Returns null if no device context is available.</p></remarks>
	public virtual Graphics GetGraphics ()
	{
		// This works on the job's own device context: the metafile DC for a file printer,
		// otherwise the printer DC.
		if (! _PrintJobFinished)
		{
			IntPtr hdc = IntPtr.Zero;
			if (_Printer.IsFilePrinter)
				ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GethMetaDC (this._PrintPro._worker, out hdc));
			else
				ErrorHandler.HandleError (this._PrintPro._worker, WorkerImports.PP_GethDC (this._PrintPro._worker, out hdc));

			// A zero handle gives null instead of a Graphics, so callers must check for it. The
			// returned Graphics is the caller's to dispose.
			if (hdc == IntPtr.Zero)
				return null;
			else
				return Graphics.FromHdc (hdc);
		}
		else
			throw GetPrintJobFinishedException ();
	}
		
	/// <value>Gets an instance of <see cref="Drarivan.PrintProSdk.Draw"/>, which represents the drawing
	/// surface at which object picture commands will take place. </value>
	public Draw Draw
	{
		get
		{
			// Each read builds a new Draw on the worker and the printer.
			return new Draw (this._PrintPro._worker, this._Printer);
		}
	}

	/// <summary>Releases all resources used by the current instance of <see cref="PrintJob">PrintJob</see>.</summary>
	public void Dispose ()
	{
		this.Dispose (true);
		// This keeps the finalizer from running Dispose a second time.
		GC.SuppressFinalize(this);
	}

	/// <summary>Releases all resources used by the current instance of <see cref="PrintJob"/>.</summary>
	/// <param name="disposing"><p>If true, the managed resources should be disposed; otherwise, only unmanaged resources should be released.</p>
	/// <p>If disposing equals true, the method has been called directly or indirectly by a user's code. Managed and unmanaged 
	/// resources can be disposed.</p>
	/// <p>If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference (other) 
	/// objects. Only unmanaged resources can be disposed.</p></param>
	public void Dispose (bool disposing)
	{
		try
		{
			// An unfinished document is ended first, while the worker is still alive. This is skipped
			// once Finish or Kill has run, after the PrintPro has been disposed, or when there is no
			// worker.
			if (!_PrintJobFinished && !_PrintProDisposed && _PrintPro != null && _PrintPro._worker != IntPtr.Zero)
				this.Finish ();
		}
		finally
		{
			// The printer is disposed before the PrintPro that was taken from it, even when ending
			// the document failed. After this the Printer property returns null.
			if (this._ownPrinter && this._Printer != null)
			{
				this._Printer.Dispose ();
				this._Printer = null;
			}
			// The flag and the null make a second Dispose leave the PrintPro alone.
			if (!_PrintProDisposed && this._PrintPro != null)
			{
				this._PrintPro.Dispose ();
				this._PrintPro = null;
				this._PrintProDisposed = true;
			}
		}
	}
}

}
