/*
 * Provides the statement template form's editing commands: deleting, moving and inserting rows and
 * columns, style toggles, the column date range and header format dialogs, saving, preview mode
 * and header/footer layout. Many commands change _displayedStatement through a helper and, when
 * that helper reports a change, push a Command onto _undoStack whose delegate runs the inverse
 * operation. Changes to rows and columns set _hasChanged and usually end in RefreshTable, which
 * rebuilds the DataTable bound through _bindingSource and restores selection and scroll position.
 * Style commands work on _cellStyles, a name-keyed dictionary that LoadStyles builds from
 * _styleSheet. Header/footer editing commands are routed to whichever of HeaderControl or
 * FooterControl has focus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

using PrireTro.StatementDesigner;
using PrireTro.StatementDesigner.Components;
using PrireTro.StatementDesigner.Dialogs;
using StatementModel;
using Quatalor.Common;

using Color = System.Drawing.Color;
using FontFamily = System.Drawing.FontFamily;

namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// Renders the Statement class.
    /// </summary>
    public partial class QswStatement : System.Windows.Forms.Form, IQswTemplate
    {
        #region Functions

        /// <summary>
        /// Deletes every selected row and pushes an undo command that restores the rows at their
        /// old indexes. Nothing happens when no row is selected. Afterwards it marks the template
        /// changed and rebuilds the grid in full-row selection mode.
        /// </summary>
        public void DeleteRow()
        {
            if (StatementGridView.SelectedRows != null && StatementGridView.SelectedRows.Count > 0)
            {
                List<int> indexList = new List<int>();
                for (int i = 0; i < StatementGridView.SelectedRows.Count; i++)
                    indexList.Add(StatementGridView.SelectedRows[i].Index);

                // SelectedRows is not ordered by row index, so the indexes are sorted ascending. A
                // selection of rows 5 and 2 becomes [2, 5], and deletedRows and
                // originalAccountsCollection are filled in that same order, so position i in each
                // refers to the same row.
                indexList.Sort();
                RowCollection deletedRows = new RowCollection();

                System.Collections.ObjectModel.Collection<string>[] originalAccountsCollection
                    = new System.Collections.ObjectModel.Collection<string>[indexList.Count];

                for (int i = 0; i < indexList.Count; i++)
                {
                    int index = indexList[i];
                    deletedRows.Add(this._displayedStatement.Rows[index]);
                    // Each row's account names are copied into a fresh collection before
                    // DeleteRows runs. An empty collection is stored when the row has none.
                    originalAccountsCollection[i] = new System.Collections.ObjectModel.Collection<string>();
                    if (deletedRows[i].AccountNames != null)
                        foreach (string account in deletedRows[i].AccountNames)
                            originalAccountsCollection[i].Add(account);
                }

                this.DeleteRows(indexList.ToArray());

                // The saved copies are put back on the deleted row objects after DeleteRows. This
                // way the rows handed to RestoreRow carry the account names they had before
                // deletion, whatever DeleteRows does to them.
                for (int i = 0; i < deletedRows.Count; i++)
                {
                    deletedRows[i].AccountNames = originalAccountsCollection[i];
                }
                // The delegate calls ToArray on indexList only when the undo runs, so the list
                // must keep its contents after this point.
                Command<QswStatement> command = new Command<QswStatement>(this,
                    delegate(QswStatement m) { m.RestoreRow(deletedRows, indexList.ToArray()); });
                this._undoStack.Push(command);

                this._hasChanged = true;
                this.RefreshTable(true);
            }
        }

        /// <summary>
        /// Toggles double accounting underline for a style. The target name is the no-underline
        /// variant when the style already has a double accounting underline, and the
        /// double-underline variant otherwise. When that name differs and _currentRow is a valid
        /// row, only that row switches to the other style name. Otherwise the style itself is
        /// toggled through DoubleUnderlineStyleCommand. Unknown style names are ignored.
        /// </summary>
        public void DoubleUnderlineStyle(string styleName)
        {
            if (_cellStyles.ContainsKey(styleName))
            {

                CellStyleInfo info = _cellStyles[styleName];
                string newStyleName;
                if (info.IswStyle.Font.UnderlineIswStyle == IswUnderlineStyle.iswUnderlineStyleDoubleAccounting)
                    newStyleName = Statement.SwitchStyleToNoUnderline(styleName);
                else
                    newStyleName = Statement.SwitchStyleToDoubleUnderline(styleName);


                int rowIndex = _currentRow;
                if (!string.Equals(newStyleName, styleName) && rowIndex > -1 && rowIndex < _displayedStatement.Rows.Count)
                {
                    // If the names differ and the row is valid but ChangeStyleNameInRow reports no
                    // change, the else branch is not reached, so nothing changes and no undo is
                    // pushed.
                    if (ChangeStyleNameInRow(_displayedStatement.Rows[rowIndex], styleName, newStyleName))
                    {

                        // Undo swaps the names back in the same row index. The row is looked up
                        // again from _displayedStatement when the undo runs.
                        Command<QswStatement> command = new Command<QswStatement>(
                                this,
                                delegate(QswStatement m)
                                    {
                                        m.ChangeStyleNameInRow(_displayedStatement.Rows[rowIndex], newStyleName,
                                                               styleName);
                                    });

                        _undoStack.Push(command);
                        return;
                    }
                }
                else if (DoubleUnderlineStyleCommand(styleName))
                {
                    Command<QswStatement> command = new Command<QswStatement>(this,
                                            delegate(QswStatement m) { m.DoubleUnderlineStyleCommand(styleName); });
                    _undoStack.Push(command);
                }
            }
        }

        /// <summary>
        /// Opens the date range dialog for the single selected column and applies the result
        /// through UpdateColumnDateRange. An undo command is pushed only when that call reports a
        /// change. The fiscal year start defaults to January when no statement book or client info
        /// is loaded, and the dialog is told whether the statement is a balance sheet.
        /// </summary>
        public void EditColumnDateRange()
        {
            if (StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count == 1)
            {
                // The grid column's position is used directly as the index into
                // _displayedStatement.Columns. This relies on the two lists matching position for
                // position.
                int columnIndex = StatementGridView.Columns.IndexOf(StatementGridView.SelectedColumns[0]);
                Column column = _displayedStatement.Columns[columnIndex];
                Month firstMonth = (_statementBook != null && _statementBook.ClientInfo != null)
                    ? _statementBook.ClientInfo.FirstMonthFiscalYear : Month.January;

                DateInfo startInfo = column.DateInfo;
                // undoInfo is built from the column's DateInfo before the dialog opens, and the
                // undo command hands it back to UpdateColumnDateRange.
                DateInfo undoInfo = new DateInfo(startInfo);
                using (ColumnDateRangeDialog dialog = new ColumnDateRangeDialog(startInfo,
                    this._displayedStatement.StatementTypes == StatementTypes.BalanceSheet, (int) firstMonth,
                    _displayedStatement.DateRange))
                {
                    DialogResult res = dialog.ShowDialog();
                    if (res == DialogResult.OK)
                    {
                        if (UpdateColumnDateRange(columnIndex, dialog.NewDateInfo))
                        {
                            Command<QswStatement> command = new Command<QswStatement>(this,
                                delegate(QswStatement m) { m.UpdateColumnDateRange(columnIndex, undoInfo); });
                            _undoStack.Push(command);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick the header date display format for the single selected column. An
        /// empty DateRange is used when the statement has none, and the dialog also receives the
        /// column's header field codes and their values.
        /// </summary>
        public void FormatColumnHeader()
        {
            if (StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count == 1)
            {
                int columnIndex = StatementGridView.Columns.IndexOf(StatementGridView.SelectedColumns[0]);
                Column column = _displayedStatement.Columns[columnIndex];
                Month firstMonth = (_statementBook != null && _statementBook.ClientInfo != null)
                    ? _statementBook.ClientInfo.FirstMonthFiscalYear : Month.January;

                DateDisplay display = new DateDisplay(column.DateDisplayFormat, firstMonth);
                DateRange range = (_displayedStatement.DateRange != null)
                    ? this._displayedStatement.DateRange : new DateRange();
                using (ColumnFormatDateDialog dialog = new ColumnFormatDateDialog(
                    range, display, _displayedStatement.GetHeaderFieldCodesAndValues(column)))
                {
                    DialogResult res = dialog.ShowDialog();
                    if (res == DialogResult.OK)
                    {
                        // The old format is read only after OK, just before the update, so the
                        // undo restores the value the column had at that moment.
                        string undoDisplayFormat = column.DateDisplayFormat;
                        if (UpdateColumnDisplayFormat(columnIndex, dialog.DisplayFormat))
                        {
                            Command<QswStatement> command = new Command<QswStatement>(this,
                                delegate(QswStatement m) { m.UpdateColumnDisplayFormat(columnIndex, undoDisplayFormat); });
                            _undoStack.Push(command);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Indent and outdent are each other's undo: a successful indent pushes an outdent of the
        /// same style name.
        /// </summary>
        public void IndentStyle(string styleName)
        {
            if (this.IndentStyleCommand(styleName))
            {
                Command<QswStatement> command = new Command<QswStatement>(this,
                    delegate(QswStatement m) { m.OutdentCellCommand(styleName); });
                this._undoStack.Push(command);
            }
        }

        /// <summary>
        /// Inserts a column of the given type at the single selected column's index and marks the
        /// template changed. With zero or several columns selected, nothing happens.
        /// </summary>
        public void InsertColumnType(ColumnUIType columnType)
        {
            if (StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count == 1)
            {
                int columnIndex = StatementGridView.SelectedColumns[0].Index;
                this.InsertColumnType(columnType, columnIndex);
                this._hasChanged = true;
            }
        }

        /// <summary>
        /// Works like InsertColumnType, but inserts a row at the single selected row's index.
        /// </summary>
        public void InsertRowType(RowType rowType)
        {
            if (StatementGridView.SelectedRows != null && StatementGridView.SelectedRows.Count == 1)
            {
                int rowIndex = StatementGridView.SelectedRows[0].Index;
                this.InsertRowType(rowType, rowIndex);
                this._hasChanged = true;
            }
        }

        /// <summary>
        /// Italic is a toggle, so its undo command simply runs ItalicStyleCommand again on the same
        /// style name.
        /// </summary>
        public void ItalicStyle(string styleName)
        {
            if (this.ItalicStyleCommand(styleName))
            {
                Command<QswStatement> command = new Command<QswStatement>(this,
                    delegate(QswStatement m) { m.ItalicStyleCommand(styleName); });
                this._undoStack.Push(command);
            }
        }

        /// <summary>
        /// Rebuilds _cellStyles from scratch, pairing each stylesheet Style with the
        /// DataGridViewCellStyle converted from it. When the stylesheet holds two styles with the
        /// same name, the first one wins. With no stylesheet the dictionary stays empty, but the
        /// grid, the header/footer styles and the style display are still refreshed.
        /// </summary>
        public void LoadStyles()
        {
            _cellStyles = new Dictionary<string, CellStyleInfo>();
            if (_styleSheet != null)
            {
                foreach (Style style in _styleSheet.Styles)
                {
                    if (!_cellStyles.ContainsKey(style.Name))
                    {
                        DataGridViewCellStyle newCellStyle = StyleUtils.ConvertStyle(style);
                        _cellStyles.Add(style.Name, new CellStyleInfo(style, newCellStyle));
                    }
                }
            }
            // refresh the display in case the styles have changed
            this.StatementGridView.Refresh();
            this.SetHeaderFooterStyles();
            this.UpdateStyleDisplay();
        }

        /// <summary>
        /// Moves the single selected column one place left or right. It pushes an undo that
        /// restores the original columns at their original indexes.
        /// </summary>
        public void MoveColumn(bool moveLeft)
        {
            if (StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count == 1)
            {
                ItemDragInfo[] draggedColumns = CollectSelectedColumns();
                if (draggedColumns.Length > 0)
                {
                    // newIndex is the insertion point. For a column at index 3 it is 2 when moving
                    // left and 5 when moving right. A move that would place it outside the grid's
                    // columns is skipped.
                    int newIndex = moveLeft ? -1 : 2;
                    int orgIndex = draggedColumns[0].ItemIndex;
                    newIndex += orgIndex;
                    if (newIndex >= 0 && newIndex < this.StatementGridView.Columns.Count)
                    {
                        ColumnCollection originalColumns;

                        int[] originalIndexes = MoveColumns(draggedColumns, newIndex, out originalColumns);
                        // orgIndex becomes the position where the moved column now sits: 2 or 4 in
                        // the example above. Only that column is then selected, so a repeated move
                        // acts on the same column.
                        orgIndex += moveLeft ? -1 : 1;
                        this.SelectOnlyOneColumn(StatementGridView.Columns[orgIndex]);
                        Command<QswStatement> command = new Command<QswStatement>(this,
                                delegate(QswStatement m) { m.RestoreMovedColumns(originalColumns, originalIndexes); });
                        this._undoStack.Push(command);
                        this._hasChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the single selected row up or down, using the same insertion-point arithmetic as
        /// MoveColumn.
        /// </summary>
        public void MoveRow(bool moveUp)
        {
            if (StatementGridView.SelectedRows != null && StatementGridView.SelectedRows.Count == 1)
            {
                ItemDragInfo[] draggedRows = CollectSelectedRows();
                if (draggedRows.Length > 0)
                {
                    int newIndex = moveUp ? -1 : 2;
                    int orgIndex = draggedRows[0].ItemIndex;
                    newIndex += orgIndex;
                    // newIndex may equal Rows.Count. With ten rows (indexes 0 to 9), moving row 8
                    // down gives newIndex 10.
                    if (newIndex >= 0 && newIndex <= this.StatementGridView.Rows.Count)
                    {
                        RowCollection originalRows;

                        int[] originalIndexes = MoveRows(draggedRows, newIndex, out originalRows);
                        orgIndex += moveUp ? -1 : 1;
                        this.SelectOnlyOneRow(StatementGridView.Rows[orgIndex]);
                        Command<QswStatement> command = new Command<QswStatement>(this,
                            delegate(QswStatement m) { m.RestoreMovedRows(originalRows, originalIndexes); });
                        this._undoStack.Push(command);
                        this._hasChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of IndentStyle: a successful outdent pushes an indent of the same style name as
        /// its undo.
        /// </summary>
        public void OutdentStyle(string styleName)
        {
            if (this.OutdentCellCommand(styleName))
            {
                Command<QswStatement> command = new Command<QswStatement>(this,
                    delegate(QswStatement m) { m.IndentStyleCommand(styleName); });
                this._undoStack.Push(command);
            }
        }

        /// <summary>
        /// Rebuilds the whole grid from _displayedStatement. With selectRow true it returns in
        /// full-row selection with the previously selected row. With false it returns in
        /// full-column selection with the previously selected column. With no statement columns the
        /// grid is only emptied and unbound.
        /// </summary>
        public void RefreshTable(bool selectRow)
        {
            if (_displayedStatement.Columns == null || _displayedStatement.Columns.Count == 0)
            {
                StatementGridView.Columns.Clear();
                StatementGridView.DataSource = null;
                this._bindingSource.DataSource = null;
                return;
            }

            // The scroll positions are read before the grid is cleared and written back at the
            // end.
            int firstDisplayedScrollingRow = StatementGridView.FirstDisplayedScrollingRowIndex;
            int firstDisplayedScrollingColumn = StatementGridView.FirstDisplayedScrollingColumnIndex;

            // keep track of the current selected cell/row - For rows, we want
            // the dialog box caption to show the correct row # of # row(s) selected
            // when inserting a column type. I don't know why the dataGridView RowCount
            // is updated before the box is displayed and the selection event is raised.
            // For columns, we need to keep track of the selected cell, since changing
            // the selection mode from SelectedCell to FullRow (or whatever) seems to
            // lose where the user currently has the cursor selected.
            int currentSelectedCellColumnIndex = StatementGridView.CurrentCell.ColumnIndex;
            int currentSelectedCellRowIndex = StatementGridView.CurrentCell.RowIndex;
            // In row mode the first selected row replaces the current cell's row. In column mode
            // the first selected column replaces its column.
            if (selectRow && StatementGridView.SelectedRows != null && StatementGridView.SelectedRows.Count > 0)
            {
                currentSelectedCellRowIndex = StatementGridView.SelectedRows[0].Index;
            }
            else if (!selectRow && StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count > 0)
            {
                currentSelectedCellColumnIndex = StatementGridView.SelectedColumns[0].Index;
            }

            StatementGridView.AutoGenerateColumns = true;
            StatementGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            StatementGridView.Columns.Clear();
            StatementGridView.DataSource = null;
            this._bindingSource.DataSource = null;

            // Balance fields are recomputed before the table is built, so the rows written into
            // the DataTable carry the updated balances.
            _displayedStatement.UpdateAllBalanceFields(1, true);
            
            _statementTable = new System.Data.DataTable(_displayedStatement.Name);
            CreateColumns(_statementTable, _displayedStatement.Columns);
            CreateRows(_statementTable, _displayedStatement.Rows);
            // The new DataTable, named after the statement, reaches the grid only through
            // _bindingSource.
            this._bindingSource.DataSource = this._statementTable;

            try
            {
                this.StatementGridView.DataSource = this._bindingSource;
                // don't let the user sort the data, sorting is done implicitly when reports are generated
                foreach (DataGridViewColumn column in this.StatementGridView.Columns)
                {
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.HeaderText = string.Empty;
                }

            }
            catch (Exception e)
            {
                // A binding failure is logged, and the refresh carries on to set headers and
                // selection.
                QuatalorLogger.LogException(e);
            }
            SetExcelColumnHeaders();

            if (selectRow)
            {
                StatementGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                // A saved index outside the statement's rows falls back to row 0; this happens,
                // for example, after the last row was deleted.
                if (currentSelectedCellRowIndex < 0 || currentSelectedCellRowIndex >= _displayedStatement.Rows.Count)
                    currentSelectedCellRowIndex = 0;
                StatementGridView.Rows[currentSelectedCellRowIndex].Selected = true;

                // _currentSelectColumn keeps its value between refreshes. Only when it is -1 is it
                // set from the pre-refresh horizontal scroll position, or 0 if there was none.
                if (_currentSelectColumn == -1)
                    _currentSelectColumn = (firstDisplayedScrollingColumn > -1) ? firstDisplayedScrollingColumn : 0;
                StatementGridView.FirstDisplayedScrollingColumnIndex = _currentSelectColumn;
                StatementGridView.FirstDisplayedScrollingRowIndex = firstDisplayedScrollingRow;
            }
            else
            {
                StatementGridView.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                // Same clamp for columns: an index outside the statement's columns falls back to
                // column 0.
                if (currentSelectedCellColumnIndex < 0 || currentSelectedCellColumnIndex >= _displayedStatement.Columns.Count)
                    currentSelectedCellColumnIndex = 0;
                StatementGridView.Columns[currentSelectedCellColumnIndex].Selected = true;

                // Mirror of the row branch: _currentSelectRow sets the vertical scroll, and the
                // saved horizontal position is restored.
                if (_currentSelectRow == -1)
                    _currentSelectRow = (firstDisplayedScrollingRow > -1) ? firstDisplayedScrollingRow : 0;
                StatementGridView.FirstDisplayedScrollingRowIndex = _currentSelectRow;
                StatementGridView.FirstDisplayedScrollingColumnIndex = firstDisplayedScrollingColumn;
            }
        }

        /// <summary>
        /// Starts in-place editing of the description cell in _currentRow; BeginEdit(true) selects
        /// the cell's whole text. Nothing happens when no row is current or the statement has no
        /// description column (-1).
        /// </summary>
        public void RenameAccount()
        {
            int rowIndex = _currentRow;
            if (rowIndex > -1 && rowIndex < _displayedStatement.Rows.Count)
            {
                int columnIndex = _displayedStatement.Columns.GetDescriptionColumnIndex();
                if (columnIndex > -1)
                {
                    StatementGridView.CurrentCell = StatementGridView.Rows[rowIndex].Cells[columnIndex];
                    StatementGridView.BeginEdit(true);
                }
            }
        }

        /// <summary>
        /// Flips the current row's ReverseSign flag, marks the template changed and rebuilds the
        /// grid with row selection.
        /// </summary>
        public void ReverseSignRow()
        {
            int rowIndex = _currentRow;
            if (rowIndex > -1 && rowIndex < _displayedStatement.Rows.Count)
            {
                _displayedStatement.Rows[rowIndex].ReverseSign = !this._displayedStatement.Rows[rowIndex].ReverseSign;
                this._hasChanged = true;
                RefreshTable(true);
            }
        }

        /// <summary>
        /// Saves the template under _templateName. It asks for a name first on Save As, or when
        /// there is no name yet.
        /// </summary>
        public void SaveTemplate(bool saveAs)
        {
            if (String.IsNullOrEmpty(this._templateName))
                saveAs = true;

            if (saveAs)
            {
                using (TemplateNameDialog nameDialog = new TemplateNameDialog(_templateName))
                {
                    DialogResult res = nameDialog.ShowDialog();
                    if (res == DialogResult.OK)
                    {
                        // OK with an empty name keeps the old name; if that is also empty, the
                        // check below skips saving. Cancel returns without saving.
                        if (!String.IsNullOrEmpty(nameDialog.NameField))
                        {
                            _templateName = nameDialog.NameField;
                            // The window caption shows the template name without its extension.
                            this.Text = System.IO.Path.GetFileNameWithoutExtension(this._templateName);
                        }
                    }
                    else
                        return;
                }
            }

            if (!String.IsNullOrEmpty(this._templateName))
            {
                CustomTemplateFileAccess templateAccess = new CustomTemplateFileAccess();
                string fileName = TemplateHelper.GetCustomTemplateFileName(this._templateName);

                // The file name gets the template file extension and is then registered under the
                // template group for this statement type.
                fileName = System.IO.Path.ChangeExtension(fileName, FileTypeHelper.GetFileTypeExtension(FileTypeHelper.FileType.IsxTemplate));
                string templateGroup = GetTemplateGroup(this._displayedStatement.StatementTypes);
                // When AddTemplate returns false, a plain Save overwrites the existing file
                // the same way. A Save As with a name already in use writes nothing.
                if (templateAccess.AddTemplate(templateGroup, fileName, this._templateName, String.Empty,
                    _displayedStatement.StatementTypes))
                {
                    // The registered file name is combined with the custom template folder to get
                    // the full path that is written.
                    fileName = System.IO.Path.Combine(FilePath.CustomTemplateFolderLocation(false), fileName);
                    CreateAndSaveTemplate(fileName);
                }
                else if (!saveAs)
                {
                    fileName = System.IO.Path.Combine(FilePath.CustomTemplateFolderLocation(false), fileName);
                    CreateAndSaveTemplate(fileName);
                }
            }
        }

        /// <summary>
        /// Splits the accounts of the single selected row. When any are separated, the undo command
        /// combines the returned indexes again.
        /// </summary>
        public void SeparateAccounts()
        {
            if(this.StatementGridView.SelectedRows != null && this.StatementGridView.SelectedRows.Count == 1)
            {
                int rowIndex = this.StatementGridView.SelectedRows[0].Index;
                int[] separatedAccounts = this.SeparateAccounts(rowIndex);
                if (separatedAccounts.Length > 0)
                {
                    Command<QswStatement> command = new Command<QswStatement>(this,
                        delegate(QswStatement m) { m.CombineAccounts(separatedAccounts); });
                    _undoStack.Push(command);
                    this._hasChanged = true;
                }
            }
        }

        /// <summary>
        /// Sets which row serves as the formula operand for the single selected column. The dialog
        /// works with 1-based row numbers, using 0 for none, while the statement uses 0-based
        /// indexes.
        /// </summary>
        public void SetColumnFormulaRow()
        {
            if (StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count == 1)
            {
                bool dialogAccepted = false;
                string headertext = StatementGridView.SelectedColumns[0].HeaderText;
                int columnIndex = StatementGridView.SelectedColumns[0].Index;

                string operand2 = this._displayedStatement.Columns[columnIndex].Operand2Name;
                int rowIndex=0;
                // is there a formula row yet?
                if (!String.IsNullOrEmpty(operand2))
                {
                    // Operand2Name names the current formula row. When it is empty or no row has
                    // that name, the dialog starts at 0.
                    Row row = this._displayedStatement.Rows[operand2];
                    if (row != null)
                    {
                        rowIndex=this._displayedStatement.Rows.IndexOf(row);
                        // Example: a formula row at index 4 is shown to the user as row 5.
                        rowIndex = rowIndex + 1;
                    }
                }
                using (ColumnCustomizationDialog dialog = new ColumnCustomizationDialog(headertext, rowIndex ))
                {
                    DialogResult result = dialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        rowIndex =dialog.RowIndex;
                        // Converting back: row 7 entered in the dialog becomes index 6, and 0
                        // becomes -1.
                        rowIndex = rowIndex - 1;
                        dialogAccepted = true;
                    }
                }
                // The change is applied only after the dialog has been disposed, and the grid is
                // then rebuilt in column selection mode.
                if (dialogAccepted)
                {
                    _displayedStatement.ChangeColumnFormulaRow(columnIndex, rowIndex);
                    RefreshTable(false);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as DoubleUnderlineStyle, but for the single accounting underline.
        /// A style that already has it switches to its no-underline variant and any other style to
        /// its underline variant, either in the current row or by toggling the style itself.
        /// </summary>
        public void UnderlineStyle(string styleName)
        {
            if (_cellStyles.ContainsKey(styleName))
            {

                CellStyleInfo info = _cellStyles[styleName];
                string newStyleName;
                if (info.IswStyle.Font.UnderlineIswStyle == IswUnderlineStyle.iswUnderlineStyleAccounting)
                    newStyleName = Statement.SwitchStyleToNoUnderline(styleName);
                else
                    newStyleName = Statement.SwitchStyleToUnderline(styleName);


                int rowIndex = _currentRow;
                if (!string.Equals(newStyleName, styleName) && rowIndex > -1 && rowIndex < _displayedStatement.Rows.Count)
                {
                    // A false result here leaves everything unchanged, because the else branch is
                    // not reached.
                    if (ChangeStyleNameInRow(_displayedStatement.Rows[rowIndex], styleName, newStyleName))
                    {

                        Command<QswStatement> command = new Command<QswStatement>(
                            this,
                            delegate(QswStatement m)
                                {
                                    m.ChangeStyleNameInRow(_displayedStatement.Rows[rowIndex], newStyleName,
                                                                     styleName);
                                });

                        _undoStack.Push(command);
                        return;
                    }
                }
                else if (UnderlineStyleCommand(styleName))
                {
                    Command<QswStatement> command = new Command<QswStatement>(this,
                        delegate(QswStatement m) { m.UnderlineStyleCommand(styleName); });
                    _undoStack.Push(command);
                }
            }
        }

        /// <summary>
        /// Changes the type of the single selected column; with any other selection nothing
        /// happens.
        /// </summary>
        public void UpdateColumnType(ColumnUIType columnType)
        {
            if (StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count == 1)
            {
                this.UpdateColumnType(columnType, StatementGridView.SelectedColumns[0].Index);
            }
        }

        /// <summary>
        /// Reports the current cell's style to listeners through OnStyleSelectionChanged. Both
        /// plain centering and centering across selection count as centered. An empty or unknown
        /// style name raises nothing.
        /// </summary>
        public void UpdateStyleDisplay()
        {
            string styleName = GetCurrentCellStyleName();
            if (!string.IsNullOrEmpty(styleName) && _cellStyles.ContainsKey(styleName))
            {
                CellStyleInfo info = _cellStyles[styleName];

                bool isCenterAligned = info.IswStyle.HorizontalIswAlignment == IswAlignments.CENTER ||
                        info.IswStyle.HorizontalIswAlignment == IswAlignments.CENTERACROSSSELECTION;
                OnStyleSelectionChanged(info.IswStyle, isCenterAligned, true);
            }
        }

        /// <summary>
        /// Restores the editing look: fixed background, grid line and alternating-row colors,
        /// visible row and column headers, and the saved header selection color for selected cells.
        /// </summary>
        public void ClearPreviewMode()
        {
            StatementGridView.BackgroundColor = Color.FromArgb(244, 244, 244);
            StatementGridView.GridColor = Color.FromArgb(238, 239, 240);
            StatementGridView.ColumnHeadersVisible = true;
            StatementGridView.RowHeadersVisible = true;
            StatementGridView.RowsDefaultCellStyle.SelectionBackColor = StatementGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor =
                _gridHeaderSelectionBackColor;
            StatementGridView.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(241, 241, 241);
        }

        /// <summary>
        /// Preview makes the background and grid lines white, hides the headers, and uses white as
        /// the selection color so selection does not show. Alternating rows get the same back color
        /// as ordinary rows.
        /// </summary>
        public void SetPreviewMode()
        {
            StatementGridView.BackgroundColor = StatementGridView.GridColor = Color.White;
            StatementGridView.ColumnHeadersVisible = false;
            StatementGridView.RowHeadersVisible = false;
            StatementGridView.RowsDefaultCellStyle.SelectionBackColor = StatementGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor = Color.White;
            StatementGridView.AlternatingRowsDefaultCellStyle.BackColor = StatementGridView.RowsDefaultCellStyle.BackColor;
        }

        /// <summary>
        /// Places the header at the top and the footer at the bottom of the grid's current area,
        /// and shrinks the grid to the space between them. Example: a grid at Y 10 with height 500,
        /// a header of 60 and a footer of 40 gives a header at 10 and a footer at 10 + 500 - 40 =
        /// 470. The grid then moves to 70 with height 400.
        /// </summary>
        public void ShowHeaderFooterControls()
        {
            // this is an offset since we are now moving the DatagridView to accomodate the header control
            HeaderControl.Location = StatementGridView.Location;
            HeaderControl.Size = new Size(StatementGridView.Width, _headerHeight);

            FooterControl.Size = new Size(StatementGridView.Width, _footerHeight);
            int footerTop = StatementGridView.Location.Y + StatementGridView.Size.Height - FooterControl.Size.Height;
            FooterControl.Location = new Point(StatementGridView.Location.X, footerTop);
            // gridBottom is the header's bottom edge, which becomes the grid's new top.
            int gridBottom = HeaderControl.Location.Y + HeaderControl.Size.Height;
            int gridHeight = FooterControl.Location.Y - gridBottom;

            // Each call works from the grid's current position, so this method and
            // HideHeaderFooterControls undo each other only when called in alternation.
            StatementGridView.Location = new Point(StatementGridView.Location.X, gridBottom);
            StatementGridView.Size = new Size(StatementGridView.Size.Width, gridHeight);

            // Header and footer styles are set before their contents are assigned from the
            // statement.
            this.SetHeaderFooterStyles();
            HeaderControl.HeaderFooter = this._displayedStatement.Header;
            FooterControl.HeaderFooter = this._displayedStatement.Footer;
            HeaderControl.Visible = true;
            FooterControl.Visible = true;
        }

        /// <summary>
        /// Hides both controls and lets the grid take back their space. With the example from
        /// ShowHeaderFooterControls, the grid returns to Y 10 with height 470 + 40 - 10 = 500.
        /// </summary>
        public void HideHeaderFooterControls()
        {
            HeaderControl.Visible = false;
            FooterControl.Visible = false;
            // This reverses ShowHeaderFooterControls: the grid spans from the header's top to the
            // footer's bottom, which is anchored to the bottom edge as the window is resized.
            int gridTop = HeaderControl.Location.Y;
            int gridBottom = FooterControl.Location.Y + FooterControl.Size.Height;
            int gridHeight = gridBottom - gridTop;

            StatementGridView.Location = new Point(StatementGridView.Location.X, gridTop);
            StatementGridView.Size = new Size(StatementGridView.Size.Width, gridHeight);
        }

        /// <summary>
        /// Header/footer editing commands go to whichever control has focus, checking the header
        /// first. With neither focused they do nothing.
        /// </summary>
        public void InsertHeaderFooterFieldCode(string fieldCode)
        {
            if (HeaderControl.HasFocus)
            {
                HeaderControl.InsertFieldCodeAtSelection(fieldCode);
            }
            else if (FooterControl.HasFocus)
            {
                FooterControl.InsertFieldCodeAtSelection(fieldCode);
            }
        }

        /// <summary>
        /// Deletes the selection in the focused header or footer control.
        /// </summary>
        public void DeleteHeaderFooterSelection()
        {
            if (HeaderControl.HasFocus)
            {
                HeaderControl.DeleteSelection();
            }
            else if (FooterControl.HasFocus)
            {
                FooterControl.DeleteSelection();
            }
        }

        /// <summary>
        /// Cuts the focused control's selection to the clipboard.
        /// </summary>
        public void CutHeaderFooterSelectionToClipboard()
        {
            if (HeaderControl.HasFocus)
            {
                HeaderControl.CutSelectionToClipboard();
            }
            else if (FooterControl.HasFocus)
            {
                FooterControl.CutSelectionToClipboard();
            }
        }

        /// <summary>
        /// Copies the focused control's selection to the clipboard.
        /// </summary>
        public void CopyHeaderFooterSelectionToClipboard()
        {
            if (HeaderControl.HasFocus)
            {
                HeaderControl.CopySelectionToClipboard();
            }
            else if (FooterControl.HasFocus)
            {
                FooterControl.CopySelectionToClipboard();
            }
        }

        /// <summary>
        /// Pastes the clipboard into the focused header or footer control.
        /// </summary>
        public void PasteHeaderFooterSelectionFromClipboard()
        {
            if (HeaderControl.HasFocus)
            {
                HeaderControl.PasteSelectionFromClipboard();
            }
            else if (FooterControl.HasFocus)
            {
                FooterControl.PasteSelectionFromClipboard();
            }
        }

        /// <summary>
        /// Returns false when neither the header nor the footer control has focus.
        /// </summary>
        public bool IsHeaderFooterTextSelected()
        {
            if (HeaderControl.HasFocus)
            {
                return HeaderControl.IsTextSelected();
            }
            else if (FooterControl.HasFocus)
            {
                return FooterControl.IsTextSelected();
            }
            return false;
        }

        /// <summary>
        /// Returns false when neither control has focus; otherwise it returns the focused control's
        /// answer.
        /// </summary>
        public bool IsHeaderFooterPasteAvailable()
        {
            if (HeaderControl.HasFocus)
            {
                return HeaderControl.IsPasteAvailable();
            }
            else if (FooterControl.HasFocus)
            {
                return FooterControl.IsPasteAvailable();
            }
            return false;
        }

        /// <summary>
        /// Ends any pending drag on both controls, regardless of which one has focus.
        /// </summary>
        public void HeaderFooterCancelDrag()
        {
            HeaderControl.ChildControlDragLeave(null);
            FooterControl.ChildControlDragLeave(null);
        }

        #region Private functions

        /// <summary>
        /// Toggles bold on a style and on its cash-related companion style, if one is loaded,
        /// rebuilding each DataGridViewCellStyle from the changed style. Returns true only when the
        /// named style exists.
        /// </summary>
        private bool BoldStyleCommand(string styleName)
        {
            bool changed = false;
            if (!String.IsNullOrEmpty(styleName) && _cellStyles.ContainsKey(styleName))
            {
                CellStyleInfo info = _cellStyles[styleName];
                info.IswStyle.Font.Bold = !info.IswStyle.Font.Bold;
                info.CellStyle = StyleUtils.ConvertStyle(info.IswStyle);

                // change the cash related style too
                string otherStyle = Statement.GetCashRelatedStyle(styleName);
                if (!String.IsNullOrEmpty(otherStyle) && _cellStyles.ContainsKey(otherStyle))
                {
                    CellStyleInfo otherInfo = _cellStyles[otherStyle];
                    // The companion's flag is flipped on its own, so if the two styles differed in
                    // boldness before, they still differ afterwards.
                    otherInfo.IswStyle.Font.Bold = !otherInfo.IswStyle.Font.Bold;
                    otherInfo.CellStyle = StyleUtils.ConvertStyle(otherInfo.IswStyle);
                }

                // Listeners are notified first. Columns and rows are then auto-sized to all cells,
                // because bold text can change cell sizes, and the grid is repainted again after
                // resizing.
                OnStyleChanged(info.IswStyle);
                StatementGridView.Refresh();
                SetHeaderFooterStyles();
                StatementGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                StatementGridView.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                StatementGridView.Refresh();
                changed = true;
            }
            return changed;
        }

        #endregion

        #endregion
    }
}
