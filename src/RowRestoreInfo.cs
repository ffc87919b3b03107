using System;

namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// What is needed to put moved accounts back into their row; sorts ascending by row index.
    /// </summary>
    public class RowRestoreInfo : IComparable
    {
        private readonly bool _hasNoRow;
        private readonly string[] _movedAccountNames;
        private readonly int _rowIndex;

        /// <summary>
        /// Creates the restore info of one row.
        /// </summary>
        public RowRestoreInfo(bool hasNoRow, string[] movedAccountNames, int rowIndex)
        {
            _hasNoRow = hasNoRow;
            _movedAccountNames = movedAccountNames;
            _rowIndex = rowIndex;
        }

        /// <summary>
        /// Gets whether the row was removed completely and must be recreated.
        /// </summary>
        public bool HasNoRow
        {
            get { return _hasNoRow; }
        }

        /// <summary>
        /// Gets the full names of the accounts moved out of the row.
        /// </summary>
        public string[] MovedAccountNames
        {
            get { return _movedAccountNames; }
        }

        /// <summary>
        /// Gets or sets the row itself, which goes back into the statement when it was removed.
        /// </summary>
        public StatementModel.Row Row { get; set; }

        /// <summary>
        /// Gets the index of the row.
        /// </summary>
        public int RowIndex
        {
            get { return _rowIndex; }
        }

        /// <summary>
        /// Compares by row index.
        /// </summary>
        public int CompareTo(object obj)
        {
            return _rowIndex.CompareTo(((RowRestoreInfo)obj)._rowIndex);
        }
    }
}
