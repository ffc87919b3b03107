using System;

namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// The column selection of the designer.
    /// </summary>
    public class SelectedColumnArgs : EventArgs
    {
        private readonly int _columnCount;
        private readonly ColumnUIType _columnType;

        /// <summary>
        /// Creates the args.
        /// </summary>
        public SelectedColumnArgs(int columnCount, ColumnUIType columnType)
        {
            _columnCount = columnCount;
            _columnType = columnType;
        }

        /// <summary>
        /// Gets the number of selected columns.
        /// </summary>
        public int ColumnCount
        {
            get { return _columnCount; }
        }

        /// <summary>
        /// Gets the type of the single selected column, else None.
        /// </summary>
        public ColumnUIType ColumnType
        {
            get { return _columnType; }
        }
    }
}
