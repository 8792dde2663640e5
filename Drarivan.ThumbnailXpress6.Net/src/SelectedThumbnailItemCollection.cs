using System;
using System.Collections;

namespace Drarivan.ThumbnailXpressSdk {
	/// <summary>
	/// The items live in the native worker, not in CollectionBase's list. Every member queries the
	/// worker directly.
	/// </summary>
	public class SelectedThumbnailItemCollection : CollectionBase {
		// The number of this collection's enumerators that hold the lock.
		internal int m_iLockCount = 0;
		private IntPtr workerId = IntPtr.Zero;

		internal SelectedThumbnailItemCollection(IntPtr instanceId) {
			workerId = instanceId;
		}

		/// <summary>
		/// Returns a SelectedThumbnailItemCollectionEnumerator for iterating
		/// over the collection.
		/// </summary>
		/// <returns></returns>
		public virtual SelectedThumbnailItemCollectionEnumerator GetEnumerator() {
			// Callers must call Lock before MoveNext and Unlock afterwards. This enumerator throws
			// if it is not locked. Each walk gets its own enumerator, and so its own position.
			return new SelectedThumbnailItemCollectionEnumerator(this,workerId);
		}


		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		/// <value></value>
		public int Count {
			get {
				int iRet = 0;
				int count = 0;
				iRet = WorkerImports.TN_GetSelectedItemCount(workerId,out count);
				GC.KeepAlive(this);
				if (0 == iRet) {
					throw ErrorHandler.HandleLibraryError("Get count failed.");
				}
				return count;
			}
		}

		/// <summary>
		/// Gets whether the collection is thread-safe.
		/// </summary>
		/// <value></value>
		public virtual bool IsSynchronized {
			get {
				return false;
			}
		}

		/// <summary>
		/// Gets access to the collection's underlying list which contains the collection's items
		/// </summary>
		public virtual object SyncRoot {
			get {
				return this.List.SyncRoot;
			}
		}

		/// <summary>
		/// Copies the elements of the collection to the specified array, starting at the
		/// specified index.
		/// 
		/// This method always appends the contents to the specified array.  Make sure the array
		/// has enough room for the contents of this collection otherwise an exception will be
		/// thrown.
		/// </summary>
		/// <param name="array"></param>
		/// <param name="index"></param>
		public virtual void CopyTo(ThumbnailItem[] array, int index) {
			int iRet = 0;

			// Count is re-read from the worker on every pass. The array must have room for Count
			// elements starting at index.
			for( int x = 0; x < Count; x++ ) {
				ErrorInfo errorInfo = new ErrorInfo();
				ItemInfo itemInfo = new ItemInfo();
				iRet = WorkerImports.TN_GetSelectedItem(workerId, x, itemInfo, errorInfo);
				GC.KeepAlive(this);
				if (0 == iRet) {
					throw ErrorHandler.HandleLibraryError(errorInfo);
				}
				// A new ThumbnailItem is created and placed at the return points
				array[index + x] = new ThumbnailItem(workerId, itemInfo);
				// Each returned item is a new wrapper, so any cached user tag is attached again by
				// ID.
				lock(typeof(CatchItemObjectTags))	{
					if (CatchItemObjectTags.CacheItemObjectTags.Contains(array[index + x].ID) == true) {
						array[index + x].UserTag = (CatchItemObjectTags.CacheItemObjectTags[array[index + x].ID]);
					}
				}
			}
		}

		/// <summary>
		/// Gets whether the collection has a fixed size.
		/// </summary>
		/// <value></value>
		public virtual bool IsFixedSize {
			get {
				return false;
			}
		}

		/// <summary>
		/// Gets whether the collection is read-only.
		/// </summary>
		/// <value></value>
		public virtual bool IsReadOnly {
			get {
				return false;
			}
		}

		/// <summary>
		/// Gets or sets the ThumbnailItem at the specified index.
		/// </summary>
		/// <param name="collectionIndex">The index of the item to retrieve.</param>
		/// <value></value>
		public virtual ThumbnailItem this[int collectionIndex] {
			get {
				int iRet = 0;

				ErrorInfo errorInfo = new ErrorInfo();
				ItemInfo itemInfo = new ItemInfo();
				iRet = WorkerImports.TN_GetSelectedItem(workerId, collectionIndex, itemInfo, errorInfo);
				GC.KeepAlive(this);
				if (0 == iRet) {
					throw ErrorHandler.HandleLibraryError(errorInfo);
				}
				// A new ThumbnailItem is created and placed at the return points
				ThumbnailItem item = new ThumbnailItem(workerId, itemInfo);
				lock(typeof(CatchItemObjectTags)) {
					if (CatchItemObjectTags.CacheItemObjectTags.Contains(item.ID) == true) {
						item.SetUserTagValueFromCache((CatchItemObjectTags.CacheItemObjectTags[item.ID]));
					}
				}
				// Returns the item
				return item;
			}

		}

		/// <summary>
		/// Adds an item to the end of the collection.
		/// </summary>
		/// <param name="item">The item to be added.</param>
		/// <returns>The new size of the collection.</returns>
		public virtual int Add(ThumbnailItem item) {
			if (item == null) {
				throw new System.ArgumentNullException("item", "ThumbnailItem");
			}
			// Changes are refused while an enumerator holds its lock.
			if (m_iLockCount > 0) {
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}
			int iRet = 0;
			int iNewIndex = -1;

			ErrorInfo errorInfo = new ErrorInfo();
			ItemInfo itemInfo = item.GetItemInfo();

			// An index of -1 asks the worker to append the item. The return value is a fresh
			// Count, not the new index.
			iRet = WorkerImports.TN_AddSelectedItem(workerId,-1,itemInfo,out iNewIndex,errorInfo);
			GC.KeepAlive(this);
			if (0 == iRet) {
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}
			//The item that was passed in should not be in the worker, so should not return
			// a newly created item.  They should be the same
			return Count;
		}

		/// <summary>
		/// Determines if the collection contains the item passed as parameter.
		/// 
		/// This is determined by comparing the ItemID property on each of the items that are in
		/// the collection and the ItemID of the item passed in as parameter.
		/// 
		/// Once the item is found, the method will return true and stop searching.
		/// </summary>
		/// <param name="item"></param>
		/// <returns>true if the item is present, otherwise false.</returns>
		public virtual bool Contains(ThumbnailItem item) {
			if (item == null) {
				throw new System.ArgumentNullException("item", "ThumbnailItem");
			}
			int iRet = 0;
			int iIndex = -1;

			ErrorInfo errorInfo = new ErrorInfo();
			ItemInfo itemInfo = item.GetItemInfo();

			iRet = WorkerImports.TN_GetSelectedItemIndex(workerId,itemInfo,out iIndex,errorInfo);
			GC.KeepAlive(this);
			if (0 == iRet) {
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}

			// The worker reports -1 when the item is not present.
			return ((-1 != iIndex) ? true : false);
		}

		/// <summary>
		/// Returns the index in a collection of a specified item.
		/// </summary>
		/// <param name="item">The item to locate in the collection.</param>
		/// <returns>The index of item if found in the collection; otherwise, -1.</returns>
		public virtual int IndexOf(ThumbnailItem item) {
			if (item == null) {
				throw new System.ArgumentNullException("item", "ThumbnailItem");
			}

			int iRet = 0;
			int iIndex = -1;

			ErrorInfo errorInfo = new ErrorInfo();
			ItemInfo itemInfo = item.GetItemInfo();

			iRet = WorkerImports.TN_GetSelectedItemIndex(workerId,itemInfo,out iIndex,errorInfo);
			GC.KeepAlive(this);

			if (0 == iRet) {
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}

			return iIndex;
		}

		/// <summary>
		/// Inserts an item into the collection at the specified index.
		/// This function works similar to an "Add" with an index, but this
		/// insert into the collection rather than append.
		/// </summary>
		/// <param name="collectionIndex"></param>
		/// <param name="item"></param>
		public virtual void Insert(int collectionIndex, ThumbnailItem item) {
			if (item == null) {
				throw new System.ArgumentNullException("item", "ThumbnailItem");
			}
			if (m_iLockCount > 0) {
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}
			int iRet = 0;
			int iNewIndex = -1;

			ErrorInfo errorInfo = new ErrorInfo();
			ItemInfo itemInfo = item.GetItemInfo();

			iRet = WorkerImports.TN_AddSelectedItem(workerId,collectionIndex,itemInfo,out iNewIndex,errorInfo);
			GC.KeepAlive(this);

			if (0 == iRet) {
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// 
		/// This operation completely removes the item from the collection.
		///
		/// This method differs from the other remove methods in that it uses the UniqueID of the
		/// ThumbnailItem to identify which item will be removed.  This means that the object references
		/// can be different, so long as they have the same UniqueID.  
		/// </summary>
		/// <param name="item"></param>
		public virtual void Remove(ThumbnailItem item) {
			if (item == null) {
				throw new System.ArgumentNullException("item", "ThumbnailItem");
			}
			if (m_iLockCount > 0) {
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}
			int iRet = 0;
			int iIndex = -1;

			ErrorInfo errorInfo = new ErrorInfo();

			// The item is matched by its ID, not by its reference.
			iRet = WorkerImports.TN_RemoveSelectedItemByUniqueID(workerId,item.ID,out iIndex,errorInfo);
			GC.KeepAlive(this);
			if (0 == iRet) {
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}
		}

		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		/// <param name="collectionIndex"></param>
		public virtual void RemoveAt(int collectionIndex) {
			if (m_iLockCount > 0) {
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}
			int iRet = 0;
			ErrorInfo errorInfo = new ErrorInfo();
			iRet = WorkerImports.TN_RemoveSelectedItemByIndex(workerId,collectionIndex,errorInfo);
			GC.KeepAlive(this);
			if (0 == iRet) {
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}
		}

		/// <summary>
		/// Removes all items in the collection.
		/// </summary>
		public new void Clear() {
			if (m_iLockCount > 0) {
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is Locked");
			}
			int iRet = 0;
			ErrorInfo errorInfo = new ErrorInfo();
			iRet = WorkerImports.TN_ClearSelectedItems(workerId);
			GC.KeepAlive(this);
			if (0 == iRet) {
				throw ErrorHandler.HandleLibraryError(errorInfo);
			}
		}

		internal void SelectionChange() {
		}
	}
}
