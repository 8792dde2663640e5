/*
 * Holds DrarivanComponent rows in an untyped CollectionBase list and reports additions and
 * replacements through PropertyChanged under the single name "LicenseAdded". Rows can be reached
 * by integer position or by an access-key string, and the string form uses a linear search over
 * each row's AccessKey.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Drarivan.ULF.LicenseManager
{
    public class DrarivanComponentCollection : System.Collections.CollectionBase, INotifyPropertyChanged
    {
        #region Constructor(s)

        public DrarivanComponentCollection()
        {
            return;
        }
        
        public DrarivanComponentCollection(DrarivanProduct parent)
        {
            this.parent = parent;
        }
        #endregion

        #region Private Member(s)

        DrarivanProduct parent;

        private bool raisePropertyChanged = true;

        #endregion

        #region PropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null && this.RaisePropertyChanged == true)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region Internal Properties

        internal bool RaisePropertyChanged
        {
            get
            {
                return this.raisePropertyChanged;
            }
            set
            {
                this.raisePropertyChanged = value;
            }
        }
        #endregion

        #region Protected Method(s)

        /// <summary>
        /// CollectionBase calls this after Add or Insert succeeds. Removals and Clear raise no
        /// event because their hooks are not overridden.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            this.NotifyPropertyChanged("LicenseAdded");
        }

        /// <summary>
        /// A replacement through the indexer is also reported as "LicenseAdded". It runs only when
        /// the indexer's setter stores a different object.
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            this.NotifyPropertyChanged("LicenseAdded");
        }

        #endregion

        #region Indexer

        /// <summary>
        /// A string index is treated as an access key. Any other index is unboxed to int, so a
        /// boxed long or another type throws InvalidCastException rather than being converted.
        /// </summary>
        public DrarivanComponent this[object index]
        {
            get
            {
                int theIndex;

                if (index is String)
                {
                    theIndex = GetIndexOfAccessKey(index as String);

                    if (theIndex < 0)
                    {
                        throw new System.ApplicationException("There is no LicenseDisplayItem with the given access key in this list.");
                    }
                }
                else
                {
                    theIndex = (int)index;
                }

                return (DrarivanComponent)List[theIndex];
            }

            set
            {
                int theIndex;

                if (index is String)
                {
                    theIndex = GetIndexOfAccessKey(index as String);

                    if (theIndex < 0)
                    {
                        throw new System.ApplicationException("There is no LicenseDisplayItem with the given access key in this list.");
                    }
                }
                else
                {
                    theIndex = (int)index;
                }

                // This is a reference comparison, so assigning the row already at that position
                // skips the store, and OnSetComplete and its event do not fire.
                if (List[theIndex] != value)
                {
                    List[theIndex] = value;
                }
            }
        }
        #endregion

        #region CollectionBase Method(s)

        public int Add(DrarivanComponent value)
        {
            return (List.Add(value));
        }

        public int IndexOf(DrarivanComponent value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, DrarivanComponent value)
        {
            List.Insert(index, value);
        }

        public void Remove(DrarivanComponent value)
        {
            List.Remove(value);
        }

        public Boolean Contains(DrarivanComponent value)
        {
            return (List.Contains(value));
        }

        #endregion

        #region LicenseCollection Method(s)

        /// <summary>
        /// Returns the first matching position, so duplicate keys resolve to the earliest row.
        /// AccessKey never returns null, so a null key finds nothing, while "" matches the first
        /// row whose license has no key.
        /// </summary>
        public int GetIndexOfAccessKey(string accessKey)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (((DrarivanComponent)List[i]).AccessKey == accessKey)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Copies as many rows as fit and stops silently at the end of the array. For example, with
        /// Count 5, an array of length 4 and index 2, rows 0 and 1 go into slots 2 and 3.
        /// </summary>
        public void CopyTo(DrarivanComponent[] array, int index)
        {
            for (int i = 0; (i < this.Count) && ((i + index) < array.Length); i++)
            {
                // this[i] boxes i, and the indexer unboxes it back to int.
                array[i + index] = this[i];
            }
        }
        #endregion


    }
}
