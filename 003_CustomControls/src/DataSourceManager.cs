using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Orders DataSourceRow objects by passing their bound items to the wrapped comparer.
    /// </summary>
    internal class DataSourceRowComparer : IComparer
    {
        private IComparer baseComparer;

        public DataSourceRowComparer(IComparer baseComparer)
        {
            this.baseComparer = baseComparer;
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            // Any other argument type throws on the cast; a null row throws when BoundItem is
            // read.
            DataSourceRow r1 = (DataSourceRow)x;
            DataSourceRow r2 = (DataSourceRow)y;

            return baseComparer.Compare(r1.BoundItem, r2.BoundItem);
        }

        #endregion
    }

    /// <summary>
    /// A row of values kept with the item it is bound to.
    /// </summary>
    internal class DataSourceRow : CollectionBase
    {
        DataSourceManager manager;
        object boundItem;

        public DataSourceRow(DataSourceManager manager, object boundItem)
        {
            this.manager = manager;
            this.boundItem = boundItem;
        }

        public object this[int index]
        {
            get
            {
                return List[index];
            }
        }

        public object BoundItem
        {
            get
            {
                return boundItem;
            }
        }

        /// <summary>
        /// Returns the new value's index.
        /// </summary>
        public int Add(object val)
        {
            return List.Add(val);
        }
    }
}
