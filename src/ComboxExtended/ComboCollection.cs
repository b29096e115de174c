using System;
using System.Collections.Generic;

namespace ComboxExtended
{
    /// <summary>
    /// Items live in ItemsBase, and CollectionBase's own list keeps the same items in the same
    /// order for Count, enumeration, Clear and RemoveAt, so ItemsBase must be set while still
    /// empty, before any member is used.
    /// </summary>
    public class ComboCollection<TComboBoxItem> : System.Collections.CollectionBase
    {
        public EventHandler UpdateItems;
        private System.Windows.Forms.ComboBox.ObjectCollection _ItemsBase;

        public ComboCollection()
        {
        }

        public System.Windows.Forms.ComboBox.ObjectCollection ItemsBase
        {
            get { return _ItemsBase; }
            set { _ItemsBase = value; }
        }

        public ComboBoxItem this[int index]
        {
            get { return ((ComboBoxItem)ItemsBase[index]); }
            set { ItemsBase[index] = value; InnerList[index] = value; }
        }

        public int Add(ComboBoxItem value)
        {
            int i = ItemsBase.Add(value);
            InnerList.Insert(i, value);
            // UpdateItems is called without a null check, so a handler must be attached before
            // Add, Insert, Remove, RemoveAt or Clear. It runs after the change, so handlers see
            // the new contents.
            UpdateItems(this, null);
            return i;
        }

        public int IndexOf(ComboBoxItem value)
        {
            return ItemsBase.IndexOf(value);
        }

        public void Insert(int index, ComboBoxItem value)
        {
            ItemsBase.Insert(index, value);
            InnerList.Insert(index, value);
            UpdateItems(this, null);
        }

        public void Remove(ComboBoxItem value)
        {
            ItemsBase.Remove(value);
            InnerList.Remove(value);
            UpdateItems(this, null);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ItemsBase.Remove(value);
            UpdateItems(this, null);
        }

        protected override void OnClearComplete()
        {
            ItemsBase.Clear();
            UpdateItems(this, null);
        }

        public bool Contains(ComboBoxItem value)
        {
            return (ItemsBase.Contains(value));
        }
    }

}
