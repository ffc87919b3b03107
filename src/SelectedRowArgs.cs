using System;

namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// The row selection of the designer.
    /// </summary>
    public class SelectedRowArgs : EventArgs
    {
        private readonly int _accountCount;
        private readonly int _rowCount;
        private readonly RowType[] _rowTypes;

        /// <summary>
        /// Creates the args.
        /// </summary>
        public SelectedRowArgs(int accountCount, int rowCount, RowType[] rowTypes)
        {
            _accountCount = accountCount;
            _rowCount = rowCount;
            _rowTypes = rowTypes;
        }

        /// <summary>
        /// Gets the number of accounts in the selected rows.
        /// </summary>
        public int AccountCount
        {
            get { return _accountCount; }
        }

        /// <summary>
        /// Gets the number of selected rows.
        /// </summary>
        public int RowCount
        {
            get { return _rowCount; }
        }

        /// <summary>
        /// Gets the distinct types of the selected rows.
        /// </summary>
        public RowType[] RowTypes
        {
            get { return _rowTypes; }
        }
    }
}
