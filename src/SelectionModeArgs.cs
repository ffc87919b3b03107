using System;

namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// The selection mode of the designer: full rows or full columns.
    /// </summary>
    public class SelectionModeArgs : EventArgs
    {
        private readonly bool _isFullRow;

        /// <summary>
        /// Creates the args.
        /// </summary>
        public SelectionModeArgs(bool isFullRow)
        {
            _isFullRow = isFullRow;
        }

        /// <summary>
        /// Gets whether full rows are selected.
        /// </summary>
        public bool IsFullRow
        {
            get { return _isFullRow; }
        }
    }
}
