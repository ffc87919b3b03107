using System.Collections.ObjectModel;
using System.Linq;

namespace StatementModel
{
    /// <summary>
    /// The columns of a statement, found by index or by name.
    /// </summary>
    public class ColumnCollection : Collection<Column>
    {
        /// <summary>
        /// The column with that name; null when there is none.
        /// </summary>
        public Column this[string name]
        {
            get { return this.FirstOrDefault(column => column.Name == name); }
        }

        /// <summary>
        /// The column at that index.
        /// </summary>
        public Column GetColumnAt(int index)
        {
            return this[index];
        }

        /// <summary>
        /// The index of the description column; -1 when there is none.
        /// </summary>
        public int GetDescriptionColumnIndex()
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].ColumnType == ColumnType.Description)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
