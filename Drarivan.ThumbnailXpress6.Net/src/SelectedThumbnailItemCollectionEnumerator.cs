using System;
using System.Collections;

namespace Drarivan.ThumbnailXpressSdk {

	/// <summary>
	/// Iteration is valid only while the enumerator is locked. Lock freezes the native
	/// selected-item list, and the collection refuses to change while the lock is held.
	/// </summary>
	public class SelectedThumbnailItemCollectionEnumerator: IEnumerator {
		private SelectedThumbnailItemCollection		m_collection;
		private bool								m_bLocked		= false;
		private int									m_iIndex		= -1;
		private IntPtr								m_workerId		= IntPtr.Zero;

		internal SelectedThumbnailItemCollectionEnumerator(SelectedThumbnailItemCollection collection,IntPtr workerId) {
			m_collection	= collection;
			m_workerId      = workerId;
		}

		/// <summary>
		/// Advances this enumerator to the next ThumbnailItem in the collection.
		/// </summary>
		/// <returns>true if the enumerator has iterated past the end of the collection else returns false</returns>
		public bool MoveNext() {
			if (!m_bLocked) {
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");
			}
			// The count is read from the worker on every step, so the loop depends on the lock to
			// keep that count stable.
			if (m_iIndex<m_collection.Count-1) {
				m_iIndex++;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resets this enumerator to its initial state.
		/// </summary>
		public void Reset() {
			if (!m_bLocked) {
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");
			}
			m_iIndex = -1;
		}

		/// <summary>
		/// Locks this emumerator and protects the state of the underlying collection
		/// while enumerating. This insures that the underlying collection wont change 
		/// state while enuemrating (i.e accidentally calling Clear while 
		/// enumerating).  It is important to call unlock this to guarantee that the
		/// underlying collectoion is put back into the default state.
		/// </summary>
		public void Lock() {
			int iRet = 0;
			iRet = WorkerImports.TN_EnumeratorLockSelectedItemList(m_workerId);
			GC.KeepAlive(this);
			if (0 == iRet) {
				throw ErrorHandler.HandleLibraryError("TN_EnumeratorLockSelectedItemList failed");
			}
			// The flag is set only after the native lock succeeds, so a failed Lock leaves the
			// enumerator unlocked.
			if (!m_bLocked) {
				m_collection.m_iLockCount++;
			}
			m_bLocked = true;
		}

		/// <summary>
		/// Unlocks this emumerator and the underlying collectoion.  It is important to
		/// call unlock this to guarantee that the underlying collectoion is put back into 
		/// the default state.
		/// </summary>
		public void Unlock() {
			if (!m_bLocked) {
				throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");
			}
			int iRet = 0;

			iRet = WorkerImports.TN_EnumeratorUnlockSelectedItemList(m_workerId);
			GC.KeepAlive(this);
			if (0 == iRet) {
				throw ErrorHandler.HandleLibraryError("TN_EnumeratorUnlockSelectedItemList failed");
			}
			// If the native unlock fails, the flag stays true, and Add, Remove and Clear keep
			// throwing.
			m_collection.m_iLockCount--;
			m_bLocked = false;
		}

		object IEnumerator.Current {
			get {
				if (!m_bLocked) {
					throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");
				}
				// Current is invalid before the first MoveNext and after Reset.
				if (-1 == m_iIndex) {
					throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator index is invalid");
				}
				return m_collection[m_iIndex];
			}
		}

		/// <summary>
		/// Gets the current ThumbnailItem in the enumeration.
		/// </summary>
		/// <value></value>
		public ThumbnailItem Current {
			get {
				if (!m_bLocked) {
					throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator is not Locked");
				}
				if (-1 == m_iIndex) {
					throw new System.InvalidOperationException("SelectedThumbnailItemCollectionEnumerator index is invalid");
				}
				return m_collection[m_iIndex];
			}
		}
	}
}
