using System;
using System.Collections;
using System.Collections.Generic;

namespace Drarivan.PrintProSdk
{
	/// <summary>
	/// Represents the read-only collection of paper forms a printer supports.
	/// </summary>
	public class PaperCollection : ICollection<Paper>
	{
		private IntPtr _worker = IntPtr.Zero;

		/// <summary>
		/// The papers are read from the worker on each access; nothing is cached.
		/// </summary>
		internal PaperCollection(IntPtr workerId)
		{
			_worker = workerId;
		}

		/// <summary>
		/// Gets the number of papers the printer supports.
		/// </summary>
		public int Count
		{
			get
			{
				int paperCount = 0;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetNumPapers(_worker, out paperCount));
				return paperCount;
			}
		}

		/// <summary>
		/// Returns true. Papers cannot be added to or removed from the collection.
		/// </summary>
		public bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// Gets the Paper at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the Paper.</param>
		public Paper this[int index]
		{
			get
			{
				if (index < 0 || index > this.Count - 1)
					throw new ArgumentOutOfRangeException("index", string.Format(Resources.OutOfRange, index, 0, this.Count - 1));

				// Paper numbers are one-based positions in the printer's list, so index 0 maps to paper 1.
				return new Paper(_worker, index + 1);
			}
		}

		/// <summary>
		/// Gets the Paper with the specified name.
		/// </summary>
		/// <param name="name">The name of the Paper.</param>
		public Paper this[string name]
		{
			get
			{
				foreach (Paper paper in this)
				{
					if (paper.Name == name)
						return paper;
				}
				throw new ArgumentException(Resources.PaperNotFoundInCollection, "name");
			}
		}

		/// <summary>
		/// Determines whether the collection contains a Paper of the same name.
		/// </summary>
		public bool Contains(Paper item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			foreach (Paper paper in this)
			{
				if (paper.Name == item.Name)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Copies the Papers of this collection to an array, starting at the given index.
		/// </summary>
		public void CopyTo(Paper[] array, int arrayIndex)
		{
			foreach (Paper paper in this)
			{
				array[arrayIndex++] = paper;
			}
		}

		/// <summary>
		/// Not supported: the collection is read-only.
		/// </summary>
		public void Add(Paper item)
		{
			throw new NotSupportedException(Resources.CannotAddPapersToTheCollection);
		}

		/// <summary>
		/// Not supported: the collection is read-only.
		/// </summary>
		public bool Remove(Paper item)
		{
			throw new NotSupportedException(Resources.CannotClearPaperCollection);
		}

		/// <summary>
		/// Not supported: the collection is read-only.
		/// </summary>
		public void Clear()
		{
			throw new NotSupportedException(Resources.CannotClearPaperCollection);
		}

		/// <summary>
		/// Returns a <see cref="PaperEnumerator"/> over the collection.
		/// </summary>
		public IEnumerator<Paper> GetEnumerator()
		{
			return new PaperEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
