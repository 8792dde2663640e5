using System;
using System.Collections;

namespace Drarivan.ThumbnailXpressSdk
{
	/// <summary>
	/// The filters that select which files of a directory become items. The filters live in the
	/// native worker, not in CollectionBase's list: every member queries the worker.
	/// </summary>
	public class FilterCollection : CollectionBase
	{
		// The number of this collection's enumerators that hold the lock.
		internal int m_iLockCount = 0;
		private IntPtr workerId = IntPtr.Zero;

		internal FilterCollection(IntPtr instanceId)
		{
			workerId = instanceId;
		}

		/// <summary>
		/// Returns a new FilterCollectionEnumerator for iterating over the collection. It must be
		/// locked while it is used.
		/// </summary>
		public new FilterCollectionEnumerator GetEnumerator()
		{
			return new FilterCollectionEnumerator(this, workerId);
		}

		/// <summary>
		/// Gets the number of filters in the collection.
		/// </summary>
		public new int Count
		{
			get
			{
				int count = 0;
				int iRet = WorkerImports.TN_GetFilterCount(workerId, out count);
				GC.KeepAlive(this);
				if (0 == iRet)
				{
					throw ErrorHandler.HandleLibraryError("Get count failed.");
				}
				return count;
			}
		}

		/// <summary>
		/// Gets the Filter at the specified index.
		/// </summary>
		public virtual Filter this[int filterIndex]
		{
			get
			{
				ErrorInfo errorInfo = new ErrorInfo();
				FilterItemInfo filterInfo = new FilterItemInfo();
				ThrowIfFailed(WorkerImports.TN_GetFilterItem(workerId, filterIndex, filterInfo, errorInfo), errorInfo);
				return new Filter(workerId, filterInfo, this);
			}
		}

		private void ThrowIfFailed(int iRet, ErrorInfo errorInfo)
		{
			GC.KeepAlive(this);
			if (0 == iRet)
			{
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}
		}

		private void ThrowIfLocked()
		{
			// Changes are refused while an enumerator holds its lock.
			if (m_iLockCount > 0)
			{
				throw new System.InvalidOperationException("FilterCollectionEnumerator is Locked");
			}
		}

		/// <summary>
		/// Adds a filter, made with CreateFilter, to the end of the collection.
		/// </summary>
		/// <returns>The index of the new filter.</returns>
		public virtual int Add(Filter filter)
		{
			return AddFilter(-1, filter);
		}

		/// <summary>
		/// Inserts a filter, made with CreateFilter, at the specified index.
		/// </summary>
		public virtual void Insert(int filterIndex, Filter filter)
		{
			AddFilter(filterIndex, filter);
		}

		private int AddFilter(int filterIndex, Filter filter)
		{
			if (filter == null)
			{
				throw new System.ArgumentNullException("filter", "Filter");
			}
			ThrowIfLocked();
			int iNewIndex = -1;
			ErrorInfo errorInfo = new ErrorInfo();
			// An index of -1 asks the worker to append the filter.
			ThrowIfFailed(WorkerImports.TN_AddFilterItem(workerId, filterIndex, filter.GetFilterItemInfo(), out iNewIndex, errorInfo), errorInfo);
			return iNewIndex;
		}

		/// <summary>
		/// Returns the index of a filter, found by its name.
		/// </summary>
		/// <returns>The index of the filter, or -1 if no filter of the collection has its name.</returns>
		public virtual int IndexOf(Filter filter)
		{
			if (filter == null)
			{
				throw new System.ArgumentNullException("filter", "Filter");
			}
			int iIndex = -1;
			int iRet = WorkerImports.TN_FindFilterItemIndex(workerId, filter.GetFilterItemInfo(), out iIndex);
			GC.KeepAlive(this);
			if (0 == iRet)
			{
				throw ErrorHandler.HandleLibraryError("Find filter failed.");
			}
			return iIndex;
		}

		/// <summary>
		/// Removes a filter, found by its name, from the collection.
		/// </summary>
		public virtual void Remove(Filter filter)
		{
			if (filter == null)
			{
				throw new System.ArgumentNullException("filter", "Filter");
			}
			ThrowIfLocked();
			ErrorInfo errorInfo = new ErrorInfo();
			ThrowIfFailed(WorkerImports.TN_RemoveFilterItem(workerId, filter.GetFilterItemInfo(), errorInfo), errorInfo);
		}

		/// <summary>
		/// Removes the filter at the specified index.
		/// </summary>
		public new void RemoveAt(int filterIndex)
		{
			ThrowIfLocked();
			ErrorInfo errorInfo = new ErrorInfo();
			ThrowIfFailed(WorkerImports.TN_RemoveFilterItemByIndex(workerId, filterIndex, errorInfo), errorInfo);
		}

		/// <summary>
		/// Removes all filters.
		/// </summary>
		public new void Clear()
		{
			ThrowIfLocked();
			int iRet = WorkerImports.TN_ClearFilters(workerId);
			GC.KeepAlive(this);
			if (0 == iRet)
			{
				throw ErrorHandler.HandleLibraryError("Clear filters failed.");
			}
		}
	}

	/// <summary>
	/// The enumerator of FilterCollection.
	/// </summary>
	public class FilterCollectionEnumerator : WorkerCollectionEnumerator
	{
		private FilterCollection	m_collection;
		private IntPtr				m_workerId	= IntPtr.Zero;

		internal FilterCollectionEnumerator(FilterCollection collection, IntPtr workerId)
		{
			m_collection = collection;
			m_workerId = workerId;
		}

		internal override int ItemCount { get { return m_collection.Count; } }
		internal override object GetItem(int index) { return m_collection[index]; }
		internal override int LockList() { return WorkerImports.TN_EnumeratorLockFilterList(m_workerId); }
		internal override int UnlockList() { return WorkerImports.TN_EnumeratorUnlockFilterList(m_workerId); }
		internal override int LockCount { get { return m_collection.m_iLockCount; } set { m_collection.m_iLockCount = value; } }

		/// <summary>
		/// Gets the current Filter in the enumeration.
		/// </summary>
		public Filter Current
		{
			get
			{
				return (Filter)CurrentItem;
			}
		}
	}
}
