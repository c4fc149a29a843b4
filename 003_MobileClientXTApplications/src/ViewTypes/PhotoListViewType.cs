/*
 * Keeps ImageFileViewType items in a BindingList whose order mirrors a parallel sorted key list.
 * Each insert builds a key from an optional group prefix and the item's path or name, makes it
 * unique, and inserts the item at the key's sorted position. Removals and Clear update both lists
 * so item indexes keep matching key indexes. ShowThumbnails loads thumbnails for a window around a
 * position and releases the rest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace MobileClientXT.Applications.ViewTypes
{
    public class PhotoListViewType : BindingList<ImageFileViewType>
    {
        public bool IsGrouped { get; set; }

        /// <summary>
        /// The key gets the OwnerId prefix only when IsGrouped is set and OwnerInfo is non-empty.
        /// For example, OwnerId 7 and path a.jpg give 7_a.jpg, otherwise _a.jpg, so grouped items
        /// sort by owner first.
        /// </summary>
        public int Add(ImageFileViewType item)
        {
            return this.InternalAdd(item, this.IsGrouped && !String.IsNullOrEmpty(item.OwnerInfo) ? item.OwnerId : "");
        }

        public int Add(string path, string name = null)
        {
            var item = new ImageFileViewType(path, name);
            return this.InternalAdd(item, "");
        }

        private int InternalAdd(ImageFileViewType item, string groupAddon)
        {
            // A repeated key gets a counter: _a.jpg, then _a.jpg_2, then _a.jpg_3. The stored
            // value keeps the base key.
            string key = string.Format("{0}_{1}", groupAddon, item.Path ?? item.Name);
            int counter = 2;
            string finalKey = key;
            while (this.nameList.ContainsKey(finalKey))
            {
                finalKey = key + "_" + counter++;
            }

            if (this.nameList.ContainsKey(finalKey) == false)
            {
                this.nameList.Add(finalKey, key);
                int index = this.nameList.IndexOfKey(finalKey);
                this.InsertItem(index, item);
                return index;
            }

            return this.nameList.IndexOfKey(key);
        }

        // NOTE: this only works as long as there are no duplicate paths in the list
        public int Remove(ImageFileViewType item)
        {
            var index = this.IndexOf(item);
            if (index > -1)
            {
                // Item and key share the same index because every insert follows the sorted key
                // order.
                this.nameList.RemoveAt(index);
                base.Remove(item);
            }
            return index;
        }

        public int Remove(string path)
        {
            // Only the plain ungrouped key _path is looked up, so items stored under an owner
            // prefix or a counter suffix are not found. The first item with that Path is removed
            // and its index returned.
            if (this.nameList.ContainsKey("_" + path))
            {
                foreach (var item in this.Where(item => string.Equals(item.Path, path)))
                {
                    return this.Remove(item);
                }
            }

            return -1;
        }

        public void Clear()
        {
            this.nameList.Clear();
            base.Clear();
        }

        /// <summary>
        /// Example with 100 items, offset 40 and range 10: items 30 to 59 get thumbnails, while
        /// items 0 to 29 and 60 to 99 lose them. An offset outside 0 to Count minus one changes
        /// nothing.
        /// </summary>
        public void ShowThumbnails(double offset, double range)
        {
            if (offset >= 0 && offset < this.Items.Count)
            {
                var start = Math.Max(0, offset - range);
                var end = Math.Min(offset + range * 2, this.Items.Count);

                for (double index = start; index < end; index++)
                {
                    this.Items[(int)index].SetThumbnail();
                }
                for (int index = 0; index < start; index++)
                {
                    this.Items[(int)index].RemoveThumbnail();
                }
                for (double index = end; index < this.Items.Count; index++)
                {
                    this.Items[(int)index].RemoveThumbnail();
                }
            }
        }

        private readonly SortedList<string, string> nameList = new SortedList<string, string>();
    }
}
