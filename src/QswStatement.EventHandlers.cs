/*
 * Handles the statement designer window's grid and menu events: drag-and-drop of row types, column
 * types and accounts, moves of selected rows or columns, the extra painting on each row, and
 * writing cell edits back into the statement model. The five drag flags (_dragRows, _dragColumns,
 * _dragRowTypes, _dragColumnTypes, _dragAccounts) are set by MouseDown, MouseMove and DragEnter,
 * read by DragOver and DragDrop, and cleared on drop, leave, mouse up or when an editor opens.
 * Cell edits pass from the grid into _statementTable, then through StatementTable_RowChanged into
 * _displayedStatement. Edits and moves push commands onto _undoStack and set _hasChanged. The
 * grid's selection mode decides whether a drag or click acts on rows or on columns.
 */
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using PrireTro.Properties;
using PrireTro.StatementDesigner.Components;
using StatementModel;
using StatementModel.Events;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataRow = System.Data.DataRow;

namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// A statement form.
    /// Contains a grid view for its contents.
    /// </summary>
    public partial class QswStatement : Form, IQswTemplate
    {
        #region Constants

        /// <summary>
        /// Built once when the type is initialised, by joining the default stylesheet folder with
        /// the configured default file name.
        /// </summary>
        private static readonly string _defaultStylesheetFileName =
            Path.Combine(FilePath.DefaultStyleSheetFolder, PreferenceInfo.DefaultStylesheetFileName);

        private static readonly string _defaultStylesheetFileNameKey = PreferenceInfo.DefaultStylesheetFileNameKey;
        #endregion

        #region Grid Event Handling

        /// <summary>
        /// Runs when the drop completes. overRowIndex and overColumnIndex start as the hit-tested
        /// target. They are then adjusted so the row or column selected afterwards is the one the
        /// dropped items ended up at.
        /// </summary>
        private void StatementGridView_DragDrop(object sender, DragEventArgs e)
        {
            // Get the client area relative coordinates for mouse
            var clientPoint = StatementGridView.PointToClient(new Point(e.X, e.Y));
            // Get the hit test info for the row/column under the drop
            var hitTestInfo = StatementGridView.HitTest(clientPoint.X, clientPoint.Y);
            int overRowIndex = hitTestInfo.RowIndex;
            int overColumnIndex = hitTestInfo.ColumnIndex;

            // clear previous indicator
            if (_previousOverRow != null)
            {
                // Undoes the highlight colour that DragOver applied. Setting the index to -1 stops
                // RowPostPaint from drawing the drop indicator on that row.
                _previousOverRow.DefaultCellStyle.BackColor = _previousOverRowColor;
                _currentOverRowIndex = -1;
            }

            // A branch runs only when both the flag chosen in DragEnter and the matching data
            // format are present. A drop whose flag was cleared meanwhile falls through to
            // selection only.
            if (_dragRowTypes && e.Data.GetDataPresent(typeof(RowType)))
            {
                // Handle RowType
                var rowType = (RowType)e.Data.GetData(typeof(RowType));
                // The row type is inserted at the hit-tested row. The flag is reset so a later
                // drop of other data cannot take this branch.
                InsertRowType(rowType, hitTestInfo.RowIndex);
                _dragRowTypes = false;
            }
            else if (e.Data.GetDataPresent(typeof(ItemDragInfo[])))
            {
                // Handle row or column moves
                if (_dragRows)
                {
                    // Make sure the index is in a valid range.
                    if (hitTestInfo.RowIndex >= 0 && hitTestInfo.RowIndex <= _statementTable.Rows.Count)
                    {
                        // Get the moving rows
                        var sourceRows = (ItemDragInfo[])e.Data.GetData(typeof(ItemDragInfo[]));
                        RowCollection originalRows;
                        // MoveRows returns the indexes the rows had before the move, and the moved
                        // rows through the out parameter. Both are kept for the undo command.
                        int[] originalIndexes = this.MoveRows(sourceRows, hitTestInfo.RowIndex, out originalRows);
                        // Decrement destination line count if needed
                        foreach (int originalIndex in originalIndexes)
                        {
                            // Counts the moved rows that came from above the drop row. For
                            // example, rows 1 and 2 dropped on row 5 give overRowIndex 5 - 2 = 3,
                            // while rows 8 and 9 dropped on row 5 leave it at 5.
                            overRowIndex -= ((originalIndex < hitTestInfo.RowIndex) ? 1 : 0);
                        }

                        // The undo command captures the original rows and indexes. When executed,
                        // it calls RestoreMovedRows on this form to put them back.
                        var undoCommand = new Command<QswStatement>(this, (l =>
                            l.RestoreMovedRows(originalRows, originalIndexes)));
                        _undoStack.Push(undoCommand);
                        // Marks the statement as modified only when a move actually happened
                        // inside the valid range.
                        _hasChanged = true;
                    }

                    // Cleared whether or not the drop index was accepted, so an out-of-range drop
                    // ends the row drag without moving anything.
                    _dragRows = false;
                }
                else if (_dragColumns)
                {
                    // Make sure the index is in a valid range.
                    if (hitTestInfo.ColumnIndex >= 0 && hitTestInfo.ColumnIndex <= _statementTable.Columns.Count)
                    {
                        // Get the moving columns
                        var sourceColumns = (ItemDragInfo[])e.Data.GetData(typeof(ItemDragInfo[]));
                        ColumnCollection originalColumns;
                        // Same pattern as the row move: original indexes and columns are returned
                        // so the move can be undone.
                        int[] originalIndexes = this.MoveColumns(sourceColumns, hitTestInfo.ColumnIndex, out originalColumns);
                        // Decrement destination line count if needed
                        foreach (var originalIndex in originalIndexes)
                        {
                            // Example: columns 0 and 1 dropped on column 4 leave the selection on
                            // column 2.
                            overColumnIndex -= ((originalIndex < hitTestInfo.ColumnIndex) ? 1 : 0);
                        }
                        var undoCommand = new Command<QswStatement>(this, (l =>
                            l.RestoreMovedColumns(originalColumns, originalIndexes)));
                        _undoStack.Push(undoCommand);
                        _hasChanged = true;
                    }
                    _dragColumns = false;
                }
            }
            else if (_dragAccounts && e.Data.GetDataPresent(typeof(AccountCollection)) && overRowIndex > -1 &&
                     _displayedStatement.Rows.Count > overRowIndex)
            {
				var accounts = (AccountCollection)e.Data.GetData(typeof(AccountCollection));
				DropAccounts(accounts, overRowIndex);
				// The drop selected its target row, which moves up when rows above it were emptied.
				overRowIndex = StatementGridView.CurrentCell.RowIndex;
            }
            else if (_dragColumnTypes && e.Data.GetDataPresent(typeof(ColumnUIType)))
            {
                // Handle Column types.
                var columnType = (ColumnUIType)e.Data.GetData(typeof(ColumnUIType));
                // Uses the hit-tested column index directly. A drop outside any column passes -1
                // to InsertColumnType.
                InsertColumnType(columnType, hitTestInfo.ColumnIndex);
                _dragColumnTypes = false;
            }

            // Drop-time indicator state is reset on every drop, whichever branch ran.
            _currentOverRowInsert = false;
            _previousColumnIndex = -1;

            // After any drop, the single row (row mode) or column (column mode) at the adjusted
            // index is selected and scrolled into view if hidden.
            if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
            {
                if (overRowIndex >= 0 && overRowIndex < StatementGridView.Rows.Count)
                {
                    var dataGridViewRow = StatementGridView.Rows[overRowIndex];
                    SelectOnlyOneRow(dataGridViewRow);
                    // Scrolls only when the row is off screen. Example: row 20 makes row 13 the
                    // first shown; row 3 makes row 0 first.
                    if (!dataGridViewRow.Displayed)
                    {
                        // This scrolls so the dropped row shows up with several rows above it, as
                        // many as there are.
                        StatementGridView.FirstDisplayedScrollingRowIndex = Math.Max(0, overRowIndex - 7);
                    }
                }
            }
            else
            {
                if (overColumnIndex >= 0 && overColumnIndex < StatementGridView.Columns.Count)
                {
                    var column = StatementGridView.Columns[overColumnIndex];
                    SelectOnlyOneColumn(column);
                    if (!column.Displayed)
                    {
                        // Unlike rows, a hidden column becomes the first displayed column, with no
                        // offset.
                        StatementGridView.FirstDisplayedScrollingColumnIndex = overColumnIndex;
                    }
                }
            }
            
        }

        /// <summary>
        /// Chooses the drag effect and turns on exactly one drag flag from the data formats
        /// offered, checked in this order. A payload carrying several formats is handled as the
        /// first one matched.
        /// </summary>
        private void StatementGridView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(RowType)))
            {
                e.Effect = DragDropEffects.Copy | DragDropEffects.Scroll;
                _dragRowTypes = true;
                _dragAccounts = _dragRows = _dragColumns = _dragColumnTypes = false;
            }
            else if (e.Data.GetDataPresent(typeof(ItemDragInfo[])))
            {
                // Moved items carry no row-or-column marker. The current selection mode at enter
                // time decides whether they are treated as rows or columns.
                e.Effect = DragDropEffects.Move | DragDropEffects.Scroll;
                if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                {
                    _dragRows = true;
                    _dragAccounts = _dragRowTypes = _dragColumns = _dragColumnTypes = false;
                }
                else
                {
                    _dragColumns = true;
                    _dragAccounts = _dragRows = _dragRowTypes = _dragColumnTypes = false;
                }
            }
            else if (e.Data.GetDataPresent(typeof(AccountCollection)))
            {
                e.Effect = DragDropEffects.Copy | DragDropEffects.Scroll;
                _dragAccounts = true;
                _dragRows = _dragRowTypes = _dragColumns = _dragColumnTypes = false;
            }
            else if (e.Data.GetDataPresent(typeof(ColumnUIType)))
            {
                // Column types get Copy without Scroll, unlike the other copy drags.
                e.Effect = DragDropEffects.Copy;
                _dragColumnTypes = true;
                _dragAccounts = _dragRows = _dragRowTypes = _dragColumns = false;
            }
            else
            {
                // Any other data refuses the drop and clears every flag.
                e.Effect = DragDropEffects.None;
                _dragAccounts = _dragRows = _dragRowTypes = _dragColumns = _dragColumnTypes = false;
            }
        }

        /// <summary>
        /// Resets all drag state and restores the highlighted row colour, so nothing stays painted
        /// once the pointer leaves the grid.
        /// </summary>
        private void StatementGridView_DragLeave(object sender, EventArgs e)
        {
            // Leaving window, clear everything.
            _dragAccounts = _dragRows = _dragRowTypes = _dragColumns = _dragColumnTypes = _currentOverRowInsert = false;
            _currentOverRowIndex = -1;
            _previousColumnIndex = -1;
            if (_previousOverRow != null)
            {
                _previousOverRow.DefaultCellStyle.BackColor = _previousOverRowColor;
            }
        }

        /// <summary>
        /// Raised repeatedly while the pointer moves over the grid. It re-hit-tests each time,
        /// updates the hover highlight and scrolling, and logs rather than propagates any
        /// exception.
        /// </summary>
        private void StatementGridView_DragOver(object sender, DragEventArgs e)
        {
            // Get the client area relative coordinates for mouse
            var clientPoint = StatementGridView.PointToClient(new Point(e.X, e.Y));
            // Get the hit test info for the row/column under the mouse
            var hitTestInfo = StatementGridView.HitTest(clientPoint.X, clientPoint.Y);
            try
            {
                if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                {
                    if (hitTestInfo.RowIndex >= 0 && hitTestInfo.RowIndex < StatementGridView.Rows.Count)
                    {
                        var dataGridViewRow = StatementGridView.Rows[hitTestInfo.RowIndex];
                        // Ivory is the default hover colour. Account drags may replace it with the
                        // colour returned by SetAccountDragIndicators.
                        var newColor = Color.Ivory;
                        // Remembered so RowPostPaint knows which row to paint as the drop target.
                        _currentOverRowIndex = hitTestInfo.RowIndex;
                        if (_dragAccounts)
                        {
							if (e.Data.GetDataPresent(typeof(AccountCollection)) && hitTestInfo.RowIndex > -1 && _displayedStatement.Rows.Count > hitTestInfo.RowIndex)
							{
								newColor = this.SetAccountDragIndicators(clientPoint, hitTestInfo, newColor);
							}
                        }
                        else
                        {
                            // Any row-mode drag other than accounts marks the hover as an insert
                            // position.
                            _currentOverRowInsert = true;
                        }

                        SetDragOverRowColors(dataGridViewRow, newColor);
                        // Receives the screen Y coordinate from the event, not the client
                        // coordinate.
                        ScrollRowDrag(e.Y);
                    }
                }
                else
                {
                    if (_dragColumnTypes)
                    {
                        // Column mode resets the effect on every move according to which column
                        // drag is active.
                        e.Effect = DragDropEffects.Copy;
                    }
                    else if (_dragColumns)
                    {
                        e.Effect = DragDropEffects.Move | DragDropEffects.Scroll;
                    }

                    ScrollColumnDrag(e.X);
                    ColumnSelectPaint(hitTestInfo);
                }
            }
            catch (Exception ex)
            {
                QuatalorLogger.LogException(ex);
            }
        }

        private void StatementGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // There was some drag related exception that occurred during editing.
            // See if it doesn't occur any more after turning off drag.
            _dragAccounts = _dragRows = _dragRowTypes = _dragColumns = _dragColumnTypes = false;
			// The row-changed handler is attached when an editor opens. StatementTable_RowChanged
			// detaches itself on its first call, so one edit yields one undo entry and one
			// refresh; an editor cancelled without a change leaves it attached until the next
			// edit begins (StatementGridView_CellBeginEdit) or the window writes the table itself.
			_statementTable.RowChanged += StatementTable_RowChanged;
        }

        /// <summary>
        /// Records the pressed row and column and prepares the drag box that MouseMove uses to
        /// decide when a drag starts. Only one kind of drag is left possible, chosen by the
        /// selection mode.
        /// </summary>
        private void StatementGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Get the index of the item the mouse is below.
            var dataGridViewHitTestInfo = StatementGridView.HitTest(e.X, e.Y);
            _currentColumn = dataGridViewHitTestInfo.ColumnIndex;
            _currentRow = dataGridViewHitTestInfo.RowIndex;

            if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
            {
                var rowIndex = _currentRow;
                // A right-click on an unselected row selects just that row, so context menu
                // commands act on the clicked row.
                if (rowIndex > -1 && rowIndex < StatementGridView.Rows.Count && e.Button == MouseButtons.Right &&
                    !StatementGridView.Rows[rowIndex].Selected)
                {
                    SelectOnlyOneRow(StatementGridView.Rows[rowIndex]);
                }

                if (StatementGridView.SelectedRows != null && StatementGridView.SelectedRows.Count > 0)
                {
                    if (rowIndex != -1)
                    {
                        // Remember the point where the mouse down occurred. 
                        // The DragSize indicates the size that the mouse can move 
                        // before a drag event should be started.

                        // Calculate the drag box
                        var dragSize = SystemInformation.DragSize;
                        // Centres a DragSize rectangle on the press point. Example: a 4x4 drag
                        // size at (100, 50) gives a box from (98, 48) to (102, 54). Moving outside
                        // it starts the drag.
                        _dragBox = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                    e.Y - (dragSize.Height / 2)),
                                                dragSize);
                        // Clears every flag except _dragRows, which MouseMove sets when the drag
                        // really starts.
                        _dragAccounts = _dragRowTypes = _dragColumns = _dragColumnTypes = false;
                    }
                }
                else
                {
                    // An empty box means MouseMove will not start a drag.
                    _dragBox = Rectangle.Empty;
                }
            }
            else
            {
                // The clicked column is remembered for the insert and change column-type menu
                // commands; a right-click outside any column leaves them on the selected column.
                _currentColumnIndex = _currentColumn == -1 && e.Button == MouseButtons.Right && StatementGridView.SelectedColumns.Count > 0 ? StatementGridView.SelectedColumns[0].Index : _currentColumn;
                // The same right-click selection rule as rows, applied to the remembered column
                // index.
                if (_currentColumnIndex > -1 && _currentColumnIndex < StatementGridView.Columns.Count &&
                    e.Button == MouseButtons.Right && !StatementGridView.Columns[_currentColumnIndex].Selected)
                {
                    SelectOnlyOneColumn(StatementGridView.Columns[_currentColumnIndex]);
                }

                if (StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count > 0)
                {
                    if (_currentColumnIndex != -1)
                    {
                        // Remember the point where the mouse down occurred. 
                        // The DragSize indicates the size that the mouse can move 
                        // before a drag event should be started.

                        // Calculate the drag box
                        var dragSize = SystemInformation.DragSize;
                        _dragBox = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                    e.Y - (dragSize.Height / 2)),
                                                dragSize);
                        // Clears every flag except _dragColumns.
                        _dragAccounts = _dragRows = _dragRowTypes = _dragColumnTypes = false;
                    }
                }
                else
                {
                    _dragBox = Rectangle.Empty;
                }
            }
        }

        /// <summary>
        /// Starts a drag only while the left button is down, a drag box exists, and the pointer has
        /// left it.
        /// </summary>
        private void StatementGridView_MouseMove(object sender, MouseEventArgs e)
        {
            // If the mouse moves outside the rectangle, start the drag.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                _dragBox != Rectangle.Empty &&
                !_dragBox.Contains(e.X, e.Y))
            {
                // Collect the rows and columns selected for movement.

                if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                {
                    // The flag is set before DoDragDrop, which does not return until the drag
                    // ends.
                    _dragRows = true;
                    var itemsToDrag = CollectSelectedRows();
                    if (itemsToDrag.Length > 0)
                    {
                        // Nothing is dragged when the selection yields no items.
                        DoDragDrop(itemsToDrag, DragDropEffects.Move | DragDropEffects.Scroll);
                    }
                }
                else
                {
                    _dragColumns = true;
                    var itemsToDrag = CollectSelectedColumns();
                    if (itemsToDrag.Length > 0)
                    {
                        DoDragDrop(itemsToDrag, DragDropEffects.Move | DragDropEffects.Scroll);
                    }
                }
            }
        }

        private void StatementGridView_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button without dragging clears the pending drag information.
            ClearDragInfo();
        }

        private void StatementGridView_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Adds custom painting after each row is drawn. The drop-target row is painted by
        /// RowSelectPostPaint. Other rows get a red corner mark on the description cell when they
        /// combine several accounts, plus accounting underlines. Then the current cell outline and
        /// the row number in the header are drawn.
        /// </summary>
        private void StatementGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex == _currentOverRowIndex)
            {
                if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect && e.RowIndex >= 0 &&
                    StatementGridView.Rows.Count > e.RowIndex)
                {
                    RowSelectPostPaint(e);
                }
            }
            else if (e.RowIndex > -1 && e.RowIndex < _displayedStatement.Rows.Count)
            {
                // Figure out if left justified cell had "..."
                var rowModel = _displayedStatement.Rows[e.RowIndex];
                // The corner mark is drawn only for rows that combine two or more account names.
                if (rowModel.AccountNames.Count > 1)
                {
                    int columnIdx = _displayedStatement.Columns.GetDescriptionColumnIndex();
                    if (columnIdx > -1)
                    {
                        // Finds the right edge of the description column. It starts at the header
                        // width, subtracts the horizontal scroll, then adds the widths of columns
                        // 0 through columnIdx inclusive.
                        var cellLeft = StatementGridView.RowHeadersVisible ? StatementGridView.RowHeadersWidth : 0;
                        cellLeft -= StatementGridView.HorizontalScrollingOffset;
                        // sum column widths up to and including this one.
                        for (int idx = 0; idx <= columnIdx; idx++)
                        {
                            cellLeft += StatementGridView.Columns[idx].Width;
                        }
                        // The triangle's legs are a quarter of the row height. Example: header 40,
                        // no scroll, column widths 100 and 80, columnIdx 1, row height 20 gives an
                        // edge at 220 and points (215, top), (220, top) and (220, top+5).
                        e.Graphics.FillPolygon(Brushes.Red,
                            new[]
                                {
                                    new Point(cellLeft - e.RowBounds.Height / 4, e.RowBounds.Top),
                                    new Point(cellLeft, e.RowBounds.Top),
                                    new Point(cellLeft, e.RowBounds.Top + e.RowBounds.Height / 4)
                                });
                    }
                }
                // Draw underlines
                int underlineLeft = StatementGridView.RowHeadersVisible ? StatementGridView.RowHeadersWidth : 0;
                // underlineLeft tracks the left edge of column idx. It advances after every
                // column, whether or not that column's cell is underlined.
                underlineLeft -= StatementGridView.HorizontalScrollingOffset;
                // Figure out which cells need an underline
                for (int idx = 0; idx < rowModel.Cells.Count && idx < StatementGridView.Columns.Count; idx++)
                {
                    Cell cell = rowModel.Cells[idx];
                    if (!string.IsNullOrEmpty(cell.DesignText))
                    {
                        // Cells whose style name has no entry in _cellStyles, or whose design text
                        // is empty, get no underline.
                        if (_cellStyles.ContainsKey(cell.StyleName))
                        {
                            CellStyleInfo cellStyleInfo = _cellStyles[cell.StyleName];
                            if (cellStyleInfo.IswStyle.Font.UnderlineIswStyle == IswUnderlineStyle.AccountingSingle)
                            {
                                var dataGridViewCell = StatementGridView.Rows[e.RowIndex].Cells[idx];
                                // Draws the line along the bottom of the cell content, inset 4
                                // pixels on each side of the content bounds.
                                e.Graphics.DrawLine(
                                    Pens.Black,
                                    underlineLeft + dataGridViewCell.ContentBounds.X+4,
                                    e.RowBounds.Y + dataGridViewCell.ContentBounds.Bottom,
                                    underlineLeft + dataGridViewCell.ContentBounds.X +
                                    dataGridViewCell.ContentBounds.Width-4,
                                    e.RowBounds.Y + dataGridViewCell.ContentBounds.Bottom);
                            }
                        }
                    }

                    underlineLeft += StatementGridView.Columns[idx].Width;
                }
            }

            // Outlines the current cell. Its left edge sums the widths of the columns before it
            // (exclusive), and the height is 2 pixels less than the row.
            if (StatementGridView.CurrentCell != null && e.RowIndex == StatementGridView.CurrentCell.RowIndex)
            {
                int cellLeft = StatementGridView.RowHeadersVisible ? StatementGridView.RowHeadersWidth : 0;
                cellLeft -= StatementGridView.HorizontalScrollingOffset;
                for (int idx = 0; idx < StatementGridView.CurrentCell.ColumnIndex; idx++)
                {
                    cellLeft += StatementGridView.Columns[idx].Width;
                }
                e.Graphics.DrawRectangle(Pens.Black,
                    cellLeft, e.RowBounds.Top,
                    StatementGridView.Columns[StatementGridView.CurrentCell.ColumnIndex].Width, e.RowBounds.Height - 2);
            }

            // row number
            var rowNumber = (e.RowIndex + 1).ToString();
            // Pads the number with leading spaces to the digit count of the row total. Example:
            // with 120 rows, row index 6 is shown as "  7".
            while (rowNumber.Length < StatementGridView.Rows.Count.ToString().Length)
                rowNumber = " " + rowNumber;
            if (StatementGridView.RowHeadersVisible)
            {
                var stringSize = e.Graphics.MeasureString(rowNumber, StatementGridView.Font);
                // The header only grows, to the text width plus 20, and is never shrunk here.
                if (StatementGridView.RowHeadersWidth < (int)stringSize.Width + 20)
                {
                    StatementGridView.RowHeadersWidth = (int)stringSize.Width + 20;
                }
                // Numbers are black in row mode and gray in column mode.
                var numberBrush = StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect
                    ? Brushes.Black
                    : Brushes.Gray;
                e.Graphics.DrawString(rowNumber, StatementGridView.Font, numberBrush, e.RowBounds.Location.X + 15,
                    e.RowBounds.Location.Y + (e.RowBounds.Height - stringSize.Height) / 2);
            }
        }

        /// <summary>
        /// Mirrors a row removed from the model into _statementTable at the same index. Indexes
        /// outside the table are ignored.
        /// </summary>
        private void Statement_RowRemoved(object sender, RowEventArgs e)
        {
            var rowIndex = e.RowIndex;
            if (rowIndex >= 0 && rowIndex < _statementTable.Rows.Count)
            {
                // Detached first so the removal and AcceptChanges are not handled as a cell edit.
                // The handler stays detached until the next editor opens.
                _statementTable.RowChanged -= StatementTable_RowChanged;
                _statementTable.Rows.RemoveAt(rowIndex);
                _statementTable.AcceptChanges();
            }
        }

		/// <summary>
		/// Copies one edited table row into the matching model row, records an undo entry and
		/// refreshes the grid. Table rows and model rows are matched by index, so both must stay in
		/// the same order.
		/// </summary>
		private void StatementTable_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Removed before anything else. This is why the writes back into e.Row below do not
			// re-enter this handler.
			_statementTable.RowChanged -= StatementTable_RowChanged;
			DataRow dataRow = e.Row;
			int rowIndex = _statementTable.Rows.IndexOf(dataRow);
			if (rowIndex < 0 || rowIndex >= _displayedStatement.Rows.Count)
			{
				// A row with no model counterpart returns before any undo entry is pushed.
				return;
			}

			Row row = _displayedStatement.Rows[rowIndex];
			// This snapshot of the stored cell texts (formulas, not their shown values) is taken
			// before any cell is changed. The undo command restores exactly this state.
			var cellContents = row.Cells.Select(cell => cell.Text).ToArray();

			// check each cell to see if it should be changed
			for (int cellIdx = 0; cellIdx < row.Cells.Count; cellIdx++)
			{
				// A DBNull or non-string value becomes null here.
				var text = dataRow[cellIdx] as string;
				Cell cell = row.Cells[cellIdx];
				Column column = _displayedStatement.Columns[cellIdx];
				// Constrained cells are never changed from the grid.
				if (IsConstrainedCell(row, column))
					continue;
				// For formula cells, the edited text is compared with the design text ignoring
				// case under the current culture, so a change of case alone is not an edit.
				if (!string.IsNullOrEmpty(cell.Formula))
				{
					// formula cell
					if (!string.Equals(text, cell.DesignText, StringComparison.CurrentCultureIgnoreCase))
					{
						FormulaType formulaType;
						if (_displayedStatement.ChangesAllFormulas(text, cellIdx, rowIndex, out formulaType))
						{
							// The model is updated only when ChangesAllFormulas accepts the text.
							// Otherwise the cell keeps its old design text.
							_displayedStatement.UpdateFromFormula(text, cellIdx, rowIndex);
						}
						// Replace the text in the grid and the table
						StatementGridView.Rows[rowIndex].Cells[cellIdx].Value = cell.DesignText;
						// In both outcomes the grid and the table row are overwritten with the
						// model's design text, so a rejected edit is shown reverted.
						e.Row[cellIdx] = cell.DesignText;
					}
				}
				else if (!string.Equals(text, cell.Text, StringComparison.CurrentCulture))
				{
					// regular cell
					cell.DesignText = cell.Text = text;
				}
            }
            // Reached on every call that finds a model row, even if no cell differed, so each such
            // call adds one undo entry.
            _hasChanged = true;
            var undoCommand = new Command<QswStatement>(this, (l =>
                        l.RestoreCellContents(cellContents, rowIndex)));
            _undoStack.Push(undoCommand);

            // Rebuilds the grid, passing whether it is currently in row selection mode.
            RefreshTable(StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect);
        }

        #endregion

        #region IQswTemplate Members

        /// <summary>
        /// The interface members forward directly to the Form's own MdiParent, WindowState and
        /// Show.
        /// </summary>
        Form IQswTemplate.MdiParent
        {
            get { return MdiParent; }
            set { MdiParent = value; }
        }

        FormWindowState IQswTemplate.WindowState
        {
            get { return WindowState; }
            set { WindowState = value; }
        }

        void IQswTemplate.Show()
        {
            Show();
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Menu handlers below forward to operations on the form. Insert and change column-type
        /// commands use _currentColumnIndex, which MouseDown recorded.
        /// </summary>
        private void DeleteColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteColumn();
        }

        private void EditColumnDateRangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditColumnDateRange();
        }

        private void FormatColumnHeaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormatColumnHeader();
        }

        /// <summary>
        /// インサートカラム 勘定科目名
        /// </summary>
        private void AccountNamesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Inserts a column of the chosen type at the remembered column index.
            InsertColumnType(ColumnUIType.Description, _currentColumnIndex);
        }

        /// <summary>
        /// インサートカラム 科目番号
        /// </summary>
        private void AccountNumbersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.AccountNumber, _currentColumnIndex);
        }

        /// <summary>
        /// インサートカラム 空白欄
        /// </summary>
        private void BlankToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.Blank, _currentColumnIndex);
        }

        /// <summary>
        /// インサートカラム 総額
        /// </summary>
        private void GrandTotalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.GrandTotal, _currentColumnIndex);
        }

        /// <summary>
        /// インサートカラム 予算÷100
        /// </summary>
        private void PercentOfBudgetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.BudgetPercentage, _currentColumnIndex);
        }

        /// <summary>
        /// インサートカラム 全体÷100
        /// </summary>
        private void PercentOfTheWholeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.PercentOfTheWhole, _currentColumnIndex);
        }

        /// <summary>
        /// インサートカラム QuickBooksデータ実績
        /// </summary>
        private void QuickBooksDataActualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.Actual, _currentColumnIndex);
        }

        /// <summary>
        /// インサートカラム QuickBooksデータ予算
        /// </summary>
        private void QuickBooksDataBudgetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.Budget, _currentColumnIndex);
        }

        /// <summary>
        /// インサートカラム QuickBooksデータ
        /// </summary>
        private void QuickBooksDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.QuickBooksData, _currentColumnIndex);
        }

        private void SummaryTotalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.SummaryTotal, _currentColumnIndex);
        }

        private void VarianceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.Variance, _currentColumnIndex);
        }

        private void VarianceWToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnType(ColumnUIType.VariancePercentage, _currentColumnIndex);
        }

        private void AccountNamesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The second set of items changes the type of the remembered column instead of
            // inserting a new one.
            UpdateColumnType(ColumnUIType.Description, _currentColumnIndex);
        }

        private void AccountNumbersToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.AccountNumber, _currentColumnIndex);
        }

        private void BlankToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.Blank, _currentColumnIndex);
        }

        private void GrandTotalToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.GrandTotal, _currentColumnIndex);
        }

        private void QuickBooksDataActualToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.Actual, _currentColumnIndex);
        }

        private void QuickBooksDataBudgetToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.Budget, _currentColumnIndex);
        }

        private void QuickBooksDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.QuickBooksData, _currentColumnIndex);
        }

        private void PercentOfBudgetToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.BudgetPercentage, _currentColumnIndex);
        }

        private void PercentOfTheWholeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.PercentOfTheWhole, _currentColumnIndex);
        }

        private void SummaryTotalToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.SummaryTotal, _currentColumnIndex);
        }

        private void VarianceToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.Variance, _currentColumnIndex);
        }

        private void VarianceWToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UpdateColumnType(ColumnUIType.VariancePercentage, _currentColumnIndex);
        }

        private void CombineSelectedAccountsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CombineSelectedAccounts();
        }

        private void DeleteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteRow();
        }

        /// <summary>
        /// Both Description menu items are enabled only while the model lists Description among its
        /// insertable column types.
        /// </summary>
        private void DisplayedStatement_InsertableColumnListChanged(object sender, EventArgs e)
        {
            AccountNamesToolStripMenuItem.Enabled = AccountNamesToolStripMenuItem1.Enabled =
                                                    _displayedStatement.InsertableColumnTypes.Contains(ColumnType.Description);
            // Update the column header menu if it is showing.
            if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
            {
                OnSelectionModeChanged(false);
            }
        }

        private void RenameAccountToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RenameAccount();
        }

        private void SeparateAccountsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SeparateAccounts();
        }

        private void AccountToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Row insert commands pass no index, unlike a dropped row type, which is inserted at
            // the hit-tested row.
            InsertRowType(RowType.Account);
        }

        private void BlankToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowType(RowType.Blank);
        }

        private void ColumnHeaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowType(RowType.ColumnHeader);
        }

        private void GroupSubtotalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowType(RowType.GroupSubtotal);
        }

        private void GroupTotalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowType(RowType.GroupTotal);
        }

        private void PrimaryCaptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowType(RowType.PrimaryCaption);
        }

        private void SecondaryCaptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowType(RowType.SecondaryCaption);
        }

        private void SubtotalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowType(RowType.Subtotal);
        }

        private void TotalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowType(RowType.Total);
        }

        private void StatementGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            // Keeps the style display in step with the cell that is now current.
            UpdateStyleDisplay();
        }

        /// <summary>
        /// Records scroll positions in _currentSelectColumn and _currentSelectRow.
        /// </summary>
        private void StatementGridView_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                var firstVisibleCol = StatementGridView.Columns.GetFirstColumn(DataGridViewElementStates.Displayed);
                _currentSelectColumn = StatementGridView.Columns.IndexOf(firstVisibleCol);
                // Past the first scroll position, the next column is used unless the first
                // displayed one is already the last. Example: first displayed column 3 with
                // NewValue 50 stores 4.
                if (e.NewValue > 1 && _currentSelectColumn < StatementGridView.Columns.Count - 1)
                {
                    _currentSelectColumn++;
                }
            }
            else
            {
                // For vertical scrolling the new scroll value is stored as the row.
                _currentSelectRow = e.NewValue;
            }
        }

        private void StatementGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Unsubscribed while the menus update, so selection changes they cause do not re-enter
            // this handler. An exception from either call leaves it unsubscribed.
            StatementGridView.SelectionChanged -= StatementGridView_SelectionChanged;
            UpdateColumnMenu();
            UpdateRowMenu();
            StatementGridView.SelectionChanged += StatementGridView_SelectionChanged;
        }

        private void HeaderFooterControl_StyleSelectionChanged(object sender, StyleChangeArgs e)
        {
            OnStyleSelectionChanged(e.ChangedStyle, e.IndentAllowed, e.DoubleUnderlineAllowed);
        }

        private void HeaderControl_ChildControlDragEnter(object sender, EventArgs e)
        {
            // Entering a header child's drag area makes the footer clear its own drag state, and
            // the footer handler does the same for the header.
            FooterControl.ChildControlDragLeave(null);
        }

        private void FooterControl_ChildControlDragEnter(object sender, EventArgs e)
        {
            HeaderControl.ChildControlDragLeave(null);
        }

        /// <summary>
        /// Keeps the header and footer the same width as the grid when the window is resized.
        /// </summary>
        private void QswStatement_Resize(object sender, EventArgs e)
        {
            // The header and footer are resized only when one of them is visible. Both are kept as
            // wide as the grid, each at its own fixed height.
            if (HeaderControl.Visible || FooterControl.Visible)
            {
                HeaderControl.Size = new Size(StatementGridView.Width, _headerHeight);
                FooterControl.Size = new Size(StatementGridView.Width, _footerHeight);
            }
        }

        #endregion
    }
}
