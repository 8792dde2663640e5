/*
 * Pairs a bin number with a worker handle and asks the worker for the bin's name on each read of
 * Name, which ToString returns.
 */
using System;

namespace Drarivan.PrintProSdk
{
	/// <summary>
	/// Summary description for PaperBin.
	/// </summary>
	public class PaperBin
	{
		public override String ToString()
		{
			return Name;
		}
		public String Name
		{
			get 
			{ 
				String val="";
				// Bin 0 skips the worker call and yields an empty name; a nonzero result code
				// throws through HandleError.
				if(this._num!=0)
					ErrorHandler.HandleError(this._worker, WorkerImports.PP_BinName(this._worker, this._num, out val));

				return val; 
			}
		}

		public Int32 Id
		{
			get { return _num; }
		}

		internal PaperBin(IntPtr WorkerId, Int32 BinNum)
		{
			_worker = WorkerId;
			_num = BinNum;
		}

		#region " Fields "

		private IntPtr _worker;
		private Int32 _num;
		#endregion " Fields "
	}
}
