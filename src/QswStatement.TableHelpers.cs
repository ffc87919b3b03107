using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using Quatalor.Common;
using Quatalor.Common.QBAccess;
using PrireTro.Properties;
using PrireTro.StatementDesigner.Components;

using StatementModel;
using StatementModel.Interfaces;

namespace PrireTro.StatementDesigner
{
	public partial class QswStatement : Form, IQswTemplate
	{
		private void RestoreRow(RowCollection restoreRows, Int32[] restoreIndexes)
		{
            // With no rows to restore nothing is touched, not even the selection.
            if (restoreRows.Count > 0)
            {
                // Each row goes back in at its stored index, both in the table and in the
                // statement model. The two collections must stay in step, and restoreIndexes must
                // have at least as many entries as restoreRows.
                // A handler left by an editor cancelled without a change is detached: this is no edit.
                _statementTable.RowChanged -= StatementTable_RowChanged;
                for (int ndx = 0; ndx < restoreRows.Count; ndx++)
                {
                    Row restoreRow = restoreRows[ndx];

                    DataRow row = _statementTable.NewRow();
                    row.ItemArray = restoreRow.ConvertCellTextsToArray();

                    _statementTable.Rows.InsertAt(row, restoreIndexes[ndx]);
                    // also update the statement row collection...
                    _displayedStatement.InsertClonedRow(restoreRow, restoreIndexes[ndx], restoreRow.Description, true);
                }

                RefreshTable(true);

                // Accepting changes after the refresh makes the restored rows count as unmodified
                // table rows.
                _statementTable.AcceptChanges();

                // The first restored row is selected, so restoreIndexes[0] must be a valid grid
                // row after the refresh.
                SelectOnlyOneRow(StatementGridView.Rows[restoreIndexes[0]]);

                if (StatementGridView.Rows.Count > 0)
                {
                    StatementGridView.AllowUserToAddRows = false;
                }

            }
		}

		private Int32[] SeparateAccounts(Int32 rowIndex)
		{
			// An empty array is returned for an out-of-range index or a row that is not an account
			// row.
			Int32[] createdIndexes = new Int32[0];

			if (rowIndex > -1 && rowIndex < _displayedStatement.Rows.Count)
			{
				Row row = _displayedStatement.Rows[rowIndex];

				if (row is AccountRow)
				{
					// The split rows are placed after the account row, so the model gets the
					// following index. The index array is built before SplitOutRows because it
					// reads the row's current position.
					rowIndex++;

					createdIndexes = CreateSplitOutRowArray(row);

					_displayedStatement.SplitOutRows(rowIndex, new Collection<String>());

					RefreshTable(true);
				}
			}

			return createdIndexes;
		}

		private Boolean UpdateColumnDateRange(Int32 columnIndex, DateInfo dateInfo)
		{
			Boolean result = false;

			if (columnIndex > -1 && columnIndex < _displayedStatement.Columns.Count)
			{
				Column column = _displayedStatement.Columns[columnIndex];

				column.DateInfo = dateInfo;

				_displayedStatement.UpdateColumnHeader(column, columnIndex, true);

				// after changing a column's date range we need to refill the column header values...
				RowCollection columnHeaderRows = _displayedStatement.Rows.FindRowsOfType(StatementModel.RowType.ColumnHeader);
				Int32 rowIndex;
				DataRow tableRow;

				// A handler left by an editor cancelled without a change is detached: this is no edit.
				_statementTable.RowChanged -= StatementTable_RowChanged;
				foreach (Row row in columnHeaderRows)
				{
					rowIndex = _displayedStatement.Rows.IndexOf(row);

					FillRowColumnHeader(row);

					tableRow = _statementTable.Rows[rowIndex];
					tableRow.ItemArray = row.ConvertCellTextsToArray();
				}

				result = true;
			}

			return result;
		}

		private Boolean UpdateColumnDisplayFormat(Int32 columnIndex, String dateDisplayFormat)
		{
			Boolean result = false;

			// A null or empty format is refused and the method returns false without changes.
			if (String.IsNullOrEmpty(dateDisplayFormat) == false && columnIndex > -1 && columnIndex < _displayedStatement.Columns.Count)
			{
				Column column = _displayedStatement.Columns[columnIndex];

				column.DateDisplayFormat = dateDisplayFormat;

				_displayedStatement.UpdateColumnHeader(column, columnIndex, true);

				// after changing a column's date display format we need to refill the column header values...
				RowCollection columnHeaderRows = _displayedStatement.Rows.FindRowsOfType(StatementModel.RowType.ColumnHeader);
				Int32 rowIndex;
				DataRow tableRow;

				// A handler left by an editor cancelled without a change is detached: this is no edit.
				_statementTable.RowChanged -= StatementTable_RowChanged;
				foreach (Row row in columnHeaderRows)
				{
					rowIndex = _displayedStatement.Rows.IndexOf(row);

					FillRowColumnHeader(row);

					tableRow = _statementTable.Rows[rowIndex];
					tableRow.ItemArray = row.ConvertCellTextsToArray();
				}

				result = true;
			}

			return result;
		}

        private void UpdateColumnType(ColumnUIType columnType, Int32 columnIndex)
        {
            // With no column to change (no column selected), nothing is changed.
            if (columnIndex < 0)
            {
                return;
            }
            // The original type, header format and cells are read before the change so the undo
            // command can put them back.
            Column column = _displayedStatement.Columns[columnIndex];
            ColumnType originalType = column.ColumnType;
            string originalFormat = column.DateDisplayFormat;
            var originalCells = _displayedStatement.Rows.Select(row => row.Cells[columnIndex]).Select(cell => new { cell.Text, cell.DesignText, cell.StyleName }).ToList();

            ColumnType modelColumnType = ConvertToModelColumnType(columnType);
            UpdateColumnType(modelColumnType, columnIndex);

            // Undo calls the model-type overload directly, so undoing does not push another
            // command onto the undo stack.
            Command<QswStatement> changeColumnTypeCommand = new Command<QswStatement>(this, (statement) =>
            {
                statement.UpdateColumnType(originalType, columnIndex);
                column.DateDisplayFormat = originalFormat;
                // Each cell gets its shown text back, and a changed one its stored text, a formula
                // through the statement, as an undone cell edit does.
                for (int i = 0; i < originalCells.Count; i++)
                {
                    Cell cell = statement._displayedStatement.Rows[i].Cells[columnIndex];
                    cell.StyleName = originalCells[i].StyleName;
                    cell.DesignText = originalCells[i].DesignText;
                    if (cell.Text != originalCells[i].Text)
                    {
                        cell.Text = originalCells[i].Text;
                        statement._displayedStatement.UpdateFromFormula(cell.Text, columnIndex, i);
                    }
                }
                statement.RefreshTable(false);
            });

            _undoStack.Push(changeColumnTypeCommand);
            _hasChanged = true;
        }

        /// <summary>
        /// This overload changes the model and refreshes the grid only. It records no undo step and
        /// does not set the changed flag.
        /// </summary>
        private void UpdateColumnType(ColumnType columnType, Int32 columnIndex)
        {
            _displayedStatement.UpdateColumnType(columnType, columnIndex, true);

            RefreshTable(false);
        }

		private String ConvertField(String fieldText)
		{
			String result = String.Empty;

			DateFunctions dateFunctions = new DateFunctions(_displayedStatement.StatementBook.ClientInfo.FirstMonthFiscalYear, _displayedStatement.DateRange.ToDate);
			// we can't use a constant value in a static place because they may change the general settings of short date time format...
			String format = fieldText + "|" + DateFunctions.GetDefaultDateFormat();
			result = dateFunctions.FormatDate(_displayedStatement.DateRange, format, _displayedStatement.GetColumnDateRanges(), false);
			// replace CompanyName
			result = result.Replace(HeaderFooterInfoResources.CompanyNameFieldCode, _displayedStatement.StatementBook.ClientInfo.CompanyName);
			// replace StatementType
			result = _displayedStatement.ReplaceStatementTypeFields(result, HeaderFooterInfoResources.StatementTypeFieldCode);
			// replace Basis
			result = result.Replace(HeaderFooterInfoResources.BasisFieldCode, _displayedStatement.Basis.ToString());
			// replace DatePrepared
			String sampleDatePrepared = String.Format(HeaderFooterInfoResources.DatePreparedFieldDateFormat, DateTime.Now);
			result = result.Replace(HeaderFooterInfoResources.DatePreparedFieldCode, sampleDatePrepared);
			// replace Page number
			result = result.Replace(HeaderFooterInfoResources.PageNumberFieldCode, HeaderFooterInfoResources.SamplePageNumber);

			return result;
		}

		private DataTable CreateHeaderFooterDataTable(IHeaderFooter headerFooter, String columnPrefix)
		{
			DataTable headerFooterTable = new DataTable();

			headerFooterTable.Columns.Add(columnPrefix + "left");
			headerFooterTable.Columns.Add(columnPrefix + "center");
			headerFooterTable.Columns.Add(columnPrefix + "right");

			// Only the centre text can span several lines. Left and right fill the first row only,
			// so the table has one row per centre line.
			String[] centerLines = headerFooter.Center.Split(new[]{'\n'});

			// Split always returns at least one element, even for an empty string, so the loop
			// always runs at least once.
			if (centerLines != null && centerLines.Length > 0)
			{
				for (Int32 ndx = 0; ndx < centerLines.Length; ndx++)
				{
					// Rows after the first get blank side cells so the left and right texts are
					// not repeated on every centre line.
					String leftText = (ndx == 0)
						? ConvertField(headerFooter.Left)
						: String.Empty;

					String rightText = (ndx == 0)
						? ConvertField(headerFooter.Right)
						: String.Empty;

					String[] cellTexts = new[]{leftText, ConvertField(centerLines[ndx]), rightText};
					DataRow newRow = headerFooterTable.NewRow();
					newRow.ItemArray = cellTexts;
					headerFooterTable.Rows.Add(newRow);
				}
			}
			else
			{
				// we have no actual values that are not just field codes, we still need to make the table context
				headerFooterTable.Rows.Add(new object[] { headerFooter.Left, String.Empty, headerFooter.Right });
			}

			return headerFooterTable;
		}

		private Panel CreateNewGridView(DataTable newTable, Boolean isHeader)
		{
			Panel gridPanel = new Panel();

			// A null table gives an empty panel, so callers always get a control to add.
			if (newTable == null)
			{
				return gridPanel;
			}

			DataGridView newGrid = new DataGridView();

			// Selection colours match the normal colours so the read-only preview never shows a
			// highlight.
			newGrid.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
			newGrid.AlternatingRowsDefaultCellStyle.ForeColor = Color.Black;
			newGrid.AlternatingRowsDefaultCellStyle.SelectionBackColor = Color.White;
			newGrid.AlternatingRowsDefaultCellStyle.SelectionForeColor = Color.Black;
			// Fill mode splits the width across the three columns, and rows size to their text so
			// multi-line fields stay visible.
			newGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			newGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
			newGrid.AutoGenerateColumns = true;
			newGrid.BackgroundColor = Color.White;
			newGrid.BorderStyle = BorderStyle.None;
			newGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
			newGrid.ColumnHeadersVisible = false;
			newGrid.DefaultCellStyle.BackColor = Color.White;
			newGrid.DefaultCellStyle.ForeColor = Color.Black;
			newGrid.DefaultCellStyle.SelectionBackColor = Color.White;
			newGrid.DefaultCellStyle.SelectionForeColor = Color.Black;
			newGrid.Dock = DockStyle.Top;
			newGrid.GridColor = Color.White;
			newGrid.AllowUserToAddRows = false;
			newGrid.RowHeadersVisible = false;
			newGrid.ReadOnly = true;

			BindingSource dataSource = new BindingSource();
			dataSource.DataSource = newTable;
			newGrid.DataSource = dataSource; 

			if (isHeader)
			{
				newGrid.CellFormatting += HeaderGrid_CellFormatting;
			}
			else
			{
				newGrid.CellFormatting += FooterGrid_CellFormatting;
			}

			gridPanel.Controls.Add(newGrid);

			return gridPanel;
		}

		private void FooterGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
            // The header row and row-header cells have negative indexes and no style here.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return; // can't do anything...
            }

		    try
		    {
		        CellStyleInfo cellStyleInfo = null;

		        // Columns 0 and 2 are the left and right cells. Every other column uses the footer
		        // style.
		        if (e.ColumnIndex == 0)
		        {
		            cellStyleInfo = _cellStyles[_styleHeaderFooterLeft];
		        }
		        else if (e.ColumnIndex == 2)
		        {
		            cellStyleInfo = _cellStyles[_styleHeaderFooterRight];
		        }
		        else
		        {
		            cellStyleInfo = _cellStyles[_styleFooter];
		        }

		        if (cellStyleInfo != null)
		        {
		            e.CellStyle.Font = cellStyleInfo.CellStyle.Font;
		            e.CellStyle.ForeColor = cellStyleInfo.CellStyle.ForeColor;
		            e.CellStyle.Padding = cellStyleInfo.CellStyle.Padding;
		            e.CellStyle.Alignment = cellStyleInfo.CellStyle.Alignment;
		        }
		    }
		    catch (Exception ex)
		    {
		        QuatalorLogger.LogException(ex);
		    }
		}

		private void HeaderGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return; // can't do anything...
            }

            try
            {
                CellStyleInfo cellStyleInfo = null;

                if (e.ColumnIndex == 0)
                {
                    cellStyleInfo = _cellStyles[_styleHeaderFooterLeft];
                }
                else if (e.ColumnIndex == 2)
                {
                    cellStyleInfo = _cellStyles[_styleHeaderFooterRight];
                }
                else
                {
                    // which line are we processing...

                    if (e.RowIndex == 0)
                    {
                        cellStyleInfo = _cellStyles[_styleHeaderOne];
                    }
                    else if (e.RowIndex == 1)
                    {
                        cellStyleInfo = _cellStyles[_styleHeaderTwo];
                    }
                    else if(e.RowIndex == 2)
                    {
                        cellStyleInfo = _cellStyles[_styleHeaderThree];
                    }
                    else
                    {
                        cellStyleInfo = _cellStyles[_styleHeaderFour];
                    }
                }

                if (cellStyleInfo != null)
                {
                    e.CellStyle.Font = cellStyleInfo.CellStyle.Font;
                    e.CellStyle.ForeColor = cellStyleInfo.CellStyle.ForeColor;
                    e.CellStyle.Padding = cellStyleInfo.CellStyle.Padding;
                    e.CellStyle.Alignment = cellStyleInfo.CellStyle.Alignment;
                }
		    }
		    catch (Exception ex)
		    {
		        QuatalorLogger.LogException(ex);
		    }
		}

		private void ChangeSelectionMode(Boolean isFullRow)
		{
			if (isFullRow)
			{
				StatementGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				StatementGridView.ContextMenuStrip = QswRowContextMenuStrip;
				StatementPanel.ContextMenuStrip = QswRowContextMenuStrip;
			}
			else
			{
				StatementGridView.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
				StatementGridView.ContextMenuStrip = QswColumnContextMenuStrip;
				StatementPanel.ContextMenuStrip = QswColumnContextMenuStrip;
			}
		}

		private void ClearDragInfo()
		{
			// All drag modes are cleared together so only one can be active when the next drag
			// starts.
			_dragAccounts = _dragRows = _dragRowTypes = _dragColumns = _dragColumnTypes = false;
			_currentOverRowInsert = false;

			// reset the column select
			_previousColumnIndex = -1;

			// reset the previous over row
			if (_previousOverRow != null)
			{
				_previousOverRow.DefaultCellStyle.BackColor = _previousOverRowColor;
			}
		}

        private ItemDragInfo[] CollectSelectedColumns()
		{
			List<ItemDragInfo> itemList = new List<ItemDragInfo>();

			if (StatementGridView.SelectedColumns != null)
			{
				// don't assume that the current statement and the grid are the same...
				foreach (DataGridViewColumn column in StatementGridView.SelectedColumns)
				{
					Int32 columnIndex = StatementGridView.Columns.IndexOf(column);
					String columnName = _statementTable.Columns[columnIndex].ColumnName;

					ItemDragInfo info = new ItemDragInfo(columnName, columnIndex);
					itemList.Add(info);
				}
			}

			// SelectedColumns lists columns in selection order, so the list is sorted before use.
			itemList.Sort();

			return itemList.ToArray();
		}

		private ItemDragInfo[] CollectSelectedRows()
		{
			List<ItemDragInfo> itemList = new List<ItemDragInfo>();

            if (StatementGridView.SelectedRows != null)
            {
                // don't assume that the current statement and the grid are the same...
                foreach (DataGridViewRow row in StatementGridView.SelectedRows)
                {
                    DataRowView currentView = row.DataBoundItem as DataRowView;

                    // Rows with no bound data row, such as the new-row placeholder, are skipped.
                    if (currentView != null)
                    {
                        Int32 rowIndex = StatementGridView.Rows.IndexOf(row);
                        ItemDragInfo info = new ItemDragInfo(currentView, rowIndex);
                        itemList.Add(info);
                    }
                }
            }

			// SelectedRows lists rows in the order they were selected, so sorting puts them in a
			// predictable order.
			itemList.Sort();

			return itemList.ToArray();
		}

		private Int32[] CollectSelectedRows(ItemDragInfo[] rows)
		{
			List<Int32> rowIndexes = new List<Int32>();

			for (Int32 ndx = 0; ndx < rows.Length; ndx++)
			{
				rowIndexes.Add(rows[ndx].ItemIndex);
			}

			return rowIndexes.ToArray();
		}

		private Int32[] CreateSplitOutRowArray(Row row)
		{
			List<Int32> rowIndexes = new List<Int32>();

			// ASSUMPTION, we're already positioned where we should be to place the next split row...
			// the best way that I know to determine this offset the row's index by the newly added
			// accounts as we create them i.e. index+count...
			Int32 nextSplitRowIndex = _displayedStatement.Rows.IndexOf(row);

			// 6/23/11 - this needs to be a list because we want to make sure that the split
			// out accounts are in the same order as the original row's account names
			AccountCollection splitOutAccounts = new AccountCollection();

			// we need to remove, or don't include the accounts that are exactly the
			// same name as the description of the row
			Int32 descriptionColumnIndex = _displayedStatement.Columns.GetDescriptionColumnIndex();
			String description = row.Cells[descriptionColumnIndex].Text;

			Boolean hasMatchingAccountName = false;

			// the row itself keeps its index, and each split out account adds the next one...
			rowIndexes.Add(nextSplitRowIndex);

			// 6/23/11 - we need to make sure we add the account in the same order as the split out rows
			for(Int32 ndx = row.AccountNames.Count - 1; ndx >= 0; ndx--)
			{
				String account = row.AccountNames[ndx];

				// the following StringComparison is kind of overkill but better safe then sorry
				// of course we have to account for the accounts that are no longer valid or
				// don't exist...
				if (String.Compare(account, description, StringComparison.CurrentCultureIgnoreCase) != 0)
				{
					if (_displayedStatement.Accounts.Contains(account) && splitOutAccounts.Contains(account) == false)
					{
						splitOutAccounts.Add(_displayedStatement.Accounts[account]);

						// since we're not replacing the row (which removes the index and adds it
						// at the end...) we need to increase the next split index...
						nextSplitRowIndex++;
						rowIndexes.Add(nextSplitRowIndex);
					}
				}
				else
				{
					hasMatchingAccountName = true;
				}
			}

			// 12/15/10 - we also need to remove if the normal description doesn't match,
			// and the row keeps that account, so it has no index of its own
			if (hasMatchingAccountName == false && splitOutAccounts.Remove(row.AccountNames[0]))
			{
				rowIndexes.RemoveAt(rowIndexes.Count - 1);
			}

			// with no account split out there is nothing to combine again...
			return rowIndexes.Count > 1 ? rowIndexes.ToArray() : new Int32[0];
		}

        private AccountCollection CollectSeparateAccounts(Row row)
        {
            AccountCollection splitOutAccounts = new AccountCollection();

            // we need to remove, or don't include the accounts that are exactly the
            // same name as the description of the row
            Int32 descriptionColumnIndex = _displayedStatement.Columns.GetDescriptionColumnIndex();
            String description = row.Cells[descriptionColumnIndex].Text;

            Boolean hasMatchingAccountName = false;

            // 6/23/11 - we need to make sure we add the account in the same order as the split out rows
            for (Int32 ndx = row.AccountNames.Count - 1; ndx >= 0; ndx--)
            {
                String account = row.AccountNames[ndx];

                // the following StringComparison is kind of overkill but better safe then sorry
                // of course we have to account for the accounts that are no longer valid or
                // don't exist...
                if (String.Compare(account, description, StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                    if (_displayedStatement.Accounts.Contains(account) && splitOutAccounts.Contains(account) == false)
                    {
                        splitOutAccounts.Add(_displayedStatement.Accounts[account]);
                    }
                }
                else
                {
                    hasMatchingAccountName = true;
                }
            }

            // 12/15/10 - we also need to remove if the normal description doesn't match
            if (hasMatchingAccountName == false)
            {
                splitOutAccounts.Remove(row.AccountNames[0]);
            }

            return splitOutAccounts;
        }

		private void ColumnSelectPaint(DataGridView.HitTestInfo info)
		{
			// Drawing happens only when the pointer moves onto a different column, so the grid is
			// not redrawn on every mouse move.
			if (info.ColumnIndex != _previousColumnIndex)
			{
				// Clear out the old rectangle.
				StatementGridView.Refresh();

				if (info.ColumnIndex > -1 && info.ColumnIndex < StatementGridView.Columns.Count)
				{
					// Calculate the X position of the new rectangle.
					Int32 highlightX = (StatementGridView.RowHeadersVisible) ? StatementGridView.RowHeadersWidth : 0;

					// The scroll offset is subtracted and the widths of the columns to the left
					// are added, so the marker sits on the left edge of the target column as shown
					// on screen.
					highlightX -= StatementGridView.HorizontalScrollingOffset;
					for (Int32 ndx = 0; ndx < info.ColumnIndex; ndx++)
					{
						highlightX += StatementGridView.Columns[ndx].Width;
					}

					// The marker is a full-height strip as wide as the system drag size.
					Rectangle highlightRectangle = new Rectangle(highlightX, 0, SystemInformation.DragSize.Width, StatementGridView.Height);

					using (SolidBrush highlightBrush = new SolidBrush(_rowDragHighlight))
					using (Graphics graphics = StatementGridView.CreateGraphics())
					{
						graphics.FillRectangle(highlightBrush, highlightRectangle);
					}

					_previousColumnIndex = info.ColumnIndex;
				}
			}
		}

		// available alphabet 26 
		private String ConvertIndexToExcelColumnId(Int32 index)
		{
			// With a 26-letter alphabet starting at A, indexes 0 to 25 give one letter and 26 to
			// 701 give two. For example 27 gives quotient 1 and remainder 1, so "AB", and 701
			// gives "ZZ". Anything outside 0 to 701 returns an empty string.
			String columnLetter = String.Empty;

			if (index >= 0 && index <= 701)
			{
				Int32 quotient = index / _alphabetCount; 
				Int32 remainder = index - (quotient * _alphabetCount); 
				if (quotient > 0)
				{
					// The quotient is offset by one because index 26 must map to "A" and not a
					// leading blank.
					columnLetter = new String(Convert.ToChar(quotient - 1 + _intOfA), 1);
				}

				columnLetter += new String(Convert.ToChar(remainder + _intOfA), 1);
			}

			return columnLetter;
		}

        private ColumnType ConvertToModelColumnType(ColumnUIType columnType)
        {
            ColumnType modelColumnType;

            switch (columnType)
            {
                case ColumnUIType.AccountNumber:
                    modelColumnType = ColumnType.AccountNumber;
                    break;
                case ColumnUIType.Actual:
                    modelColumnType = ColumnType.Actual;
                    break;
                case ColumnUIType.Budget:
                    modelColumnType = ColumnType.Budget;
                    break;
                case ColumnUIType.BudgetPercentage:
                    modelColumnType = ColumnType.BudgetPercentage;
                    break;
                case ColumnUIType.Description:
                    modelColumnType = ColumnType.Description;
                    break;
                case ColumnUIType.GrandTotal:
                    modelColumnType = ColumnType.GrandTotal;
                    break;
                case ColumnUIType.PercentOfTheWhole:
                    modelColumnType = ColumnType.PercentOfTheWhole;
                    break;
                case ColumnUIType.QuickBooksData:
                    modelColumnType = ColumnType.QuickBooksData;
                    break;
                case ColumnUIType.SummaryTotal:
                    modelColumnType = ColumnType.SummaryTotal;
                    break;
                case ColumnUIType.Variance:
                    modelColumnType = ColumnType.Variance;
                    break;
                case ColumnUIType.VariancePercentage:
                    modelColumnType = ColumnType.VariancePercentage;
                    break;
                // Any UI type not listed becomes Blank.
                default:
                    modelColumnType = ColumnType.Blank;
                    break;
            }

            return modelColumnType;
        }

        private StatementModel.RowType ConvertToModelRowType(RowType rowType)
		{
			StatementModel.RowType modelRowType;

			switch (rowType)
			{
				case RowType.Account:
					modelRowType = StatementModel.RowType.Account;
					break;
				case RowType.ColumnHeader:
					modelRowType = StatementModel.RowType.ColumnHeader;
					break;
				case RowType.GroupSubtotal:
					modelRowType = StatementModel.RowType.GroupSubtotal;
					break;
				case RowType.GroupTotal:
					modelRowType = StatementModel.RowType.GroupTotal;
					break;
				case RowType.PrimaryCaption:
					modelRowType = StatementModel.RowType.PrimaryCaption;
					break;
				case RowType.SecondaryCaption:
					modelRowType = StatementModel.RowType.SecondaryCaption;
					break;
				case RowType.Subtotal:
					modelRowType = StatementModel.RowType.Subtotal;
					break;
				case RowType.Total:
					modelRowType = StatementModel.RowType.Total;
					break;
				// Any UI row type not listed becomes NonText.
				default:
					modelRowType = StatementModel.RowType.NonText;
					break;
			}

			return modelRowType;
		}

        private ColumnUIType ConvertToUIColumnType(ColumnType columnType)
        {
            ColumnUIType columnUIType;

            switch (columnType)
            {
                case ColumnType.AccountNumber:
                    columnUIType = ColumnUIType.AccountNumber;
                    break;
                case ColumnType.Actual:
                    columnUIType = ColumnUIType.Actual;
                    break;
                case ColumnType.Budget:
                    columnUIType = ColumnUIType.Budget;
                    break;
                case ColumnType.BudgetPercentage:
                    columnUIType = ColumnUIType.BudgetPercentage;
                    break;
                case ColumnType.Description:
                    columnUIType = ColumnUIType.Description;
                    break;
                case ColumnType.GrandTotal:
                    columnUIType = ColumnUIType.GrandTotal;
                    break;
                case ColumnType.PercentOfTheWhole:
                    columnUIType = ColumnUIType.PercentOfTheWhole;
                    break;
                case ColumnType.QuickBooksData:
                    columnUIType = ColumnUIType.QuickBooksData;
                    break;
                case ColumnType.SummaryTotal:
                    columnUIType = ColumnUIType.SummaryTotal;
                    break;
                case ColumnType.Variance:
                    columnUIType = ColumnUIType.Variance;
                    break;
                case ColumnType.VariancePercentage:
                    columnUIType = ColumnUIType.VariancePercentage;
                    break;
                // Any model type not listed becomes Blank.
                default:
                    columnUIType = ColumnUIType.Blank;
                    break;
            }

            return columnUIType;
        }

		private RowType ConvertToUIRowType(StatementModel.RowType rowType)
		{
			RowType uiRowType;

			switch (rowType)
			{
				case StatementModel.RowType.Account:
					uiRowType = RowType.Account;
					break;
				case StatementModel.RowType.ColumnHeader:
					uiRowType = RowType.ColumnHeader;
					break;
				case StatementModel.RowType.GroupSubtotal:
					uiRowType = RowType.GroupSubtotal;
					break;
				case StatementModel.RowType.GroupTotal:
					uiRowType = RowType.GroupTotal;
					break;
				case StatementModel.RowType.PrimaryCaption:
					uiRowType = RowType.PrimaryCaption;
					break;
				case StatementModel.RowType.SecondaryCaption:
					uiRowType = RowType.SecondaryCaption;
					break;
				case StatementModel.RowType.Subtotal:
					uiRowType = RowType.Subtotal;
					break;
				case StatementModel.RowType.Total:
					uiRowType = RowType.Total;
					break;
				// Any model row type not listed, NonText included, becomes Blank.
				default:
					uiRowType = RowType.Blank;
					break;
			}

			return uiRowType;
		}

		private String CreateDisplayableFormula(String fullFormula)
		{
			if (String.IsNullOrEmpty(fullFormula))
			{
				return String.Empty;
			}

			String formula = fullFormula;
			Int32 roundIndex = formula.IndexOf("ROUND(");

			if (roundIndex != -1)
			{
				// remove "ROUND(" from the begining of the formula...
				formula = formula.Substring(roundIndex + 6);
			}

			// At most 11 characters are kept and "..." is always appended, so the result is at
			// most 14 characters, even when the formula was shorter.
			if (formula.Length > 11)
			{
				formula = formula.Substring(0, 11);
			}

			return (formula + "...");
		}

		private Boolean IsConstrainedCell(Row statementRow, Column statementColumn)
		{
			// Account rows in Actual, QuickBooks data or Budget columns hold values from the
			// accounts, and template saving leaves these cells as they are.
			return (statementRow.RowType == StatementModel.RowType.Account &&
				(statementColumn.ColumnType == ColumnType.Actual
					|| statementColumn.ColumnType == ColumnType.QuickBooksData
					|| statementColumn.ColumnType == ColumnType.Budget)
				);
		}

		internal StatementModel.Statement GetCleanedStatement()
		{
            // Pending grid edits are accepted before the fill column is looked at.
            _statementTable.AcceptChanges();

            Column specialColumn = _displayedStatement.Columns[_specialFillColumnName];

            // The fill column is removed only while it is still Blank and still the last column,
            // so a column the user has typed in or moved stays.
            if (specialColumn != null && specialColumn.ColumnType == ColumnType.Blank)
            {
                if (_displayedStatement.Columns.IndexOf(specialColumn) == (_displayedStatement.Columns.Count - 1))
                {
                    _displayedStatement.RemoveColumn(_displayedStatement.Columns.IndexOf(specialColumn));
                }
            }

		    return _displayedStatement;
		}

		internal void RestoreFillColumn()
		{
            Column specialColumn = _displayedStatement.Columns[_specialFillColumnName];

            // The fill column is added only when missing, so repeated calls never create a second
            // one.
            if (specialColumn == null)
            {
                specialColumn = _displayedStatement.InsertColumn(ColumnType.Blank, -1);
                specialColumn.Name = _specialFillColumnName;
            }
		}

		private void CreateAndSaveTemplate(String templateFileName)
		{
            _statementTable.AcceptChanges();

            Column specialColumn = _displayedStatement.Columns[_specialFillColumnName];

            // The same rule as GetCleanedStatement applies. The table is also rebuilt so its
            // columns match the model again before the row loop.
            if (specialColumn != null && specialColumn.ColumnType == ColumnType.Blank)
            {
                if (_displayedStatement.Columns.IndexOf(specialColumn) == (_displayedStatement.Columns.Count - 1))
                {
                    _displayedStatement.RemoveColumn(_displayedStatement.Columns.IndexOf(specialColumn));
                    RefreshTable(true);
                }
            }

            Int32 descriptionColumnIndex = _displayedStatement.Columns.GetDescriptionColumnIndex();

			// Table rows and model rows are paired by index, so both must be in the same order and
			// of the same length.
			for (Int32 rowIndex = 0; rowIndex < _statementTable.Rows.Count; rowIndex++)
			{
				DataRow viewRow = _statementTable.Rows[rowIndex];
				Row templateStatementRow = _displayedStatement.Rows[rowIndex];

				for (Int32 columnIndex = 0; columnIndex < _statementTable.Columns.Count; columnIndex++)
				{
					Column statementColumn = _displayedStatement.Columns[columnIndex];

					// this is so bogus, we don't want leaking until we figure out a way to
					// create a data source with X tables?, maybe something dumb like
					// define a base type with a derived type for templates, then there is
					// twice the overhead?  may as well have a special dll??...
					if (IsConstrainedCell(templateStatementRow, statementColumn))
					{
						continue;
					}

                    // 9/13/10 we need to remove the old style auto fill - ouch!!
                    // 10/28/10 we really need to make sure that the account exists in the collection before trying to access it
                    if (columnIndex == descriptionColumnIndex)
                    {
                        if (templateStatementRow.AccountNames.Count > 0)
                        {
                            try
                            {
                                Account account = _accounts[templateStatementRow.AccountNames[0]];

                                if (account != null && String.Equals(account.FullName, templateStatementRow.Cells[columnIndex].Text, StringComparison.CurrentCulture))
                                {
                                    templateStatementRow.Cells[columnIndex].Text = String.Empty;
                                }
                            }
                            catch (Exception ex)
                            {
                                QuatalorLogger.LogException(ex);
                            }
                        }
                    }
				}
			}

			// The file name without extension becomes the template's name.
			_displayedStatement.SaveAsTemplate(templateFileName, Path.GetFileNameWithoutExtension(templateFileName));
		}

		private void CreateColumns(DataTable statementTable, ColumnCollection columns)
		{
			foreach (Column column in columns)
			{
				statementTable.Columns.Add(column.Name);
			}
		}

		private void CreateRows(DataTable statementTable, RowCollection rows)
		{
			foreach (Row row in rows)
			{
				FillRow(row);

				DataRow viewRow = statementTable.NewRow();
				viewRow.ItemArray = row.ConvertCellTextsToArray();
				statementTable.Rows.Add(viewRow);
			}
		}

		private void CreateTable(Template newTemplate)
		{
			// The statement is added to the book and recalculated before the table is built, so
			// the first fill sees computed values.
			_displayedStatement = newTemplate.GenerateStatement(_accounts,  _statementBook);

            // create the special column for filling in...
            Column specialColumn = _displayedStatement.Columns[_specialFillColumnName];
            // A fill column is added at -1, which the model takes as its default place, only when
            // the template has none.
            if (specialColumn == null)
            {
                specialColumn = _displayedStatement.InsertColumn(ColumnType.Blank, -1);
                specialColumn.Name = _specialFillColumnName;
            }

			_displayedStatement.Basis = _statementBasis;
			_displayedStatement.DateRange = _statementDateRange;
			_displayedStatement.UpdateAllColumnsClass(_classFilter);
			_statementBook.AddStatement(_displayedStatement);
			_displayedStatement.Recalculate(1, true);

			_displayedStatement.RowRemoved += Statement_RowRemoved;

			// take the cells and pretty much screw it up...
			_statementTable = new DataTable(_displayedStatement.Name);

			CreateColumns(_statementTable, _displayedStatement.Columns);
			CreateRows(_statementTable, _displayedStatement.Rows);
		}

		private void FillRow(Row row)
		{
			switch (row.RowType)
			{
				case StatementModel.RowType.Account:
					FillRowAccount(row);
					break;
				case StatementModel.RowType.ColumnHeader:
					FillRowColumnHeader(row);
					break;
				case StatementModel.RowType.GroupSubtotal:
				case StatementModel.RowType.GroupTotal:
					// The label for group rows depends on the original row type, while plain
					// totals use the current type.
					String groupValue = (row.OriginalRowType == StatementModel.RowType.GroupTotal) ? _groupTotalValue : _groupSubtotalValue;
					FillRowTotal(row, groupValue);
					break;
				case StatementModel.RowType.Subtotal:
				case StatementModel.RowType.Total:
					String totalValue = (row.RowType == StatementModel.RowType.Subtotal) ? _subtotalValue : _totalValue;
					FillRowTotal(row, totalValue);
					break;
				case StatementModel.RowType.PrimaryCaption:
				case StatementModel.RowType.SecondaryCaption:
					FillRowHeader(row);
					break;
				case StatementModel.RowType.NonText:
				default:
					FillRowText(row);
					break;
			}
		}
	}
}
