using System;
using System.Collections;


namespace Drarivan.PrintProSdk
{
	/// <summary>
	/// Represents a collection of printers on the host machine
	/// </summary>
	public class PrinterCollection : System.Collections.ReadOnlyCollectionBase
	{
		internal uint colCode1;
		internal uint colCode2;
		internal uint colCode3;
		internal uint colCode4;
		internal string colSolutionName = String.Empty;
		internal string colOEMKey = String.Empty;
		internal string colDebugLogFile = "";
		internal DebugErrorLevel colDebugErrorLevel;
		internal bool colDebug;
		internal EvaluationMode colEvaluationMode;

		private IntPtr _worker = IntPtr.Zero; 
		private Object syncLock=  new Object();

		/// <summary>
		/// The settings are kept only to pass to every Printer this collection creates.
		/// </summary>
		internal PrinterCollection(IntPtr workerId, uint code1, uint code2, uint code3, uint code4, string solutionName, string oemLicenseKey,
			string debugLogFile, DebugErrorLevel debugErrorLevel, bool debug, EvaluationMode evaluationMode)
		{
			_worker = workerId;
			colCode1 = code1;
			colCode2 = code2;
			colCode3 = code3;
			colCode4 = code4;
			colSolutionName = solutionName;
			colOEMKey = oemLicenseKey;
			colDebugLogFile = debugLogFile;
			colDebugErrorLevel = debugErrorLevel;
			colDebug = debug;
			colEvaluationMode = evaluationMode;
		}

		#region Public Functions
		/// <summary>
		/// Determines whether this Collection contains the specified Printer.
		/// </summary>
		/// <param name="printer">The printer to locate in Collection.</param>
		public bool Contains(Printer printer)
		{
			if (printer  == null)
				throw new ArgumentNullException("printer");

			for(int i=0; i < this.Count; i++)
			{
				// A match is either the same instance or a printer with the same port and name.
				if(this[i] == printer || (printer.PortName == this[i].PortName && printer.Name == this[i].Name && printer.PortName == this[i].PortName))
					return true;
			}

			return false;
		}


		/// <summary>
		/// Gets an array of Printers contained in this Collection
		/// </summary>
		/// <param name="array">The System.Array to copy Printers to.</param>
		/// <param name="index">The index in the array where copying will begin.</param>
		public void CopyTo(Printer[] array, int index)
		{
			int printerCount = 0;

			ErrorHandler.HandleError(_worker,WorkerImports.PP_GetNumPrinters(_worker, out printerCount));

			// The count is read from the worker rather than from the base collection, so the array
			// must have room for printerCount elements starting at index.
			for(int i=0; i < printerCount; i++)
			{
				// Each element is a new Printer carrying this collection's licensing and debug
				// settings; nothing is cached between calls.
				array[i+index] = new Printer(_worker, i+1, colCode1, colCode2, colCode3, colCode4, colSolutionName, colOEMKey, colDebugLogFile, colDebugErrorLevel, colDebug, colEvaluationMode);
			}
			
		}
		#endregion Public Functions

		#region Public Properties

		/// <summary>
		/// Gets  The number of Printers in this Collection.
		/// </summary>
		public override Int32 Count
		{
			get
			{
				int printerCount = 0;
				ErrorHandler.HandleError(_worker,WorkerImports.PP_GetNumPrinters(_worker, out printerCount));
				return printerCount;
			}
		}


		/// <summary>
		///  Returns false.  The list is not synchronized.
		/// </summary>
		public bool IsSynchronized
		{
			get{return false;}
		}

		/// <summary>
		///  Returns an object that can be used to synchronize access to the System.Collections.ICollection.
		/// </summary>
		public Object SyncRoot
		{
			get{return syncLock;}
		}
		#endregion Public Properties

		public override IEnumerator GetEnumerator()
		{
			// The enumerator reads through this collection's indexer rather than the base class's
			// inner list.
			return new PrinterEnumerator(this);
		}

		#region Collection Accessors

		/// <summary>
		/// Gets the Printer at the specified index
		/// </summary>
		/// <param name="index">The zero-based index of the Printer.</param>
		public Printer this[int index] 
		{
			
			get
			{
				// Count queries the worker each time, so the bounds follow the printers installed
				// at the moment of access. With 3 printers, valid indexes are 0 to 2.
				if(index < 0 || index > this.Count-1)
					throw new System.ArgumentOutOfRangeException("index" , string.Format(Drarivan.PrintProSdk.Resources.OutOfRange,index,0,this.Count-1));   

				// Positions passed to the worker are one-based, so index 0 maps to printer 1.
				return new Printer(_worker, index+1, colCode1, colCode2, colCode3, colCode4, colSolutionName, colOEMKey, colDebugLogFile, colDebugErrorLevel, colDebug, colEvaluationMode);
			}

		}
		#endregion

	
		#region Other Functions
  
		/// <summary>
		/// Gets the Printer with the specified name
		/// </summary>
		/// <param name="index">The key of the Printer in the collection.</param>
		public Printer this[string index] 
		{
			
			get
			{
				int currPrinter= 0;
				ErrorHandler.HandleError(_worker,WorkerImports.PP_GetPrinterNum(_worker, out currPrinter));

				// Selecting by name moves the worker's current printer, so the previous selection
				// is read first and restored if the name is not found.
				int err = WorkerImports.PP_SelectPrinterByName(_worker, index);

				if(err != 0)
				{
					WorkerImports.PP_SelectPrinter(_worker, currPrinter);
					throw new ArgumentException(Drarivan.PrintProSdk.Resources.PrinterNotFoundInCollection, "index");
				}

                // This overload takes no position; the returned Printer is built against whatever
                // printer the worker now has selected.
                return new Printer(_worker, colCode1, colCode2, colCode3, colCode4, colSolutionName, colOEMKey, 
					colDebugLogFile, colDebugErrorLevel, colDebug, colEvaluationMode);
				
			}

		}
		#endregion Other Functions
	}

	/// <summary>
	/// Enumerator class for the PrinterCollection
	/// </summary>
	public class PrinterEnumerator : System.Collections.Generic.IEnumerator<Printer>
	{
		private PrinterCollection _printerCollection;
		private int _index = -1;

		internal PrinterEnumerator(PrinterCollection printerCollection)
		{
			_printerCollection = printerCollection;
		}

		/// <summary>
		///  Returns the current element in the collection.
		/// </summary>
		public Printer Current
		{
			get
			{
				if(_index == -1)
					throw new InvalidOperationException(Resources.MoveNextMustBeCalledFirst);

				// Current builds a new Printer on each read instead of returning a stored element.
				return _printerCollection[_index];
			}
		}

		object IEnumerator.Current
		{
			get
			{
				if(_index == -1)
					throw new InvalidOperationException(Resources.MoveNextMustBeCalledFirst);

				return _printerCollection[_index];
			}	
		}


		/// <summary>
		///  Advances the enumerator to the next element of the collection.
		/// </summary>
		public bool MoveNext()
		{
			_index++;

			// Count is re-queried on every step, so printers added or removed during enumeration
			// change where it stops.
			if(_index < _printerCollection.Count)
				return true;

			// Past the end the enumerator returns to the before-first state, so Current throws
			// until MoveNext is called again.
			_index = -1;
			return false;
		}

		public void Dispose()
		{

		}

		protected void Dispose(bool disposing)
		{
		}

		/// <summary>
		///  Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		public void Reset()
		{
			_index = -1;
		}
	}
}
