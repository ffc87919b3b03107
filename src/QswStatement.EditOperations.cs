using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Forms;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using PrireTro.StatementDesigner.Components;
using StatementModel;
using StatementModel.Properties;
using Column = StatementModel.Column;

namespace PrireTro.StatementDesigner
{
    public partial class QswStatement : Form, IQswTemplate
    {
        #region Undo

        /// <summary>
        /// delete some columns
        /// </summary>
        /// <param name="columnIndexes">the indexes of some columns.</param>
        private void DeleteColumns(int[] columnIndexes)
        {
            if (columnIndexes == null || columnIndexes.Length <= 0)
            {
                return;
            }

            _displayedStatement.RemoveColumns(columnIndexes);

            RefreshTable(false);

            _hasChanged = true;

            if (_displayedStatement.Columns.Count > 0)
            {
                // Selection moves to the first deleted position, clamped to the last column when
                // the deletion was at the end.
                int selectedIndex = columnIndexes[0];
                if (selectedIndex >= this.StatementGridView.Columns.Count)
                {
                    selectedIndex = this.StatementGridView.Columns.Count - 1;
                }

                // The clamp can give -1 when the grid has no columns even though the model still
                // does. The selection is then skipped.
                if (selectedIndex > -1)
                {
                    this.SelectOnlyOneColumn(StatementGridView.Columns[selectedIndex]);
                }
            }
        }

        /// <summary>
        /// Delete some rows.
        /// </summary>
        /// <param name="rowIndexes">the indexes of some rows.</param>
        private void DeleteRows(int[] rowIndexes)
        {
            if (rowIndexes == null || rowIndexes.Length <= 0)
            {
                return;
            }

            _displayedStatement.RemoveRows(rowIndexes);

            RefreshTable(true);

            _hasChanged = true;

            int firstIndex = rowIndexes[0];

            // The first given index is selected when it still exists after removal, so the cursor
            // stays near the deleted block.
            if (firstIndex >= 0 && firstIndex < this.StatementGridView.Rows.Count)
            {
                this.SelectOnlyOneRow(StatementGridView.Rows[firstIndex]);
            }

            if (this.StatementGridView.Rows.Count == 0)
            {
                // Re-enable the add row capability
                this.StatementGridView.AllowUserToAddRows = true;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// drag and drop event
        /// </summary>
        /// <param name="dropAccounts">drop account collection</param>
        /// <param name="rowIndex">current row index</param>
        private void DropAccounts(AccountCollection dropAccounts, int rowIndex)
        {
            AccountRow row = null;
            // When dropping between rows, a new account row is made first. Its undo entry is
            // popped right away, because MoveAccounts pushes one undo for the whole drop.
            if (!_currentOverRowInsert)
            {
                row = _displayedStatement.Rows[rowIndex] as AccountRow;
            }
            else
            {
                row = this.InsertRowType(RowType.Account, rowIndex) as AccountRow;
                // Without this pop, one undo would delete only the new row and leave the account
                // changes behind.
                _undoStack.Pop();
            }

            this.MoveAccounts(dropAccounts, row, rowIndex);
        }

        /// <summary>
        /// add accounts
        /// </summary>
        /// <param name="viewRow">current row</param>
        /// <param name="row">a AccountRow object</param>
        /// <param name="accounts">account collection</param>
        private void InsertAccounts(DataRow viewRow, AccountRow row, AccountCollection accounts)
        {
            int columnIndex = this._displayedStatement.Columns.GetDescriptionColumnIndex();
            // The placeholder prompt text is cleared before real accounts land, so it does not
            // stay as the description. The match ignores case using the current culture.
            if (columnIndex > -1 && string.Equals(row.Cells[columnIndex].Text, _addAccountMessage, StringComparison.CurrentCultureIgnoreCase))
            {
                row.Cells[columnIndex].Text = row.Cells[columnIndex].DesignText = string.Empty;
            }

            _displayedStatement.AddAccountsToRow(accounts, row);

            _displayedStatement.UpdateAccountRangesAndTypes(row);

            // The row's accounts were set explicitly, so auto-expansion is turned off for it.
            row.AutoExpand = false;

            this.RefreshTable(true);
        }

        /// <summary>
        /// Insert a new column of a specific type.
        /// </summary>
        /// <param name="columnType">The column type.</param>
        /// <param name="columnIndex">The index of the new row to be inserted.</param>
        /// <returns>the new inserted(or cloned) column instance.</returns>
        private Column InsertColumnType(ColumnUIType columnType, int columnIndex)
        {
            // With no column to insert before (no column selected), nothing is inserted.
            if (columnIndex < 0)
            {
                return null;
            }
            StatementModel.ColumnType templateType = ConvertToModelColumnType(columnType);
            ColumnCollection newColumns = this._displayedStatement.InsertColumns(templateType, columnIndex, 1, true);
            RefreshTable(false);
            // The undo deletes the column inserted here.
            Command<QswStatement> undoCommand = new Command<QswStatement>(this, (l) => l.DeleteColumns(new int[] { columnIndex }));
            _undoStack.Push(undoCommand);
            SelectOnlyOneColumn(StatementGridView.Columns[columnIndex]);
            return newColumns[0];
        }

        /// <summary>
        ///  insert row to data table.
        /// </summary>
        /// <param name="row">the inserted row object.</param>
        /// <param name="rowIndex">the index of the row.</param>
        private void InsertRow(StatementModel.Row row, int rowIndex)
        {
            // A handler left by an editor cancelled without a change is detached: this is no edit.
            _statementTable.RowChanged -= StatementTable_RowChanged;
            DataRow newRow = _statementTable.NewRow();
            newRow.ItemArray = row.ConvertCellTextsToArray();
            // Inserted in step with the model row at the same index, so grid rows and statement
            // rows share indexes.
            _statementTable.Rows.InsertAt(newRow, rowIndex);
            _statementTable.AcceptChanges();
            _hasChanged = true;

            // The grid's new-row line is hidden whenever rows exist. DeleteRows turns it back on
            // once the grid is empty.
            if (this.StatementGridView.Rows.Count > 0)
            {
                // Turn off the add row capability if there is at least 1 row
                this.StatementGridView.AllowUserToAddRows = false;
            }
        }

        /// <summary>
        /// Insert a new row of a specific type.
        /// </summary>
        /// <param name="rowType">The row type.</param>
        /// <param name="rowIndex">The index of the new row to be inserted.</param>
        /// <returns>the new inserted(or cloned) row instance.</returns>
        private StatementModel.Row InsertRowType(RowType rowType, int rowIndex)
        {
            StatementModel.Row newRow = this.InsertRowTypeWithoutUndo(rowType, rowIndex);

            RefreshTable(true);
            this.SelectOnlyOneRow(StatementGridView.Rows[rowIndex]);

            // The undo entry deletes the row at the inserted index. It is only right while no
            // other change has shifted that index.
            Command<QswStatement> undoCommand = new Command<QswStatement>(this, (l) => l.DeleteRows(new int[] { rowIndex }));
            _undoStack.Push(undoCommand);

            return newRow;
        }

        /// <summary>
        /// insert new row of a specific type without undo.
        /// </summary>
        /// <param name="rowType">row type</param>
        /// <param name="rowIndex">index</param>
        /// <returns>return new row</returns>
        private StatementModel.Row InsertRowTypeWithoutUndo(RowType rowType, int rowIndex)
        {
            StatementModel.RowType templateType = ConvertToModelRowType(rowType);
            StatementModel.Row templateRow = _displayedStatement.InsertRow(templateType, rowIndex);
            this.FillRow(templateRow);
            this.InsertRow(templateRow, rowIndex);
            return templateRow;
        }

        /// <summary>
        /// add accounts
        /// </summary>
        /// <param name="accountsToMove">account collection needed to add</param>
        /// <param name="row">row </param>
        /// <param name="rowIndex">positon of accounts added</param>
        private void MoveAccounts(AccountCollection accountsToMove, StatementModel.Row row, int rowIndex)
        {
            if (row == null || accountsToMove == null || accountsToMove.Count <= 0)
            {
                return;
            }

            // The prior owners of the accounts must be captured before InsertAccounts moves them.
            // Afterwards every account maps to the target row.
            RowRestoreInfo[] previousState = this.CreateRowRestoreInfo(accountsToMove, rowIndex);
            DataRow viewRow = _statementTable.Rows[rowIndex];
            this.InsertAccounts(viewRow, row as AccountRow, accountsToMove);
            _hasChanged = true;
            // Rows that the move emptied are gone, so the target may now sit higher than rowIndex.
            this.SelectOnlyOneRow(this.StatementGridView.Rows[this._displayedStatement.Rows.IndexOf(row)]);
            // No undo is pushed when nothing needs restoring. That happens when every account was
            // already in the target row.
            if (previousState != null && previousState.Length > 0)
            {
                Command<QswStatement> undoCommand = new Command<QswStatement>(this, (l) => l.RestoreAccounts(previousState, rowIndex, row));
                _undoStack.Push(undoCommand);
            }
        }

        /// <summary>
        /// restore add account operation.
        /// </summary>
        /// <param name="previousState">the state before moving accounts.</param>
        /// <param name="currentIndex">the current moved row index</param>
        /// <param name="currentRow">the row the accounts were dropped on</param>
        private void RestoreAccounts(RowRestoreInfo[] previousState, int currentIndex, StatementModel.Row currentRow)
        {
            // Entries come sorted from CreateRowRestoreInfo, so rows are recreated at ascending
            // indexes and the later indexes stay in the same slots.
            foreach (RowRestoreInfo item in previousState)
            {
                // The target row is handled after the loop, not restored from its own entry.
                if (item.RowIndex == currentIndex)
                {
                    continue;
                }

                if (item.RowIndex > -1)
                {
                    StatementModel.Row row;
                    // A row that lost all its accounts was removed by the move. It is inserted again
                    // itself at its old index, so it keeps its sign, styles and name.
                    if (!item.HasNoRow && item.RowIndex < this._displayedStatement.Rows.Count && this._displayedStatement.Rows[item.RowIndex].RowType == StatementModel.RowType.Account)
                    {
                        row = this._displayedStatement.Rows[item.RowIndex];
                    }
                    else
                    {
                        row = item.Row;
                        this._displayedStatement.InsertClonedRow(row, item.RowIndex, row.Description, false);
                        this.InsertRow(row, item.RowIndex);
                    }

                    DataRow viewRow = this._statementTable.Rows[item.RowIndex];
                    AccountCollection movedAccounts = new AccountCollection();
                    foreach (string accountName in item.MovedAccountNames)
                    {
                        // Names no longer present in the statement are dropped silently, not
                        // treated as an error.
                        if (this._displayedStatement.Accounts.Contains(accountName))
                        {
                            movedAccounts.Add(this._displayedStatement.Accounts[accountName]);
                        }
                    }

                    this.InsertAccounts(viewRow, row as AccountRow, movedAccounts);
                }
                else
                {
                    // Index -1 means the accounts were in no row before the drop, so they are
                    // removed from the statement again.
                    var accountNames = new Collection<string>();
                    // no row originally, remove the created row and back old state.
                    foreach (string accountName in item.MovedAccountNames)
                    {
                        accountNames.Add(accountName);
                    }

                    this._displayedStatement.RemoveAccounts(accountNames);
                }
            }

            // The drop target is removed only when undo has left it with no accounts and it is
            // still there (moving its accounts back may have removed it). A row that held accounts
            // before the drop stays.
            if (currentIndex > -1 && currentIndex < this._displayedStatement.Rows.Count && this._displayedStatement.Rows[currentIndex] == currentRow && currentRow.AccountNames.Count == 0)
            {
                this._displayedStatement.RemoveRow(currentIndex);
            }

            this.RefreshTable(true);
        }

        /// <summary>
        /// Create RowRestoreInfo array
        /// </summary>
        /// <param name="accountsToMove">account collection</param>
        /// <param name="currentIndex">row index</param>
        /// <returns>RowRestoreInfo array</returns>
        private RowRestoreInfo[] CreateRowRestoreInfo(AccountCollection accountsToMove, int currentIndex)
        {
            // AccountToRow must reflect the current rows before it is read. The mapping is rebuilt
            // here for that reason.
            this._displayedStatement.MapAccountsToRows();
            Dictionary<int, List<string>> rowToMovedAccounts = new Dictionary<int, List<string>>();
            int index;
            foreach (Account item in accountsToMove)
            {
                if (this._displayedStatement.AccountToRow.ContainsKey(item.FullName))
                {
                    index = this._displayedStatement.AccountToRow[item.FullName];
                    if (!rowToMovedAccounts.ContainsKey(index))
                    {
                        rowToMovedAccounts.Add(index, new List<string>());
                    }

                    rowToMovedAccounts[index].Add(item.FullName);
                }
                else
                {
                    // Accounts found in no row are grouped under key -1, which RestoreAccounts
                    // reads as "remove these accounts".
                    if (!rowToMovedAccounts.ContainsKey(-1))
                    {
                        rowToMovedAccounts.Add(-1, new List<string>());
                    }

                    rowToMovedAccounts[-1].Add(item.FullName);
                }
            }

            List<RowRestoreInfo> rowInfo = new List<RowRestoreInfo>();
            foreach (int rowIndex in rowToMovedAccounts.Keys)
            {
                if (rowIndex > -1)
                {
                    // Accounts already in the target row need no restore entry, because the move
                    // leaves them there.
                    if (rowIndex != currentIndex)
                    {
                        StatementModel.Row row = this._displayedStatement.Rows[rowIndex];
                        // completeRemoved becomes the entry's first argument. RestoreAccounts
                        // reads it through HasNoRow and then puts the row kept in the entry back
                        // instead of reusing the slot.
                        bool completeRemoved = row.AccountNames.Count == rowToMovedAccounts[rowIndex].Count;
                        rowInfo.Add(new RowRestoreInfo(completeRemoved, rowToMovedAccounts[rowIndex].ToArray(), rowIndex) { Row = row });
                    }
                }
                else
                {
                    rowInfo.Add(new RowRestoreInfo(true, rowToMovedAccounts[rowIndex].ToArray(), rowIndex));
                }
            }

            // Sorting fixes the order of the restore steps. Dictionary key order is not reliable.
            rowInfo.Sort();
            return rowInfo.ToArray();
        }

        /// <summary>
        /// Move a set of columns to a new location in the statement
        /// </summary>
        /// <param name="columns">the selected columns</param>
        /// <param name="toIndex">the new position of the columns.</param>
        /// <param name="originalColumns">the columns before the move.</param>
        /// <returns>an array of indexes where the columns were moved from.</returns>
        private int[] MoveColumns(ItemDragInfo[] columns, int toIndex, out ColumnCollection originalColumns)
        {
            // Same offset walk as MoveRows. Columns must arrive in ascending index order, or
            // toIndex and the offsets drift.
            originalColumns = new ColumnCollection();
            List<int> removedIndexes = new List<int>();
            int removeOffset = 0;
            int removeAdjust = 0;
            foreach (ItemDragInfo dragInfo in columns)
            {
                int index = dragInfo.ItemIndex;
                index = index - removeOffset;
                if (index < toIndex)
                {
                    toIndex--;
                    removeOffset++;
                    removeAdjust = 1;
                }
                else
                {
                    if (removeAdjust == 1)
                    {
                        index = index + removeOffset;
                        removeOffset = 0;
                        removeAdjust = 0;
                    }
                }

                if (index != toIndex)
                {
                    Column column = this._displayedStatement.Columns[index];
                    // Original columns and their source indexes are kept in pairs and in the same
                    // order. RestoreMovedColumns relies on that pairing.
                    originalColumns.Add(column);
                    removedIndexes.Add(index);
                    this._displayedStatement.RemoveColumn(index);

                    this._displayedStatement.InsertColumn(column, toIndex, true);
                    this._displayedStatement.UpdateColumnHeader(column, toIndex, true);
                    _hasChanged = true;
                }

                // Each moved item takes the next slot, so the group lands next to itself in its
                // original order.
                toIndex++;
            }

            // Process messages to catch any updates waiting to be made
            System.Windows.Forms.Application.DoEvents();

            RefreshTable(false);

            _statementTable.AcceptChanges();

            return removedIndexes.ToArray();
        }

        /// <summary>
        /// Move a set of rows to a new location in the statement.
        /// </summary>
        /// <param name="rows">ItemDragInfo Array</param>
        /// <param name="toIndex">removed index</param>
        /// <param name="originalRows">before move-row item collection</param>
        /// <returns>an array of indexes where the rows were moved from.</returns>
        /// <remarks>
        /// 1 * 2 * 3 * to 4
        /// remove index 1 and convert all the index and subtract removeOffset and corresponding toIndex subtract 1 simultaneously.
        /// 1 * 2 * 3 (this result index of 3 is subtract to 1)to 2 (toIndex - 1 position)
        /// removeoffset means removed index position numbers 
        /// </remarks>
        private int[] MoveRows(ItemDragInfo[] rows, int toIndex, out RowCollection originalRows)
        {
            // The offset walk assumes rows arrive in ascending index order. Each source above
            // toIndex shifts the later sources and the target up by one, so toIndex drops by one
            // and removeOffset counts those removals. Example: moving rows 1, 2 and 3 to 4 gives
            // source 1 to 3, then adjusted source 1 to 3, then 1 to 3.
            originalRows = new RowCollection();
            List<int> removedIndexes = new List<int>();
            int removeOffset = 0;
            int removeAdjust = 0;
            // A handler left by an editor cancelled without a change is detached: this is no edit.
            _statementTable.RowChanged -= StatementTable_RowChanged;
            foreach (ItemDragInfo dragInfo in rows)
            {
                DataRow newRow = _statementTable.NewRow();
                newRow.ItemArray = dragInfo.DragItems;
                int index = dragInfo.ItemIndex;
                // The first source at or past toIndex undoes the accumulated offset once, because
                // sources after the target are not shifted by the removals above it.
                index = index - removeOffset;
                if (index < toIndex)
                {
                    toIndex--;
                    removeOffset++;
                    removeAdjust = 1;
                }
                else
                {
                    if (removeAdjust == 1)
                    {
                        index = index + removeOffset;
                        removeOffset = 0;
                        removeAdjust = 0;
                    }
                }

                // Removing and reinserting rows scrolls the grid. The first visible row is saved
                // here and put back after each step, so the view stays in place.
                int firstDisplayIndex = StatementGridView.FirstDisplayedScrollingRowIndex;
                if (index != toIndex)
                {
                    // The live row itself is moved, not a clone, so RestoreMovedRows (also of an
                    // earlier move) finds it by IndexOf.
                    StatementModel.Row templateRow = this._displayedStatement.Rows[index];
                    originalRows.Add(templateRow);
                    removedIndexes.Add(index);
                    this._displayedStatement.RemoveRow(index, true);

                    // The view row is inserted before the model row so both stay index-aligned
                    // while later iterations compute their indexes.
                    _statementTable.Rows.InsertAt(newRow, toIndex);

                    this._displayedStatement.InsertClonedRow(templateRow, toIndex, templateRow.Description, true);

                    _hasChanged = true;
                }

                // AcceptChanges runs on every pass, even when nothing moved, so the inserted
                // DataRow is committed before the next NewRow.
                _statementTable.AcceptChanges();
                toIndex++;
                StatementGridView.FirstDisplayedScrollingRowIndex = firstDisplayIndex;
            }

            // Process messages to catch any updates waiting to be made
            System.Windows.Forms.Application.DoEvents();

            RefreshTable(true);

            return removedIndexes.ToArray();
        }

        /// <summary>
        /// restore cellContents by rowIndex.
        /// </summary>
        /// <param name="cellContents">cell content</param>
        /// <param name="rowIndex">the index of the row.</param>
        private void RestoreCellContents(string[] cellContents, int rowIndex)
        {
            StatementModel.Row sourceRow = this._displayedStatement.Rows[rowIndex];
            // The RowChanged handler is detached so that writing restored texts does not count as
            // a user edit. This method never reattaches it.
            this._statementTable.RowChanged -= new DataRowChangeEventHandler(this.StatementTable_RowChanged);
            int i;
            StatementModel.Cell cell;
            // Copying stops at the shorter of the saved contents and the row's cells, so an extra
            // or missing column does not throw.
            for (i = 0; i < cellContents.Length && i < sourceRow.Cells.Count; i++)
            {
                cell = sourceRow.Cells[i];
                // A cell the edit changed gets its stored text back; a formula goes back through the
                // statement, as an edited formula does. The refresh then shows the values.
                if (cell.Text != cellContents[i])
                {
                    cell.DesignText = cell.Text = cellContents[i];
                    this._displayedStatement.UpdateFromFormula(cell.Text, i, rowIndex);
                }
            }

            this.RefreshTable(this.StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect);
            this._statementTable.AcceptChanges();
            this.SelectOnlyOneRow(this.StatementGridView.Rows[rowIndex]);
        }

        /// <summary>
        /// restore column by index.
        /// </summary>
        /// <param name="restoreColumns">target column collection which need to restore</param>
        /// <param name="restoreIndexes">target column indexes needed to restore.</param>
        private void RestoreColumn(ColumnCollection restoreColumns, int[] restoreIndexes)
        {
            if (restoreColumns.Count > 0)
            {
                // restoreIndexes must be at least as long as restoreColumns and paired with it by
                // position.
                for (int i = 0; i < restoreColumns.Count; i++)
                {
                    this._displayedStatement.InsertColumn(restoreColumns[i], restoreIndexes[i], true);
                    this._displayedStatement.UpdateColumnHeader(restoreColumns[i], restoreIndexes[i], true);
                }

                RefreshTable(false);
                this.SelectOnlyOneColumn(StatementGridView.Columns[restoreIndexes[0]]);
            }
        }

        private void RestoreMovedColumns(ColumnCollection originalColumns, int[] originalIndexes)
        {
            // Walking backwards undoes the moves in reverse order, so each original index is valid
            // again when its item goes back.
            for (int i = originalColumns.Count - 1; i >= 0; i--)
            {
                Column column = originalColumns[i];
                int originalIndex = originalIndexes[i];
                int currentIndex = this._displayedStatement.Columns.IndexOf(column);
                // A column no longer in the statement, with IndexOf at -1, is skipped and not
                // restored.
                if (originalIndex != -1 && currentIndex != -1)
                {
                    this._displayedStatement.RemoveColumn(currentIndex);
                    this._displayedStatement.InsertColumn(column, originalIndex, true);
                    this._displayedStatement.UpdateColumnHeader(column, originalIndex, true);
                }
            }

            RefreshTable(false);

            _statementTable.AcceptChanges();

            if (originalIndexes != null && originalIndexes.Length > 0)
            {
                this.SelectOnlyOneColumn(StatementGridView.Columns[originalIndexes[0]]);
            }
        }

        /// <summary>
        /// Restores the moved rows.
        /// </summary>
        /// <param name="originalRows">An array of original rows.</param>
        /// <param name="originalIndexes">The original index of each row.</param>
        private void RestoreMovedRows(RowCollection originalRows, int[] originalIndexes)
        {
            // Undo goes in reverse order of MoveRows. The row instances are the rows MoveRows
            // moved, so IndexOf finds them by reference, and they go back as themselves.
            // A handler left by an editor cancelled without a change is detached: this is no edit.
            _statementTable.RowChanged -= StatementTable_RowChanged;
            for (int i = originalRows.Count - 1; i >= 0; i--)
            {
                StatementModel.Row row = originalRows[i];
                int originalIndex = originalIndexes[i];
                int currentIndex = this._displayedStatement.Rows.IndexOf(row);
                if (originalIndex != -1 && currentIndex != -1)
                {
                    // The display values come from the current grid row before it is removed, so
                    // the text shown is reinserted rather than rebuilt.
                    DataRow newRow = _statementTable.NewRow();
                    DataGridViewRow dgRow = StatementGridView.Rows[currentIndex];
                    DataRowView rowView = dgRow.DataBoundItem as DataRowView;
                    newRow.ItemArray = rowView.Row.ItemArray;
                    StatementModel.Row templateRow = this._displayedStatement.Rows[currentIndex];
                    // The model row is removed by index, but no DataRow is removed here.
                    // RefreshTable below rebuilds the table from the model.
                    this._displayedStatement.RemoveRow(currentIndex, true);

                    _statementTable.Rows.InsertAt(newRow, originalIndex);
                    this._displayedStatement.InsertClonedRow(templateRow, originalIndex, templateRow.Description, true);
                    _hasChanged = true;
                }
            }

            RefreshTable(true);

            _statementTable.AcceptChanges();

            if (originalIndexes != null && originalIndexes.Length > 0)
            {
                this.SelectOnlyOneRow(StatementGridView.Rows[originalIndexes[0]]);
            }
        }

        #endregion

        #region UpdateEvent

        /// <summary>
        /// Change font in specified style.
        /// </summary>
        /// <param name="styleName">the style name</param>
        /// <param name="fontName">the font name.</param>
        /// <returns>Return old font name.</returns>
        private string ChangeFontCommand(string styleName, string fontName)
        {
            string fontOld = string.Empty;
            // An empty style or font name returns "" and changes nothing, which callers can tell
            // apart from a real old name.
            if (string.IsNullOrEmpty(styleName) || string.IsNullOrEmpty(fontName))
            {
                return fontOld;
            }

            if (this._cellStyles.ContainsKey(styleName))
            {
                CellStyleInfo styleInfo = this._cellStyles[styleName];
                fontOld = styleInfo.IswStyle.Font.Name;
                styleInfo.IswStyle.Font.Name = fontName;
                styleInfo.CellStyle = StyleUtils.ConvertStyle(styleInfo.IswStyle);
                // The cash-related companion style gets the same font so the paired styles stay
                // matched.
                string styleRelated = StatementModel.Statement.GetCashRelatedStyle(styleName);
                if (!string.IsNullOrEmpty(styleRelated) && this._cellStyles.ContainsKey(styleRelated))
                {
                    CellStyleInfo styleRelatedInfo = this._cellStyles[styleRelated];
                    styleRelatedInfo.IswStyle.Font.Name = fontName;
                    styleRelatedInfo.CellStyle = StyleUtils.ConvertStyle(styleRelatedInfo.IswStyle);
                }

                this.OnStyleChanged(styleInfo.IswStyle);
                this.StatementGridView.Refresh();
                // Header and footer controls take their line styles from _cellStyles, so they are
                // refreshed after any style edit.
                this.SetHeaderFooterStyles();
                this.StatementGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                this.StatementGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                this.StatementGridView.Refresh();
            }

            return fontOld;
        }

        /// <summary>
        /// Change font size in specified style.
        /// </summary>
        /// <param name="style">the style name.</param>
        /// <param name="fontSize">the font size.</param>
        /// <returns>Return old font size.</returns>
        private double ChangeFontSizeCommand(string style, double fontSize)
        {
            // A return of 0 means nothing changed, either from an empty name or an unknown style.
            double fontSizeOld = 0;
            if (string.IsNullOrEmpty(style))
            {
                return fontSizeOld;
            }

            if (this._cellStyles.ContainsKey(style))
            {
                CellStyleInfo styleInfo = this._cellStyles[style];
                fontSizeOld = styleInfo.IswStyle.Font.Size;
                styleInfo.IswStyle.Font.Size = fontSize;
                styleInfo.CellStyle = StyleUtils.ConvertStyle(styleInfo.IswStyle);
                string styleRelated = StatementModel.Statement.GetCashRelatedStyle(style);
                if (!string.IsNullOrEmpty(styleRelated) && this._cellStyles.ContainsKey(styleRelated))
                {
                    CellStyleInfo styleRelatedInfo = this._cellStyles[styleRelated];
                    styleRelatedInfo.IswStyle.Font.Size = fontSize;
                    styleRelatedInfo.CellStyle = StyleUtils.ConvertStyle(styleRelatedInfo.IswStyle);
                }

                this.OnStyleChanged(styleInfo.IswStyle);
                this.StatementGridView.Refresh();
                SetHeaderFooterStyles();
                this.StatementGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                this.StatementGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                this.StatementGridView.Refresh();
            }

            return fontSizeOld;
        }

        /// <summary>
        /// Gets the style name of the current cell.
        /// </summary>
        /// <returns>The style name</returns>
        private string GetCurrentCellStyleName()
        {
            string styleName = string.Empty;
            if (this.StatementGridView.CurrentCell != null && this._displayedStatement != null)
            {
                DataGridViewCell cell = this.StatementGridView.CurrentCell;
                // The bounds are checked against the model, not the grid, so the grid's new-row
                // line or an extra column gives an empty name.
                if (cell.RowIndex > -1 && cell.RowIndex < this._displayedStatement.Rows.Count
                    && cell.ColumnIndex > -1 && cell.ColumnIndex < this._displayedStatement.Columns.Count)
                {
                    styleName = this._displayedStatement.Rows[cell.RowIndex].Cells[cell.ColumnIndex].StyleName;
                }
            }

            return styleName;
        }

        /// <summary>
        /// IndentStyle command.
        /// </summary>
        /// <param name="styleName">the style name.</param>
        /// <returns>Status bool.</returns>
        private bool IndentStyleCommand(string styleName)
        {
            bool result = false;
            if (string.IsNullOrEmpty(styleName))
            {
                return result;
            }

            if (this._cellStyles.ContainsKey(styleName))
            {
                CellStyleInfo styleInfo = this._cellStyles[styleName];
                // Indent has no upper bound here.
                styleInfo.IswStyle.IndentLevel += 1;
                styleInfo.CellStyle = StyleUtils.ConvertStyle(styleInfo.IswStyle);
                string styleRelated = StatementModel.Statement.GetCashRelatedStyle(styleName);
                if (!string.IsNullOrEmpty(styleRelated) && this._cellStyles.ContainsKey(styleRelated))
                {
                    CellStyleInfo styleInfoRelated = this._cellStyles[styleRelated];
                    styleInfoRelated.IswStyle.IndentLevel += 1;
                    styleInfoRelated.CellStyle = StyleUtils.ConvertStyle(styleInfoRelated.IswStyle);
                }

                this.OnStyleChanged(styleInfo.IswStyle);
                this.StatementGridView.Refresh();
                this.SetHeaderFooterStyles();
                this.StatementGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                this.StatementGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                this.StatementGridView.Refresh();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Italic style command.
        /// </summary>
        /// <param name="styleName">the style name.</param>
        /// <returns>true for success.</returns>
        private bool ItalicStyleCommand(string styleName)
        {
            bool result = false;
            if (string.IsNullOrEmpty(styleName))
            {
                return result;
            }

            if (this._cellStyles.ContainsKey(styleName))
            {
                CellStyleInfo styleInfo = this._cellStyles[styleName];
                // This toggles rather than sets. The companion style is toggled on its own state,
                // so two that differ stay different.
                styleInfo.IswStyle.Font.Italic = !styleInfo.IswStyle.Font.Italic;
                styleInfo.CellStyle = StyleUtils.ConvertStyle(styleInfo.IswStyle);
                string styleRelated = StatementModel.Statement.GetCashRelatedStyle(styleName);
                if (!string.IsNullOrEmpty(styleRelated) && this._cellStyles.ContainsKey(styleRelated))
                {
                    CellStyleInfo styleInfoRelated = this._cellStyles[styleRelated];
                    styleInfoRelated.IswStyle.Font.Italic = !styleInfoRelated.IswStyle.Font.Italic;
                    styleInfoRelated.CellStyle = StyleUtils.ConvertStyle(styleInfoRelated.IswStyle);
                }

                this.OnStyleChanged(styleInfo.IswStyle);
                this.StatementGridView.Refresh();
                this.SetHeaderFooterStyles();
                this.StatementGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                this.StatementGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                this.StatementGridView.Refresh();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// OutdentCell command.
        /// </summary>
        /// <param name="styleName">the style name.</param>
        /// <returns>status bool.</returns>
        private bool OutdentCellCommand(string styleName)
        {
            bool result = false;
            if (string.IsNullOrEmpty(styleName))
            {
                return result;
            }

            if (this._cellStyles.ContainsKey(styleName) && this._cellStyles[styleName].IswStyle.IndentLevel > 0)
            {
                CellStyleInfo styleInfo = this._cellStyles[styleName];
                // Outdent stops at 0, so the indent level never goes negative.
                styleInfo.IswStyle.IndentLevel = styleInfo.IswStyle.IndentLevel > 0 ? styleInfo.IswStyle.IndentLevel - 1 : styleInfo.IswStyle.IndentLevel;
                styleInfo.CellStyle = StyleUtils.ConvertStyle(styleInfo.IswStyle);
                string styleRelated = StatementModel.Statement.GetCashRelatedStyle(styleName);
                if (!string.IsNullOrEmpty(styleRelated) && this._cellStyles.ContainsKey(styleRelated))
                {
                    CellStyleInfo styleInfoRelated = this._cellStyles[styleRelated];
                    styleInfoRelated.IswStyle.IndentLevel = styleInfoRelated.IswStyle.IndentLevel > 0 ? styleInfoRelated.IswStyle.IndentLevel - 1 : styleInfoRelated.IswStyle.IndentLevel;
                    styleInfoRelated.CellStyle = StyleUtils.ConvertStyle(styleInfoRelated.IswStyle);
                }

                this.OnStyleChanged(styleInfo.IswStyle);
                this.StatementGridView.Refresh();
                this.SetHeaderFooterStyles();
                this.StatementGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                this.StatementGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                this.StatementGridView.Refresh();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Sets the column headers of the data grid view to Excel formatted column headers.
        /// </summary>
        public void SetExcelColumnHeaders()
        {
            for (int i = 0; i < this.StatementGridView.Columns.Count; i++)
            {
                // Headers follow Excel-style ids by position, so they must be set again after any
                // column insert, move or delete.
                this.StatementGridView.Columns[i].HeaderText = ConvertIndexToExcelColumnId(i);
            }
        }

        /// <summary>
        /// set header footer styles.
        /// </summary>
        public void SetHeaderFooterStyles()
        {
            // Every style key read here must be in _cellStyles, or the indexer throws
            // KeyNotFoundException.
            List<Quatalor.Common.Style> leftStyles = new System.Collections.Generic.List<Quatalor.Common.Style>();
            // The header and footer share one list instance for the left line, and another for the
            // right line.
            leftStyles.Add(this._cellStyles[StyleResources.StyleHeaderFooterLeft].IswStyle);
            this.HeaderControl.LeftLineStyles = leftStyles;
            this.FooterControl.LeftLineStyles = leftStyles;

            List<Quatalor.Common.Style> centerStyles = new System.Collections.Generic.List<Quatalor.Common.Style>();
            centerStyles.Add(this._cellStyles[StyleResources.StyleHeader1].IswStyle);
            centerStyles.Add(this._cellStyles[StyleResources.StyleHeader2].IswStyle);
            centerStyles.Add(this._cellStyles[StyleResources.StyleHeader3].IswStyle);
            centerStyles.Add(this._cellStyles[StyleResources.StyleHeader4].IswStyle);
            this.HeaderControl.CenterLineStyles = centerStyles;

            List<Quatalor.Common.Style> footerCenterStyles = new System.Collections.Generic.List<Quatalor.Common.Style>();
            footerCenterStyles.Add(this._cellStyles[StyleResources.StyleFooter1].IswStyle);
            footerCenterStyles.Add(this._cellStyles[StyleResources.StyleFooter2].IswStyle);
            footerCenterStyles.Add(this._cellStyles[StyleResources.StyleFooter3].IswStyle);
            this.FooterControl.CenterLineStyles = footerCenterStyles;

            List<Quatalor.Common.Style> rightStyles = new System.Collections.Generic.List<Quatalor.Common.Style>();
            rightStyles.Add(this._cellStyles[StyleResources.StyleHeaderFooterRight].IswStyle);
            this.HeaderControl.RightLineStyles = rightStyles;
            this.FooterControl.RightLineStyles = rightStyles;
        }

        /// <summary>
        /// Double underline command
        /// </summary>
        /// <param name="styleName">the style name.</param>
        /// <returns>status bool.</returns>
        private bool DoubleUnderlineStyleCommand(string styleName)
        {
            bool result = false;
            if (string.IsNullOrEmpty(styleName))
            {
                return result;
            }

            if (this._cellStyles.ContainsKey(styleName))
            {
                CellStyleInfo styleInfo = this._cellStyles[styleName];
                // The double-underline toggle moves any other underline, single included, to
                // double. Only double goes back to none.
                if (styleInfo.IswStyle.Font.UnderlineIswStyle == IswUnderlineStyle.xlDouble)
                {
                    styleInfo.IswStyle.Font.UnderlineIswStyle = IswUnderlineStyle.xlUnderlineStyleNone;
                }
                else
                {
                    styleInfo.IswStyle.Font.UnderlineIswStyle = IswUnderlineStyle.xlDouble;
                }

                styleInfo.CellStyle = StyleUtils.ConvertStyle(styleInfo.IswStyle);
                string styleRelated = StatementModel.Statement.GetCashRelatedStyle(styleName);
                if (!string.IsNullOrEmpty(styleRelated) && this._cellStyles.ContainsKey(styleRelated))
                {
                    CellStyleInfo styleInfoRelated = this._cellStyles[styleRelated];
                    if (styleInfoRelated.IswStyle.Font.UnderlineIswStyle == IswUnderlineStyle.xlDouble)
                    {
                        styleInfoRelated.IswStyle.Font.UnderlineIswStyle = IswUnderlineStyle.xlUnderlineStyleNone;
                    }
                    else
                    {
                        styleInfoRelated.IswStyle.Font.UnderlineIswStyle = IswUnderlineStyle.xlDouble;
                    }

                    styleInfoRelated.CellStyle = StyleUtils.ConvertStyle(styleInfoRelated.IswStyle);
                }

                this.OnStyleChanged(styleInfo.IswStyle);
                this.SetHeaderFooterStyles();
                this.StatementGridView.Refresh();
                this.StatementGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                this.StatementGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                this.StatementGridView.Refresh();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Underline style command.
        /// </summary>
        /// <param name="styleName">the style name.</param>
        /// <returns>status bool.</returns>
        private bool UnderlineStyleCommand(string styleName)
        {
            bool result = false;
            if (string.IsNullOrEmpty(styleName))
            {
                return result;
            }

            if (this._cellStyles.ContainsKey(styleName))
            {
                CellStyleInfo styleInfo = this._cellStyles[styleName];
                // The single-underline toggle moves any other underline, double included, to
                // single. Only single goes back to none.
                if (styleInfo.IswStyle.Font.UnderlineIswStyle == IswUnderlineStyle.xlUnderlineStyleSingle)
                {
                    styleInfo.IswStyle.Font.UnderlineIswStyle = IswUnderlineStyle.xlUnderlineStyleNone;
                }
                else
                {
                    styleInfo.IswStyle.Font.UnderlineIswStyle = IswUnderlineStyle.xlUnderlineStyleSingle;
                }

                styleInfo.CellStyle = StyleUtils.ConvertStyle(styleInfo.IswStyle);
                string styleRelated = StatementModel.Statement.GetCashRelatedStyle(styleName);
                if (!string.IsNullOrEmpty(styleRelated) && this._cellStyles.ContainsKey(styleRelated))
                {
                    CellStyleInfo styleInfoRelated = this._cellStyles[styleRelated];
                    if (styleInfoRelated.IswStyle.Font.UnderlineIswStyle == IswUnderlineStyle.xlUnderlineStyleSingle)
                    {
                        styleInfoRelated.IswStyle.Font.UnderlineIswStyle = IswUnderlineStyle.xlUnderlineStyleNone;
                    }
                    else
                    {
                        styleInfoRelated.IswStyle.Font.UnderlineIswStyle = IswUnderlineStyle.xlUnderlineStyleSingle;
                    }

                    styleInfoRelated.CellStyle = StyleUtils.ConvertStyle(styleInfoRelated.IswStyle);
                }

                this.OnStyleChanged(styleInfo.IswStyle);
                this.SetHeaderFooterStyles();
                this.StatementGridView.Refresh();
                this.StatementGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                this.StatementGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                this.StatementGridView.Refresh();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// combine the selected accounts row
        /// </summary>
        /// <param name="rowIndexes">row indexes</param>
        /// <returns>the index of the combined row</returns>
        private int CombineAccounts(int[] rowIndexes)
        {
            // Fewer than two rows cannot be combined, so -1 is returned.
            if (rowIndexes == null || rowIndexes.Length < 2)
            {
                return -1;
            }

            this._displayedStatement.RollupRows(rowIndexes);

            RefreshTable(true);

            // The rolled-up row is taken to sit at the first index given.
            return rowIndexes[0];
        }

        /// <summary>
        /// Change the style name for the selected cells
        /// </summary>
        /// <param name="row">the statement row</param>
        /// <param name="oldStyleName">old style name</param>
        /// <param name="newStyleName">new style name</param>
        /// <returns>status bool.</returns>
        private bool ChangeStyleNameInRow(StatementModel.Row row, string oldStyleName, string newStyleName)
        {
            bool isProcessed = false;
            if (row != null && !string.IsNullOrEmpty(oldStyleName) && !string.IsNullOrEmpty(newStyleName))
            {
                foreach (StatementModel.Cell cell in row.Cells)
                {
                    // The comparison is ordinal and case-sensitive, unlike the placeholder match
                    // in InsertAccounts.
                    if (string.Equals(oldStyleName, cell.StyleName))
                    {
                        // will update the style name of cell.
                        cell.StyleName = newStyleName;
                        isProcessed = true;
                    }
                }

                StatementGridView.Refresh();
                StatementGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                StatementGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                StatementGridView.Refresh();

                // The style-selection event is raised only when the new style is known. The grid
                // is still refreshed and resized even when no cell matched.
                if (this._cellStyles.ContainsKey(newStyleName))
                {
                    this.OnStyleSelectionChanged(this._cellStyles[newStyleName].IswStyle, true, true);
                }
            }

            return isProcessed;
        }
        #endregion

    }
}
