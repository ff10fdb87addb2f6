/*
 * Turns a data source into a list of column names and a list of value rows. A DataTable gives one
 * column per DataColumn and one row per DataRow, filled from its ItemArray. Any other source is
 * cast to IList and read through the properties of its first element. Each DataSourceRow keeps the
 * DataRow or list item it came from, and Sort passes those items to a caller's comparer through
 * DataSourceRowComparer.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Reads a DataTable, a table of a DataSet or an IList of objects into rows of values, one
    /// value per column, each row kept with the item it came from.
    /// </summary>
    internal class DataSourceManager
    {
        public List<string> Columns = new List<string>();
        public ArrayList Rows = new ArrayList();

        public DataSourceManager(object dataSource, string dataMember)
        {
            // A DataSet is replaced by its table named by dataMember, so the DataTable branch
            // below reads it.
            if (dataSource is DataSet)
                dataSource = ((DataSet)dataSource).Tables[dataMember];
            if (dataSource is DataTable)
            {
                DataTable table = (DataTable)dataSource;
                foreach (DataColumn c in table.Columns)
                    Columns.Add(c.ColumnName);
                foreach (DataRow r in table.Rows)
                {
                    DataSourceRow row = new DataSourceRow(this, r);
                    foreach (object v in r.ItemArray)
                        row.Add(v);
                    Rows.Add(row);
                }
            }
            else
            {
                IList list = (IList)dataSource;
                // An empty list leaves both Columns and Rows empty, because there is no element to
                // take property names from.
                if (list.Count == 0) return;
                // Columns come from the first element only, and every later item is read through
                // these same descriptors. Each value therefore lands at the index of its column in
                // Columns.
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(list[0]);
                foreach (PropertyDescriptor p in props)
                    Columns.Add(p.Name);
                foreach (object item in list)
                {
                    DataSourceRow row = new DataSourceRow(this, item);
                    foreach (PropertyDescriptor p in props)
                        row.Add(p.GetValue(item));
                    Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Rows are ordered by their bound items, not by the stored values, so the comparer
        /// receives DataRow objects or the original list items.
        /// </summary>
        public void Sort(IComparer comparer)
        {
            Rows.Sort(new DataSourceRowComparer(comparer));
        }
    }

    internal class DataSourceRowComparer : IComparer
    {
        private IComparer baseComparer;

        public DataSourceRowComparer(IComparer baseComparer)
        {
            this.baseComparer = baseComparer;
        }

        #region IComparer Members

        /// <summary>
        /// Unwraps both rows and compares only their BoundItem values.
        /// </summary>
        public int Compare(object x, object y)
        {
            DataSourceRow r1 = (DataSourceRow)x;
            DataSourceRow r2 = (DataSourceRow)y;

            return baseComparer.Compare(r1.BoundItem, r2.BoundItem);
        }

        #endregion
    }

    /// <summary>
    /// Holds one row's values in column order, so index i matches Columns[i], together with the
    /// DataRow or list item they were read from.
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

        public int Add(object val)
        {
            return List.Add(val);
        }
    }
}
