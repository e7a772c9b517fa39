/*
 * Keeps a list of distinct items in ascending order by their IComparable implementation and
 * reports changes to observers such as WPF bindings. Add subscribes to each new member's
 * PropertyChanged, while Remove and Clear unsubscribe. As a result, an edit to a member re-sorts
 * the whole list. Every change is signalled as a single Reset rather than as item-level events, so
 * listeners must re-read the whole collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Common
{
    public class CObservableSortedSet<T> : ICollection<T>, INotifyCollectionChanged, INotifyPropertyChanged where T : INotifyPropertyChanged, IComparable
    {
        /// <summary>
        /// Sorted in place after each insertion and after each member property change, so
        /// enumeration and CopyTo see ascending order.
        /// </summary>
        private List<T> _innerCollection;

        public CObservableSortedSet()
        {
            this._innerCollection = new List<T>();
        }

        #region ICollection<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return this._innerCollection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Add(T item)
        {
            // Duplicates are detected with Equals, not CompareTo, so two items that compare equal
            // but are not Equals are both kept.
            if (this._innerCollection.Contains(item))
            {
                return;
            }

            this._innerCollection.Add(item);
            // The whole list is re-sorted on every Add. List.Sort is not stable, so items that
            // compare equal may swap places.
            this._innerCollection.Sort();

            item.PropertyChanged += item_PropertyChanged;

            if ((this.CollectionChanged != null))
            {
                this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public bool Remove(T item)
        {
            bool retVal = this._innerCollection.Remove(item);
            if (retVal)
            {
                if (this.CollectionChanged != null)
                {
                    this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }

                // Add rejects duplicates and this runs only on a successful removal, so each
                // member is subscribed at most once.
                item.PropertyChanged -= item_PropertyChanged;
            }
            return retVal;
        }

        /// <summary>
        /// The member's own event args are forwarded with this collection as sender, so listeners
        /// see the member's PropertyName.
        /// </summary>
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this._innerCollection.Sort();
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        public void Clear()
        {
            foreach (T item in this._innerCollection)
            {
                item.PropertyChanged -= item_PropertyChanged;
            }
            this._innerCollection.Clear();
            if ((this.CollectionChanged != null))
            {
                this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public bool Contains(T item)
        {
            return this._innerCollection.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this._innerCollection.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this._innerCollection.Count; }
        }

        public bool IsReadOnly
        {
            get { return ((ICollection<T>)this._innerCollection).IsReadOnly; }
        }

        #endregion

        #region INotifyCollectionChanged Members

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
