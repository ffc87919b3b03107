using System.Collections.ObjectModel;
using System.Linq;

namespace StatementModel
{
    /// <summary>
    /// The rows of a statement, found by index or by name.
    /// </summary>
    public class RowCollection : Collection<Row>
    {
        /// <summary>
        /// The row with that name; null when there is none.
        /// </summary>
        public Row this[string name]
        {
            get { return this.FirstOrDefault(row => row.Name == name); }
        }

        /// <summary>
        /// The rows of that type, in order.
        /// </summary>
        public RowCollection FindRowsOfType(RowType rowType)
        {
            RowCollection rows = new RowCollection();
            foreach (Row row in this.Where(row => row.RowType == rowType))
            {
                rows.Add(row);
            }
            return rows;
        }
    }
}
