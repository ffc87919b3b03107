using System;

namespace StatementModel.Events
{
    /// <summary>
    /// Tells which row of a statement an event concerns.
    /// </summary>
    public class RowEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for the row at <paramref name="rowIndex"/>.
        /// </summary>
        public RowEventArgs(int rowIndex)
        {
            RowIndex = rowIndex;
        }

        /// <summary>
        /// The row's index.
        /// </summary>
        public int RowIndex { get; }
    }
}
