using System;
using System.Data;

namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// A dragged row or column with its grid index; sorts ascending by index.
    /// </summary>
    public class ItemDragInfo : IComparable
    {
        private readonly object[] _dragItems;
        private readonly int _itemIndex;

        /// <summary>
        /// Creates the drag info of a column.
        /// </summary>
        public ItemDragInfo(string columnName, int columnIndex)
        {
            _dragItems = new object[] { columnName };
            _itemIndex = columnIndex;
        }

        /// <summary>
        /// Creates the drag info of a row, holding a copy of its values.
        /// </summary>
        public ItemDragInfo(DataRowView rowView, int rowIndex)
        {
            _dragItems = rowView.Row.ItemArray;
            _itemIndex = rowIndex;
        }

        /// <summary>
        /// Gets the dragged values: the row's values, or the column's name.
        /// </summary>
        public object[] DragItems
        {
            get { return _dragItems; }
        }

        /// <summary>
        /// Gets the grid index of the item.
        /// </summary>
        public int ItemIndex
        {
            get { return _itemIndex; }
        }

        /// <summary>
        /// Compares by item index.
        /// </summary>
        public int CompareTo(object obj)
        {
            return _itemIndex.CompareTo(((ItemDragInfo)obj)._itemIndex);
        }
    }
}
