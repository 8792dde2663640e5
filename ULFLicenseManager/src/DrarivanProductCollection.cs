/*
 * Keeps a list of products and keeps the install state of matching licensed components in step
 * across all of them. Inserting or setting a product makes this collection its parent and
 * subscribes to its component collection, and removing or replacing a product undoes both. When a
 * component collection reports "LicenseAdded", each of its components gets a state handler and is
 * reconciled with the components of every product. A later "State" change on one component then
 * pushes Installed or NotInstalled to the other components of the same product, with a static flag
 * blocking re-entry while that runs.
 */
using System;
using System.Collections;
using System.ComponentModel;



namespace Drarivan.ULF.LicenseManager
{
    /// <summary>
    /// A collection of DisplayItems for a the license manager component list
    /// </summary>
    public class DrarivanProductCollection : CollectionBase
    {
        /// <summary>
        /// Static, so it is shared by every instance: while one collection is propagating a state
        /// change, state notifications in any collection are ignored until it finishes.
        /// </summary>
        private static bool inUpdate;
        public DrarivanProductCollection()
        {
        }

        /// <summary>
        /// CollectionBase calls this before the item goes into the list; values that are not
        /// DrarivanProduct are stored without parent or event wiring.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (value != null && value is DrarivanProduct)
            {
                DrarivanProduct drarivanProduct = (DrarivanProduct)value;
                drarivanProduct.Parent = this;
                drarivanProduct.Components.PropertyChanged += new PropertyChangedEventHandler(componentCollection_PropertyChanged);
            }
        }

        //Overriding the OnSet operation
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // The incoming product is wired up before the outgoing one is detached, mirroring
            // OnInsert and OnRemove for a replacement at one index.
            if (newValue != null && newValue is DrarivanProduct)
            {
                DrarivanProduct drarivanProduct = (DrarivanProduct)newValue;
                 drarivanProduct.Parent = this;
                drarivanProduct.Components.PropertyChanged += new PropertyChangedEventHandler(componentCollection_PropertyChanged);
            }
            if (oldValue != null && oldValue is DrarivanProduct)
            {
                DrarivanProduct drarivanProduct = (DrarivanProduct)oldValue;
               drarivanProduct.Parent = null;
                drarivanProduct.Components.PropertyChanged -= new PropertyChangedEventHandler(componentCollection_PropertyChanged);
            }
        }

        /// <summary>
        /// Detaches the product so its component changes no longer reach this collection.
        /// </summary>
        protected override void OnRemove(int index, object value)
        {
            if (value != null && value is DrarivanProduct)
            {
                DrarivanProduct drarivanProduct = (DrarivanProduct)value;
                drarivanProduct.Parent = null;
                drarivanProduct.Components.PropertyChanged -= new PropertyChangedEventHandler(componentCollection_PropertyChanged);
            }
        }

        /// <summary>
        /// Only "LicenseAdded" from a component collection matters; every component in that
        /// collection, not just the new one, is subscribed and reconciled.
        /// </summary>
        void componentCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "LicenseAdded") && (sender is DrarivanComponentCollection))
            {
                DrarivanComponentCollection changedCollection = sender as DrarivanComponentCollection;
                foreach (DrarivanComponent component in changedCollection)
                {
                    component.PropertyChanged += new PropertyChangedEventHandler(component_PropertyChanged);
                    UpdateAllComponentsAfterAdding(component);
                }
            }
        }


        void component_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // State assignments made while propagating raise this event again; the flag stops them
            // from starting a nested propagation.
            if (inUpdate)
            {
                return;
            }
            inUpdate = true;

            // Other property names only set and clear the flag.
            if (e.PropertyName == "State")
            {
                if (sender != null && !(sender is DrarivanComponent))
                {
                    return;
                }
                DrarivanComponent changedComponent = (DrarivanComponent)sender;
                UpdateAllComponentsAfterStatusChanged(changedComponent);
            }
            inUpdate = false;
        }

        /// <summary>
        /// Installed: every other component of the same product becomes Installed if edition and
        /// category also match, otherwise NotInstalled. For example, installing edition X makes
        /// another edition X component Installed and an edition Y component of that product
        /// NotInstalled, so only one edition and category stays installed. NotInstalled only clears
        /// exact matches, and other states change nothing.
        /// </summary>
        private void UpdateAllComponentsAfterStatusChanged(DrarivanComponent changedComponent)
        {
            DrarivanProductCollection drarivanProductCollection = this;
            if (changedComponent.State.LicenseState == LicenseState.Installed)
            {
                foreach (DrarivanProduct drarivanProduct in drarivanProductCollection)
                {
                    foreach (DrarivanComponent component in drarivanProduct.Components)
                    {
                        if (!component.Equals(changedComponent) &&
                            changedComponent.License.IsSameProduct(component.License))
                        {
                            if (changedComponent.License.IsSameEdition(component.License) &&
                                changedComponent.License.IsSameCategory(component.License))
                            {
                                component.State = LicenseStates.Instance.Items[LicenseState.Installed];
                            }
                            else
                            {
                                component.State = LicenseStates.Instance.Items[LicenseState.NotInstalled];
                            }
                        }
                    }
                }
            }
            else if (changedComponent.State.LicenseState == LicenseState.NotInstalled)
            {
                foreach (DrarivanProduct drarivanProduct in drarivanProductCollection)
                {
                    foreach (DrarivanComponent component in drarivanProduct.Components)
                    {
                        if (!component.Equals(changedComponent) &&
                            changedComponent.License.IsSameProduct(component.License) &&
                            changedComponent.License.IsSameEdition(component.License) &&
                            changedComponent.License.IsSameCategory(component.License))
                        {
                            component.State = LicenseStates.Instance.Items[LicenseState.NotInstalled];
                        }
                    }
                }
            }
        }

          /// <summary>
          /// A string is treated as an access key and resolved by linear search; any other object
          /// is unboxed to int, so passing something else throws InvalidCastException.
          /// </summary>
          public DrarivanProduct this[object index]
        {
            get
            {
                int intIndex;
                if (index is string)
                {
                    intIndex = GetIndexOfAccessKey(index as string);
                    if (intIndex < 0)
                    {
                        // An unknown key throws here instead of returning null.
                        throw new ApplicationException("There is no ProductDisplayItem with the given access key in this list.");
                    }
                }
                else
                {
                    intIndex = (int)index;
                }
                return (DrarivanProduct)this.List[intIndex];
            }
            set
            {
                int intIndex;
                if (index is string)
                {
                    intIndex = GetIndexOfAccessKey(index as string);
                    if (intIndex < 0)
                    {
                        throw new ApplicationException("There is no ProductDisplayItem with the given access key in this list.");
                    }
                }
                else
                {
                    intIndex = (int)index;
                }
                // Reference comparison: setting the same product object again skips the write, so
                // OnSet does not detach and re-attach it.
                if (this.List[intIndex] != value)
                {
                    this.List[intIndex] = value;
                }
            }
        }

        /// <summary>
        /// Reconciles a newly added component against every component with the same product,
        /// edition and category, itself included, which never triggers either branch because its
        /// state equals its own. If a match is Installed, the new one becomes Installed; if the new
        /// one is Installed, matching NotInstalled components are raised to Installed.
        /// </summary>
        private void UpdateAllComponentsAfterAdding(DrarivanComponent licenseAdded)
        {
            DrarivanProductCollection drarivanProductCollection = this;
            foreach (DrarivanProduct drarivanProduct in drarivanProductCollection)
            {
                foreach (DrarivanComponent component in drarivanProduct.Components)
                {
                    if (licenseAdded.License.IsSameProduct(component.License) &&
                        licenseAdded.License.IsSameEdition(component.License) &&
                        licenseAdded.License.IsSameCategory(component.License))
                    {

                        if (component.State.LicenseState == LicenseState.Installed &&
                            licenseAdded.State.LicenseState == LicenseState.NotInstalled)
                        {
                            // The assignment is made with RaisePropertyChanged off, so this
                            // reconciliation does not go through component_PropertyChanged and
                            // start the status propagation.
                            licenseAdded.RaisePropertyChanged = false;
                            licenseAdded.State = LicenseStates.Instance.Items[LicenseState.Installed];
                            licenseAdded.RaisePropertyChanged = true;
                        }
                        else if (licenseAdded.State.LicenseState == LicenseState.Installed &&
                                 component.State.LicenseState == LicenseState.NotInstalled)
                        {
                            // Same suppression for the existing component being raised to
                            // Installed.
                            component.RaisePropertyChanged = false;
                            component.State = LicenseStates.Instance.Items[LicenseState.Installed];
                            component.RaisePropertyChanged = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Adds a ProductDisplayItem to this list
        /// </summary>
        public int Add(DrarivanProduct value)
        {
            // Goes through List so OnInsert sets Parent and subscribes to the components.
            return this.List.Add(value);
        }

        /// <summary>
        /// Returns the index of a ProductDisplayItem object in this list
        /// </summary>
        public int IndexOf(DrarivanProduct value)
        {
            return this.List.IndexOf(value);
        }

        /// <summary>
        /// Inserts and ProductDisplayItern to this list
        /// </summary>
        public void Insert(int index, DrarivanProduct value)
        {
            this.List.Insert(index, value);
        }

        /// <summary>
        /// Removes an ProductDisplayItern from this list
        /// </summary>
        public void Remove(DrarivanProduct value)
        {
            // Goes through List so OnRemove clears Parent and unsubscribes.
            this.List.Remove(value);
        }

        /// <summary>
        /// Returns whether or not a ProductDisplayItern is in this list
        /// </summary>
        public bool Contains(DrarivanProduct value)
        {
            return this.List.Contains(value);
        }

        /// <summary>
        /// Returns the first product whose AccessKey equals the key by string equality, or -1 if
        /// none does; every stored item is cast to DrarivanProduct.
        /// </summary>
        public int GetIndexOfAccessKey(string accessKey)
        {
            for (int i = 0; i < this.List.Count; i++)
            {
                if (((DrarivanProduct)this.List[i]).AccessKey == accessKey)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Copies the ProductDisplayItern list to an array
        /// </summary>
        public void CopyTo(DrarivanProduct[] array, int index)
        {
            // Stops at whichever ends first, the collection or the array, so items that do not fit
            // are left out rather than causing an exception.
            for (int i = 0; i < this.Count && (index + i) < array.Length; i++)
            {
                array[i + index] = this[i];
            }
        }

   
    }
}
