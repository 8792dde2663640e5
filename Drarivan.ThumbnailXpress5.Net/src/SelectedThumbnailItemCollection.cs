using System;
using System.Collections;
  
namespace Drarivan.ThumbnailXpressSdk
{
	//------------------------------------------------------------------------- 
	// SelectedThumbnailItemCollectionEnumerator      
	//-------------------------------------------------------------------------
	/// <summary>
	/// iterator for collection of selected thumbnail items.
	/// </summary>
	public class SelectedThumbnailItemCollectionEnumerator : IEnumerator
	{
        /// <summary>
        /// The enumerator does not hold items. Every step reads through the collection's indexer,
        /// which calls into the native list.
        /// </summary>
        private SelectedThumbnailItemCollection m_collection;
        /// <summary>
        /// A managed flag that mirrors the native lock. Current, MoveNext, Reset and Unlock all
        /// require it to be set. The collection's edit methods, apart from Contains and IndexOf,
        /// refuse while any of its enumerators has it set.
        /// </summary>
        private bool m_bLocked  = false;
        /// <summary>
        /// -1 means before the first item; Current throws until MoveNext has moved forward.
        /// </summary>
        private int  m_iIndex = -1;
        private IntPtr m_workerId = IntPtr.Zero;
		
        //---------------------------------------------------------------------
        internal SelectedThumbnailItemCollectionEnumerator( SelectedThumbnailItemCollection collection,
                                                            IntPtr workerId )
        {
            m_collection = collection;
            m_workerId = workerId;
        }

        //---------------------------------------------------------------------
        object IEnumerator.Current
        {
            get
            {
                if( !m_bLocked )
                    throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is not Locked" );
                if( -1 == m_iIndex )	
					throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator index is invalid" );
				// The item is fetched from native code on each read, so two reads give separate
				// ThumbnailItem objects.
				return m_collection[ m_iIndex ];
			}
		}
          public ThumbnailItem Current
		{
			get
			{
                if( !m_bLocked )
                    throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is not Locked" );
                if( -1 == m_iIndex )	
					throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator index is invalid" );
				return m_collection[ m_iIndex ];
			}
		}
        //---------------------------------------------------------------------        
        /// <summary>
		///  MoveNext
		///</summary>
		public bool MoveNext()
		{
            if( !m_bLocked )
                throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is not Locked" );
            // Count is read from native code on every call. For an empty selection, Count - 1 is
            // -1, so this returns false at once.
            if ( m_iIndex < ( m_collection.Count - 1 ) )
			{
				m_iIndex++;
				return true;
			}
			return false;
		}

        //---------------------------------------------------------------------        
        /// <summary>
		///  Reset
		///</summary>
		public void Reset()
		{
            if( !m_bLocked )
                throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is not Locked" );
            // Only moves the position back; the lock stays held.
            m_iIndex = -1;
		}
        //---------------------------------------------------------------------        
        /// <summary>
        /// Lock the collection so that changes do not crash the API.
		///</summary>
        public void Lock()
        {
            int iRes = 0;
            // Lock does not check m_bLocked, so calling it twice locks the native list twice,
            // while one Unlock clears the flag.
            iRes = WorkerImports.TN_EnumeratorLockSelectedItemList( m_workerId );
            GC.KeepAlive(this);
            if( iRes == 0 )
            {
                throw ErrorHandler.HandleLibraryError( "TN_EnumeratorLockSelectedItemList failed" );
            }
            // The flag is set only after the native lock succeeds, so a failed lock leaves the
            // enumerator unusable and edits still allowed.
            if( !m_bLocked )
                m_collection.m_iLockCount++;
            m_bLocked = true;
        }

        //---------------------------------------------------------------------        
        /// <summary>
        ///  Unlock the collection so that changes do not crash the API.
		///</summary>
        public void Unlock()
        {
            if( !m_bLocked )
                throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is not Locked" );

            int iRes = 0;
            // The flag is cleared only if the native unlock succeeds; after a failure the
            // collection stays locked against edits.
            iRes = WorkerImports.TN_EnumeratorUnlockSelectedItemList( m_workerId );
            GC.KeepAlive(this);
            if( iRes == 0 )
            {
                throw ErrorHandler.HandleLibraryError( "TN_EnumeratorUnlockSelectedItemList failed" );
            }
            m_collection.m_iLockCount--;
            m_bLocked = false;
        }
    }
	//------------------------------------------------------------------------- 
	// SelectedThumbnailItemCollection      
	//-------------------------------------------------------------------------
	/// <summary>
	/// The class represents a collection of selected ThumbnailItem objects.
	/// </summary>
	/// <remarks>
    /// <p>The collection can also be used to set the selection state on an
	/// item. The identity of a ThumbnailItem object is based on the unique id.</p>
	/// <p>Call GetEnumerator to access the collection of ThumbnailItem objects.
	/// You cannot edit the ThumbnailItem content while an enumerator is called.
    /// You must use the Lock function before getting the enumerator and
	/// calling Unlock after processing ( setting / getting properties of the object )</p>
	/// </remarks> 
	public class SelectedThumbnailItemCollection : CollectionBase
	{
		
        /// <summary>
        /// The number of this collection's enumerators that hold the lock.
        /// </summary>
        internal int m_iLockCount = 0;
        private IntPtr workerId = IntPtr.Zero;
            
        //---------------------------------------------------------------------        
        internal SelectedThumbnailItemCollection( IntPtr instanceId )
        {
            workerId = instanceId;
        }
	
        //---------------------------------------------------------------------        
        /// <summary>
		/// GetEnumerator
		///</summary>
		/// <returns>Enumerator</returns>
		/// <remarks>
        /// <p>Call GetEnumerator to access the collection of ThumbnailItem objects.
       	///</p></remarks>
		public virtual SelectedThumbnailItemCollectionEnumerator GetEnumerator()
		{
			// A new enumerator for each walk, so walks, nested or one after another, each keep
			// their own position.
			return new SelectedThumbnailItemCollectionEnumerator( this, workerId );
		}
		
        //---------------------------------------------------------------------        
        /// <summary>
		///  Returns the number of items in the selected item collection.
		///</summary>
		/// <returns>int</returns>
		public new int Count
		{
			get
			{
                int iRes = 0;
                int count = 0;

                // Count comes from the native list, not from the CollectionBase storage, which
                // this class never fills.
                iRes = WorkerImports.TN_GetSelectedItemCount( workerId, out count );
                GC.KeepAlive(this);
                if( iRes == 0 )
                {
                    throw ErrorHandler.HandleLibraryError( "Get count failed." );
                }
                return count;
            }
		}

        //---------------------------------------------------------------------        
        /// <summary>
		///  Not supported in ThumbnailXpress
		///</summary>
		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

        //---------------------------------------------------------------------        
        /// <summary>
		///  Not supported in ThumbnailXpress
		///</summary>
		public virtual Object SyncRoot
		{
			get
			{
				// The base List is never used for items, so locking on this root does not
				// coordinate with changes made in native code.
				return List.SyncRoot;
			}
		}

        //---------------------------------------------------------------------        
        /// <summary>
		///  Copy the thumbnail item at the current index into an array
		///</summary>
        /// <param name="array">Array of thumbnails to copy to</param>
        /// <param name="index">Where in this collection to start copy</param>      
        /// <remarks>
        /// <p>Call GetEnumerator to access the collection of ThumbnailItem objects.
        /// You cannot edit the ThumbnailItem content while an enumerator is called.
        /// You must use the Lock function before getting the enumerator and
        /// calling Unlock after processing ( setting / getting properties of the object )
		///</p></remarks>
		public virtual void CopyTo(ThumbnailItem[] array, int index)
		{
			// Count is read on every pass, so the loop length follows the native list if it
			// changes during the copy. The array must have room for index + Count entries. For
			// example, with index 2 and 3 selected items, slots 2 to 4 are written.
			for( int i=0; i < this.Count; i++ )
			{
                int iRes = 0;
                ErrorInfo eInfo = new ErrorInfo();
                ItemInfo itemInfo = new ItemInfo();

                iRes = WorkerImports.TN_GetSelectedItem( workerId, i, itemInfo, eInfo );
                GC.KeepAlive(this);
                if( iRes == 0 )
                {
                    throw ErrorHandler.HandleLibraryError( eInfo );
                }
                // Here index is the starting position in the destination array, not in the
                // collection.
                array[ index + i ] = new ThumbnailItem( workerId, itemInfo );

				// The tag cache is shared, so it is locked on its type for each lookup. A cached
				// user tag for the item's ID is applied to the new object.
				lock( typeof( CatchItemObjectTags) )
				{
					if(CatchItemObjectTags.CacheItemObjectTags.Contains( array[ index + i ].ID ) )
					{
						// Sets UserTag through the property, whereas the indexer uses
						// SetUserTagValueFromCache.
						array[ index + i ].UserTag = CatchItemObjectTags.CacheItemObjectTags[ array[ index+i  ].ID];
					}
				}
			}
		}

        //---------------------------------------------------------------------        
        /// <summary>
		///  Not supported in ThumbnailXpress
		///</summary>
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

        //---------------------------------------------------------------------        
        /// <summary>
		///  Not implemented in ThumbnailXpress
		///</summary>
		public new virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		
        //---------------------------------------------------------------------        
        /// <summary>
		///  Gets item at a specified logichal  index of the collection.
		///</summary>
        /// <param name="collectionIndex">index of the item</param>      
        /// <remarks>
        /// <p>Call GetEnumerator to access the collection of ThumbnailItem objects.
        /// You cannot edit the ThumbnailItem content while an enumerator is called.
        /// You must use the Lock function before getting the enumerator and
        /// calling Unlock after processing ( setting / getting properties of the object )
		///</p></remarks>
		/// <returns>ThumbnailItem</returns> 
		public virtual ThumbnailItem this[int collectionIndex] 
		{
			get 
			{
                int iRes = 0;
                ErrorInfo eInfo = new ErrorInfo();
                ItemInfo itemInfo = new ItemInfo();

                // The index is passed to native code unchecked; range errors come back through
                // eInfo.
                iRes = WorkerImports.TN_GetSelectedItem( workerId, collectionIndex, itemInfo, eInfo );
                GC.KeepAlive(this);
                if( iRes == 0 )
                {
                    throw ErrorHandler.HandleLibraryError( eInfo );
                }
                ThumbnailItem item = new ThumbnailItem( workerId, itemInfo );
			
				// Each fetch builds a new ThumbnailItem, so any user tag must be restored from the
				// shared cache by ID.
				lock( typeof( CatchItemObjectTags ) )
				{
					if(CatchItemObjectTags.CacheItemObjectTags.Contains( item.ID ) )
					{
						item.SetUserTagValueFromCache(
							CatchItemObjectTags.CacheItemObjectTags[ item.ID ] );
					}
				}
				return item;
            }
		}
		
        //---------------------------------------------------------------------        
        /// <summary>
		///  Add and item to the end of the collection
		///</summary>
        /// <param name="item">Thumbnail item to add in the list of items</param>      
        /// <remarks>
        /// <p>
        /// You cannot edit the ThumbnailItem collection while an enumerator is opened.
        /// You must use the Lock function before getting the enumerator and
        /// calling Unlock after processing ( setting / getting properties of the object )
		///</p></remarks>
		/// <returns>the number of items in the collection after the add</returns> 
		public virtual int Add( ThumbnailItem item )
		{
            if( null == item )
                throw new ArgumentNullException( "item", "ThumbnailItem" );
            
            if( m_iLockCount > 0 )
                throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is Locked" );
			
            int iRes = 0;
            int index = -1;
            ErrorInfo eInfo = new ErrorInfo();
            ItemInfo itemInfo = item.GetItemInfo();
            
            // An index of -1 asks the native list to append. The slot it reports is ignored, and
            // the new Count is returned instead.
            iRes = WorkerImports.TN_AddSelectedItem( workerId, -1, itemInfo, out index, eInfo );
            GC.KeepAlive(this);
            if( iRes == 0 )
            {
                throw ErrorHandler.HandleLibraryError( eInfo );
            }
            // This makes a second native call. The count could differ from the slot the item went
            // into.
            return Count;
		}

        //---------------------------------------------------------------------        
        /// <summary>
		/// This method determines the existence of specified thumbnail item
		/// in the collection.
		/// </summary>
        /// <param name="item">Thumbnail item to check in the list of items</param>      
        /// <remarks>
        /// <p>
        /// You cannot edit the ThumbnailItem collection while an enumerator is opened.
        /// You must use the Lock function before getting the enumerator and
        /// calling Unlock after processing ( setting / getting properties of the object )
		///</p></remarks>
		/// <returns>boolean </returns>
		public  virtual bool Contains( ThumbnailItem item )
		{
            // Contains is not refused while locked; it only reads.
            if( null == item )
                throw new ArgumentNullException( "item", "ThumbnailItem" );
            
            int iRes = 0;
            int index = -1;
            ErrorInfo eInfo = new ErrorInfo();
            ItemInfo itemInfo = item.GetItemInfo();

            iRes = WorkerImports.TN_GetSelectedItemIndex( workerId, itemInfo, out index, eInfo );
            GC.KeepAlive(this);
            if( iRes == 0 )
            {
                throw ErrorHandler.HandleLibraryError( eInfo );
            }
            
            // The native call reports -1 when the item is not in the selection.
            return (index == -1) ? false : true;
		}
        //---------------------------------------------------------------------        
        /// <summary>
		/// This method determines the existence of specified thumbnail item
		/// in the collection
		/// </summary>
        /// <param name="item">Thumbnail item to search in the list of items</param>      
        /// <remarks>
        /// <p>
        /// You cannot edit the ThumbnailItem collection while an enumerator is opened.
        /// You must use the Lock function before getting the enumerator and
        /// calling Unlock after processing ( setting / getting properties of the object )
		///</p></remarks>
		/// <returns>index or -1</returns>
		public virtual int IndexOf( ThumbnailItem item )
		{
            if( null == item )
                throw new ArgumentNullException( "item", "ThumbnailItem" );
            
            int iRes = 0;
            int index = -1;
            ErrorInfo eInfo = new ErrorInfo();
            ItemInfo itemInfo = item.GetItemInfo();

            iRes = WorkerImports.TN_GetSelectedItemIndex( workerId, itemInfo, out index, eInfo );
            GC.KeepAlive(this);
            if( iRes == 0 )
            {
                throw ErrorHandler.HandleLibraryError( eInfo );
            }
            return index;
		}

        //---------------------------------------------------------------------        
        /// <summary>
		/// This method inserts an element to the collection at a specified location.
		/// </summary>
        /// <param name="collectionIndex">index of the item to insert at</param>      
        /// <param name="item">Thumbnail item to insert in the list of items</param>      
        /// <remarks>
        /// <p>
        /// You cannot edit the ThumbnailItem collection while an enumerator is opened.
        /// You must use the Lock function before getting the enumerator and
        /// calling Unlock after processing ( setting / getting properties of the object )
		///</p></remarks>
		/// <returns>void</returns> 
		public virtual void Insert(int collectionIndex, ThumbnailItem item)
		{
			if( null == item )
				throw new ArgumentNullException( "item", "ThumbnailItem" );
            
            if( m_iLockCount > 0 )
                throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is Locked" );
            
            int iRes = 0;
            int index = -1;
            ErrorInfo eInfo = new ErrorInfo();
            ItemInfo itemInfo = item.GetItemInfo();

            // Uses the same native call as Add, with the caller's index in place of -1.
            iRes = WorkerImports.TN_AddSelectedItem( workerId, collectionIndex, itemInfo, out index, eInfo );
            GC.KeepAlive(this);
            if( iRes == 0 )
            {
                throw ErrorHandler.HandleLibraryError( eInfo );
            }
        }

        //---------------------------------------------------------------------        
        /// <summary>
		/// This method removes the first occurrence of specific thumbnail item from 
		/// the collection.
		/// </summary>
        /// <param name="item">Thumbnail item to remove</param>      
        /// <remarks>
        /// <p>
        /// You cannot edit the ThumbnailItem collection while an enumerator is opened.
        /// You must use the Lock function before getting the enumerator and
        /// calling Unlock after processing ( setting / getting properties of the object )
		///</p></remarks>
		/// <returns>void</returns> 
		public virtual void Remove( ThumbnailItem item )
		{
            if( null == item )
                throw new ArgumentNullException( "item", "ThumbnailItem" );
            
            if( m_iLockCount > 0 )
                throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is Locked" );
            
            int iRes = 0;
            int index = -1;
            ErrorInfo eInfo = new ErrorInfo();

            // Removes by the item's unique ID, not by reference or index. This matches the
            // collection's rule that an item's identity is its ID.
            iRes = WorkerImports.TN_RemoveSelectedItemByUniqueID( workerId, item.ID, out index, eInfo );
            GC.KeepAlive(this);
            if( iRes == 0 )
            {
                throw ErrorHandler.HandleLibraryError( eInfo );
            }
        }
   
        //---------------------------------------------------------------------        
        /// <summary>
		/// This method removes the element at a specified location from the 
		/// collection.
		/// </summary>
        /// <param name="collectionIndex">index of the item</param>      
        /// <remarks>
        /// <p>
        /// You cannot edit the ThumbnailItem collection while an enumerator is opened.
        /// You must use the Lock function before getting the enumerator and
        /// calling Unlock after processing ( setting / getting properties of the object )
		///</p></remarks>
		/// <returns>void</returns> 
        public virtual void RemoveAt( int collectionIndex )
        {
            if( m_iLockCount > 0 )
                throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is Locked" );
            
            int iRes = 0;
            ErrorInfo eInfo = new ErrorInfo();

            iRes = WorkerImports.TN_RemoveSelectedItemByIndex( workerId, collectionIndex, eInfo );
            GC.KeepAlive(this);
            if( iRes == 0 )
            {
                throw ErrorHandler.HandleLibraryError( eInfo );
            }
        }

        //---------------------------------------------------------------------        
        /// <summary>
		/// This method removes all elements from the collection.
		/// </summary>
        /// <remarks>
        /// <p>
        /// You cannot edit the ThumbnailItem collection while an enumerator is opened.
        /// You must use the Lock function before getting the enumerator and
        /// calling Unlock after processing ( setting / getting properties of the object )
		///</p></remarks>
        public new void Clear()
        {
            if( m_iLockCount > 0 )
                throw new System.InvalidOperationException( "SelectedThumbnailItemCollectionEnumerator is Locked" );

            int iRes = 0;
            ErrorInfo eInfo = new ErrorInfo();

            // TN_ClearSelectedItems does not take eInfo, so a failure is reported with an empty
            // ErrorInfo.
            iRes = WorkerImports.TN_ClearSelectedItems( workerId );
            GC.KeepAlive(this);
            if( iRes == 0 )
            {
                throw ErrorHandler.HandleLibraryError( eInfo );
            }
        }

        /// <summary>
        /// Currently empty; callers within the assembly can invoke it without effect.
        /// </summary>
        internal void SelectionChange( )
        {
        }       
	}
}
