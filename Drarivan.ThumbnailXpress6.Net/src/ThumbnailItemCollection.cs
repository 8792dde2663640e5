using System;
using System.Collections;

namespace Drarivan.ThumbnailXpressSdk
{
	/// <summary>
	/// The thumbnails of the control. The items live in the native worker, not in CollectionBase's
	/// list: every member queries the worker, and each ThumbnailItem returned is a new view of a
	/// worker item, which its ID identifies. User tags are kept by ID in CatchItemObjectTags.
	/// </summary>
	public class ThumbnailItemCollection : CollectionBase
	{
		// The number of this collection's enumerators that hold the lock.
		internal int m_iLockCount = 0;
		private IntPtr workerId = IntPtr.Zero;

		/// <summary>
		/// The position that makes the worker append.
		/// </summary>
		private const int APPEND_INDEX = -1;

		internal ThumbnailItemCollection(IntPtr instanceId)
		{
			workerId = instanceId;
		}

		/// <summary>
		/// Returns a new ThumbnailItemCollectionEnumerator for iterating over the collection. It
		/// must be locked while it is used.
		/// </summary>
		public new ThumbnailItemCollectionEnumerator GetEnumerator()
		{
			return new ThumbnailItemCollectionEnumerator(this, workerId);
		}

		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		public new int Count
		{
			get
			{
				int count = 0;
				int iRet = WorkerImports.TN_GetItemCount(workerId, out count);
				GC.KeepAlive(this);
				if (0 == iRet)
				{
					throw ErrorHandler.HandleLibraryError("Get count failed.");
				}
				return count;
			}
		}

		/// <summary>
		/// Gets the ThumbnailItem at the specified index.
		/// </summary>
		/// <param name="collectionIndex">The index of the item to retrieve.</param>
		public virtual ThumbnailItem this[int collectionIndex]
		{
			get
			{
				ErrorInfo errorInfo = new ErrorInfo();
				ItemInfo itemInfo = new ItemInfo();
				return NewItem(WorkerImports.TN_GetItem(workerId, collectionIndex, itemInfo, errorInfo), itemInfo, errorInfo);
			}
		}

		/// <summary>
		/// Returns the item the worker knows by this ID.
		/// </summary>
		internal ThumbnailItem GetItemFromID(int itemID)
		{
			ErrorInfo errorInfo = new ErrorInfo();
			ItemInfo itemInfo = new ItemInfo();
			return NewItem(WorkerImports.TN_GetItemFromID(workerId, itemID, itemInfo, errorInfo), itemInfo, errorInfo);
		}

		// A new view of the worker item that a TN_GetItem call filled, with the user tag cached
		// for its ID.
		private ThumbnailItem NewItem(int iRet, ItemInfo itemInfo, ErrorInfo errorInfo)
		{
			ThrowIfFailed(iRet, errorInfo);
			ThumbnailItem item = new ThumbnailItem(workerId, itemInfo);
			lock (typeof(CatchItemObjectTags))
			{
				if (CatchItemObjectTags.CacheItemObjectTags.Contains(item.ID))
				{
					item.SetUserTagValueFromCache(CatchItemObjectTags.CacheItemObjectTags[item.ID]);
				}
			}
			return item;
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
				throw new System.InvalidOperationException("ThumbnailItemCollectionEnumerator is Locked");
			}
		}

		/// <summary>
		/// Adds an item, made with CreateThumbnailItem, to the end of the collection.
		/// </summary>
		/// <param name="item">The item to be added.</param>
		/// <returns>The index of the new item.</returns>
		public virtual int Add(ThumbnailItem item)
		{
			return AddItem(APPEND_INDEX, item, false);
		}

		/// <summary>
		/// Inserts an item, made with CreateThumbnailItem, into the collection at the specified
		/// index.
		/// </summary>
		public virtual void Insert(int collectionIndex, ThumbnailItem item)
		{
			AddItem(collectionIndex, item, false);
		}

		/// <summary>
		/// Adds an item whose image comes from a stream, to the end of the collection. The data is
		/// what the item read with FromStream before it was added; without it, the LoadFromStream
		/// event asks for the data when the thumbnail is generated.
		/// </summary>
		/// <returns>The index of the new item.</returns>
		public virtual int AddItemFromStream(ThumbnailItem item)
		{
			return AddItem(APPEND_INDEX, item, true);
		}

		/// <summary>
		/// Inserts an item whose image comes from a stream at the specified index. See
		/// AddItemFromStream.
		/// </summary>
		public virtual void InsertItemFromStream(int collectionIndex, ThumbnailItem item)
		{
			AddItem(collectionIndex, item, true);
		}

		private int AddItem(int collectionIndex, ThumbnailItem item, bool fromStream)
		{
			if (item == null)
			{
				throw new System.ArgumentNullException("item", "ThumbnailItem");
			}
			ThrowIfLocked();
			byte[] buffer = null;
			if (fromStream)
			{
				item.SetOpMaskBit(ThumbnailOpBits.LoadFromMemory);
				buffer = item.GetStreamBuffer();
			}
			int iNewIndex = -1;
			ErrorInfo errorInfo = new ErrorInfo();
			ItemInfo itemInfo = item.GetItemInfo();
			// A file item is verified by the worker; a stream item has no file to verify.
			ThrowIfFailed(WorkerImports.TN_AddItem(workerId, collectionIndex, itemInfo,
				fromStream ? (int)BOOL.FALSE : (int)BOOL.TRUE, out iNewIndex,
				buffer, (buffer == null) ? 0 : buffer.Length, errorInfo), errorInfo);
			// The worker has written the new ID into itemInfo: the item now views the worker item,
			// and a tag it was given while detached is kept for that ID.
			item.SetFromItemInfo(itemInfo);
			if (item.UserTag != null)
			{
				item.m_SetObjectTag(item.ID, item.UserTag);
			}
			return iNewIndex;
		}

		/// <summary>
		/// Adds the items of a file at the specified index: one item, or one per page.
		/// </summary>
		/// <param name="filename">The file.</param>
		/// <param name="insertPosition">The index of the first new item; -1 appends.</param>
		/// <param name="expandMultiPage">true to add one item per page of a multi-page file.</param>
		/// <returns>The number of items added.</returns>
		public virtual int AddItemsFromFile(string filename, int insertPosition, bool expandMultiPage)
		{
			ThrowIfLocked();
			int addCount = 0;
			ErrorInfo errorInfo = new ErrorInfo();
			ThrowIfFailed(WorkerImports.TN_AddFileItems(workerId, filename, insertPosition,
				expandMultiPage ? (int)BOOL.TRUE : (int)BOOL.FALSE, out addCount, errorInfo), errorInfo);
			return addCount;
		}

		/// <summary>
		/// Adds the items of a directory, as the Filters select them, at the specified index.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="insertPosition">The index of the first new item; -1 appends.</param>
		/// <returns>The number of items added.</returns>
		public virtual int AddItemsFromDirectory(string directory, int insertPosition)
		{
			ThrowIfLocked();
			int addCount = 0;
			ErrorInfo errorInfo = new ErrorInfo();
			ThrowIfFailed(WorkerImports.TN_AddDirectoryItems(workerId, directory, insertPosition, out addCount, errorInfo), errorInfo);
			return addCount;
		}

		/// <summary>
		/// Removes an item from the collection. The item is matched by its ID, and is in no
		/// collection afterwards.
		/// </summary>
		public virtual void Remove(ThumbnailItem item)
		{
			if (item == null)
			{
				throw new System.ArgumentNullException("item", "ThumbnailItem");
			}
			ThrowIfLocked();
			int iIndex = -1;
			int itemId = item.ID;
			ErrorInfo errorInfo = new ErrorInfo();
			ThrowIfFailed(WorkerImports.TN_RemoveItem(workerId, item.GetItemInfo(), out iIndex, errorInfo), errorInfo);
			item.SetIDAsNotInCollection();
			item.SetObjectTag(itemId, null);
		}

		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		public new void RemoveAt(int collectionIndex)
		{
			ThrowIfLocked();
			ThumbnailItem item = this[collectionIndex];
			ErrorInfo errorInfo = new ErrorInfo();
			ThrowIfFailed(WorkerImports.TN_RemoveItemByIndex(workerId, collectionIndex, errorInfo), errorInfo);
			item.SetObjectTag(item.ID, null);
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		public new void Clear()
		{
			ThrowIfLocked();
			for (int i = 0; i < Count; i++)
			{
				ThumbnailItem item = this[i];
				item.SetObjectTag(item.ID, null);
			}
			int iRet = WorkerImports.TN_ClearItems(workerId);
			GC.KeepAlive(this);
			if (0 == iRet)
			{
				throw ErrorHandler.HandleLibraryError("Clear items failed.");
			}
		}

		/// <summary>
		/// Has the worker read the files and directories of the items again.
		/// </summary>
		/// <returns>true if any item changed.</returns>
		public virtual bool Refresh()
		{
			ThrowIfLocked();
			int didChange = (int)BOOL.FALSE;
			int totalItemCount = 0;
			ErrorInfo errorInfo = new ErrorInfo();
			ThrowIfFailed(WorkerImports.TN_RefreshItems(workerId, out didChange, out totalItemCount, errorInfo), errorInfo);
			return (didChange != (int)BOOL.FALSE);
		}
	}

	/// <summary>
	/// The enumerator of ThumbnailItemCollection.
	/// </summary>
	public class ThumbnailItemCollectionEnumerator : WorkerCollectionEnumerator
	{
		private ThumbnailItemCollection	m_collection;
		private IntPtr					m_workerId	= IntPtr.Zero;

		internal ThumbnailItemCollectionEnumerator(ThumbnailItemCollection collection, IntPtr workerId)
		{
			m_collection = collection;
			m_workerId = workerId;
		}

		internal override int ItemCount { get { return m_collection.Count; } }
		internal override object GetItem(int index) { return m_collection[index]; }
		internal override int LockList() { return WorkerImports.TN_EnumeratorLockItemList(m_workerId); }
		internal override int UnlockList() { return WorkerImports.TN_EnumeratorUnlockItemList(m_workerId); }
		internal override int LockCount { get { return m_collection.m_iLockCount; } set { m_collection.m_iLockCount = value; } }

		/// <summary>
		/// Gets the current ThumbnailItem in the enumeration.
		/// </summary>
		public ThumbnailItem Current
		{
			get
			{
				return (ThumbnailItem)CurrentItem;
			}
		}
	}
}
