using System;

namespace Drarivan.PrintProSdk {
	/// <summary>
	/// Represents an available paper form on a printer.
	/// </summary>
	public class Paper {
		/// <summary>
		/// Handle to the PrintPro worker.
		/// </summary>
		internal IntPtr _worker;
		/// <summary>
		/// Paper number.
		/// </summary>
		internal int _num;

		internal Paper(IntPtr WorkerId, int PaperNum) {
			_worker = WorkerId;
			_num = PaperNum;
		}

		/// <summary>
		/// Returns a string that contains the name of the paper.
		/// </summary>
		/// <returns>System.String that represents the current System.Object.</returns>
		public override string ToString() {
			return Name;
		}

		/// <summary>
		/// Gets the name of the selected paper.
		/// </summary>
		/// <value>The name of the paper.</value>
		public virtual string Name {
			get {
				// Paper number 0 stands for no selection, so the worker is not asked for its name.
				if( _num != 0 ) {
					string name = "";
					ErrorHandler.HandleError(_worker, WorkerImports.PP_PaperName(_worker, _num, out name));
					return name;
				} else {
					return "No Paper";
				}
			}
		}
		
		/// <summary>
		/// Sets the paper size to the size represented by this object.
		/// </summary>
		internal virtual void SetPaperSize(PrintPro printPro) {
			int paperId;
			// The paper number is an index into the printer's list, so it is first turned into the
			// paper ID that PP_SetPaperSize expects. This lookup uses this paper's own worker,
			// while the size is set on the target workspace's worker.
			ErrorHandler.HandleError(_worker, WorkerImports.PP_PaperID(_worker, _num, out paperId));
			ErrorHandler.HandleError(_worker, WorkerImports.PP_SetPaperSize(printPro._worker, paperId));
		}

		/// <summary>
		/// Returns the paper number.
		/// </summary>
		/// <value>The number of the paper.</value>
		public int Id {
			get {
				return _num;
			}
		}
	}

	/// <summary>
	/// Represents a user defined paper form.
	/// </summary>
	public class UserPaper : Paper {
		/// <summary>
		/// Creates a new UserPaper object for the specified worker and paper number.
		/// </summary>
		/// <param name="WorkerId">Handle to the PrintPro worker.</param>
		/// <param name="PaperNum">Paper number.</param>
		internal UserPaper(IntPtr WorkerId, int PaperNum) : base(WorkerId, PaperNum) {
			// The base constructor has already stored both values, so these lines set them again
			// to the same values.
			_worker = WorkerId;
			_num = PaperNum;
		}

		/// <summary>
		/// Gets the name of the selected paper.
		/// </summary>
		/// <value>The name of the paper.</value>
		public override string Name {
			get {
				// A user paper has no name to ask the worker for, so one is made from its number;
				// number 3 gives "UserPaper #3".
				return string.Format("UserPaper #{0}", _num);
			}
		}

		/// <summary>
		/// Sets the paper size to the size represented by this object.
		/// </summary>
		internal override void SetPaperSize(PrintPro printPro) {
			// User papers pass their number straight through as the paper size, unlike Paper,
			// which first looks up an ID.
			ErrorHandler.HandleError(_worker, WorkerImports.PP_SetPaperSize(printPro._worker, _num));
		}
	}
}
