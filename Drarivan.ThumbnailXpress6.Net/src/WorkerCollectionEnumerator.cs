using System;
using System.Collections;

namespace Drarivan.ThumbnailXpressSdk
{
	/// <summary>
	/// The enumerator of a collection that lives in the native worker. Iteration is valid only
	/// while the enumerator is locked: Lock freezes the worker's list, and the collection refuses
	/// to change while the lock is held. Call Unlock afterwards.
	/// </summary>
	public abstract class WorkerCollectionEnumerator : IEnumerator
	{
		private bool	m_bLocked	= false;
		private int		m_iIndex	= -1;

		internal WorkerCollectionEnumerator()
		{
		}

		// The collection's count and items, and the worker calls that lock and unlock its list.
		internal abstract int ItemCount { get; }
		internal abstract object GetItem(int index);
		internal abstract int LockList();
		internal abstract int UnlockList();
		// The number of the collection's enumerators that hold the lock.
		internal abstract int LockCount { get; set; }

		private void ThrowIfNotLocked()
		{
			if (!m_bLocked)
			{
				throw new System.InvalidOperationException(GetType().Name + " is not Locked");
			}
		}

		/// <summary>
		/// Advances this enumerator to the next element of the collection.
		/// </summary>
		/// <returns>false once the enumerator has passed the end of the collection</returns>
		public bool MoveNext()
		{
			ThrowIfNotLocked();
			// The count is read from the worker on every step; the lock keeps it stable.
			if (m_iIndex < ItemCount - 1)
			{
				m_iIndex++;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resets this enumerator to its initial state.
		/// </summary>
		public void Reset()
		{
			ThrowIfNotLocked();
			m_iIndex = -1;
		}

		/// <summary>
		/// Locks this enumerator and the collection, so that the collection cannot change while
		/// it is enumerated.
		/// </summary>
		public void Lock()
		{
			int iRet = LockList();
			GC.KeepAlive(this);
			if (0 == iRet)
			{
				throw ErrorHandler.HandleLibraryError(GetType().Name + " Lock failed");
			}
			if (!m_bLocked)
			{
				LockCount++;
			}
			m_bLocked = true;
		}

		/// <summary>
		/// Unlocks this enumerator and the collection.
		/// </summary>
		public void Unlock()
		{
			ThrowIfNotLocked();
			int iRet = UnlockList();
			GC.KeepAlive(this);
			if (0 == iRet)
			{
				throw ErrorHandler.HandleLibraryError(GetType().Name + " Unlock failed");
			}
			LockCount--;
			m_bLocked = false;
		}

		object IEnumerator.Current
		{
			get
			{
				return CurrentItem;
			}
		}

		internal object CurrentItem
		{
			get
			{
				ThrowIfNotLocked();
				// Current is invalid before the first MoveNext and after Reset.
				if (-1 == m_iIndex)
				{
					throw new System.InvalidOperationException(GetType().Name + " index is invalid");
				}
				return GetItem(m_iIndex);
			}
		}
	}
}
