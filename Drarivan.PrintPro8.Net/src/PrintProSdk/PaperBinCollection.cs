using System;
using System.Collections;
using System.Collections.Generic;

namespace Drarivan.PrintProSdk
{
	/// <summary>
	/// Represents the read-only collection of paper bins (trays) a printer supports.
	/// </summary>
	public class PaperBinCollection : ICollection<PaperBin>
	{
		private IntPtr _worker = IntPtr.Zero;

		/// <summary>
		/// The bins are read from the worker on each access; nothing is cached.
		/// </summary>
		internal PaperBinCollection(IntPtr workerId)
		{
			_worker = workerId;
		}

		/// <summary>
		/// Gets the number of bins the printer supports.
		/// </summary>
		public int Count
		{
			get
			{
				int binCount = 0;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetNumBins(_worker, out binCount));
				return binCount;
			}
		}

		/// <summary>
		/// Returns true. Bins cannot be added to or removed from the collection.
		/// </summary>
		public bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// Gets the PaperBin at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the PaperBin.</param>
		public PaperBin this[int index]
		{
			get
			{
				if (index < 0 || index > this.Count - 1)
					throw new ArgumentOutOfRangeException("index", string.Format(Resources.OutOfRange, index, 0, this.Count - 1));

				// Bin numbers are one-based positions in the printer's list, so index 0 maps to bin 1.
				return new PaperBin(_worker, index + 1);
			}
		}

		/// <summary>
		/// Gets the PaperBin with the specified name.
		/// </summary>
		/// <param name="name">The name of the PaperBin.</param>
		public PaperBin this[string name]
		{
			get
			{
				foreach (PaperBin bin in this)
				{
					if (bin.Name == name)
						return bin;
				}
				throw new ArgumentException(Resources.PaperBinNotFoundInCollection, "name");
			}
		}

		/// <summary>
		/// Determines whether the collection contains a PaperBin of the same name.
		/// </summary>
		public bool Contains(PaperBin item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			foreach (PaperBin bin in this)
			{
				if (bin.Name == item.Name)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Copies the PaperBins of this collection to an array, starting at the given index.
		/// </summary>
		public void CopyTo(PaperBin[] array, int arrayIndex)
		{
			foreach (PaperBin bin in this)
			{
				array[arrayIndex++] = bin;
			}
		}

		/// <summary>
		/// Not supported: the collection is read-only.
		/// </summary>
		public void Add(PaperBin item)
		{
			throw new NotSupportedException(Resources.CannotAddPaperBinsToTheCollection);
		}

		/// <summary>
		/// Not supported: the collection is read-only.
		/// </summary>
		public bool Remove(PaperBin item)
		{
			throw new NotSupportedException(Resources.CannotClearPaperBinCollection);
		}

		/// <summary>
		/// Not supported: the collection is read-only.
		/// </summary>
		public void Clear()
		{
			throw new NotSupportedException(Resources.CannotClearPaperBinCollection);
		}

		/// <summary>
		/// Returns an enumerator over the collection.
		/// </summary>
		public IEnumerator<PaperBin> GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
			{
				yield return this[i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
