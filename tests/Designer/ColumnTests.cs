/*
 * Drives the designer window's column commands, cell edits and fill column through
 * DesignerHarness, checks both DisplayedStatement and the grid after each one, and checks that
 * Undo restores them. Selection is set up as the program does it: SelectColumns switches the
 * window to column mode and selects grid columns, and Edit and Escape go through a real cell
 * editor. Commands that show a dialog have their answer registered with DesignerHarness.Answer
 * before the command runs. As the asserts show, the harness statement has columns C1, C2 and C3
 * plus a trailing Fill column, with the column headers in grid row 0.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrireTro.StatementDesigner;
using PrireTro.StatementDesigner.Dialogs;
using StatementModel;
using Xunit;

namespace PrireTro.Tests.Designer
{
    /// <summary>
    /// Column commands, cell edits and the fill column of the designer window.
    /// </summary>
    public class ColumnTests
    {
        [Fact]
        public void InsertedColumnAndChangedTypeAreUndone()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                ColumnType[] before = Types(window);
                DataGridView grid = SelectColumns(window, 1);
                // The new column goes in at the selected index, so Variance becomes index 1, the
                // grid grows from 4 to 5 columns, and its header cell shows the type name.
                window.InsertColumnType(ColumnUIType.Variance);
                Assert.Equal(ColumnType.Variance, Types(window)[1]);
                Assert.Equal(5, grid.Columns.Count);
                Assert.Equal("Variance", grid.Rows[0].Cells[1].Value);
                window.Undo();
                Assert.Equal(before, Types(window));
                Assert.Equal(4, grid.Columns.Count);

                SelectColumns(window, 2);
                window.UpdateColumnType(ColumnUIType.GrandTotal);
                Assert.Equal(ColumnType.GrandTotal, Types(window)[2]);
                Assert.Equal("Total", grid.Rows[0].Cells[2].Value);
                // Undo is checked against a total row's cell style as well, not only the column
                // types and the header text.
                window.Undo();
                Assert.Equal(before, Types(window));
                Assert.StartsWith("Budget", (string)grid.Rows[0].Cells[2].Value);
                Assert.Equal("TotalAmountsDU", window.DisplayedStatement.Rows[9].Cells[2].StyleName);

                // Amounts take the new type's default header; the description column comes back whole.
                SelectColumns(window, 1);
                window.UpdateColumnType(ColumnUIType.Budget);
                Assert.StartsWith("Budget", (string)grid.Rows[0].Cells[1].Value);
                // Pairs of text and style for every cell, so that undoing a type change on the
                // description column is compared cell by cell.
                string[] labels = ColumnCells(window, 0);
                SelectColumns(window, 0);
                window.UpdateColumnType(ColumnUIType.QuickBooksData);
                window.Undo();
                Assert.Equal(labels, ColumnCells(window, 0));
                Assert.Equal(string.Empty, window.DisplayedStatement.Columns[0].DateDisplayFormat);

                // A right-click in the row-header strip leaves the menu on the selected column.
                SelectColumns(window, 2);
                // Column -1 is the row-header strip; 5 pixels inside its rectangle on row 6 gives
                // a point that lands on it.
                Rectangle rowHeader = grid.GetCellDisplayRectangle(-1, 6, false);
                RowTests.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, rowHeader.X + 5, rowHeader.Y + 5, 0));
                // The menu acts on column 2, which is still selected after the right-click.
                TemplateViewTests.Field<ToolStripMenuItem>(window, "VarianceToolStripMenuItem1").PerformClick();
                Assert.Equal(ColumnType.Variance, Types(window)[2]);

                // With no column selected, Insert Column and Change Column Type do nothing and push nothing.
                grid.ClearSelection();
                RowTests.Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, rowHeader.X + 5, rowHeader.Y + 5, 0));
                TemplateViewTests.Field<ToolStripMenuItem>(window, "BlankToolStripMenuItem1").PerformClick();
                TemplateViewTests.Field<ToolStripMenuItem>(window, "BlankToolStripMenuItem2").PerformClick();
                Assert.Equal(4, grid.Columns.Count);
                Assert.Equal(ColumnType.Variance, Types(window)[2]);
                // This undo takes back the earlier Variance change, which shows that the two
                // clicks with no selection pushed nothing.
                window.Undo();
                Assert.Equal(ColumnType.Budget, Types(window)[2]);
            }
        }

        [Fact]
        public void DeleteColumnKeepsTheFillColumnAndIsUndone()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                // Both selected columns go in one step, one undo brings both back with their
                // values, and Fill stays last throughout.
                DataGridView grid = SelectColumns(window, 1, 3);
                window.DeleteColumn();
                Assert.Equal(new[] { "C1", "C3", "Fill" }, Names(window));
                Assert.Equal(3, grid.Columns.Count);
                window.Undo();
                Assert.Equal(new[] { "C1", "C2", "C3", "Fill" }, Names(window));
                Assert.Equal("1,000.00", grid.Rows[2].Cells[1].Value);
            }
        }

        [Fact]
        public void MoveColumnIsUndone()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = SelectColumns(window, 1);
                // false moves the column right here: C2 swaps with C3, and its values and the
                // selection follow it to index 2.
                window.MoveColumn(false);
                Assert.Equal(new[] { "C1", "C3", "C2", "Fill" }, Names(window));
                Assert.Equal("1,000.00", grid.Rows[2].Cells[2].Value);
                Assert.True(grid.Columns[2].Selected);
                window.Undo();
                Assert.Equal(new[] { "C1", "C2", "C3", "Fill" }, Names(window));
                Assert.Equal("1,000.00", grid.Rows[2].Cells[1].Value);
            }
        }

        [Fact]
        public void ColumnDateRangeHeaderFormatAndFormulaRow()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = SelectColumns(window, 1);
                Column column = window.DisplayedStatement.Columns[1];
                string header = (string)grid.Rows[0].Cells[1].Value;
                // The answer is registered before the command that shows the dialog.
                DesignerHarness.Answer<ColumnDateRangeDialog>(d =>
                {
                    d.NewDateInfo = new DateInfo { PeriodKind = PeriodKind.FiscalYear, YearsBefore = 1 };
                    d.AcceptButton.PerformClick();
                });
                window.EditColumnDateRange();
                Assert.Equal(1, column.DateInfo.YearsBefore);
                Assert.NotEqual(header, grid.Rows[0].Cells[1].Value);
                window.Undo();
                Assert.Equal(0, column.DateInfo.YearsBefore);
                Assert.Equal(header, grid.Rows[0].Cells[1].Value);

                string format = column.DateDisplayFormat;
                DesignerHarness.Answer<ColumnFormatDateDialog>(d =>
                {
                    d.DisplayFormat = "Prior";
                    d.AcceptButton.PerformClick();
                });
                window.FormatColumnHeader();
                // The format string comes out as-is in the header cell.
                Assert.Equal("Prior", grid.Rows[0].Cells[1].Value);
                window.Undo();
                Assert.Equal(format, column.DateDisplayFormat);
                Assert.Equal(header, grid.Rows[0].Cells[1].Value);

                SelectColumns(window, 3);
                // A percent column is inserted before C3, so it takes index 3.
                window.InsertColumnType(ColumnUIType.PercentOfTheWhole);
                SelectColumns(window, 3);
                DesignerHarness.Answer<ColumnCustomizationDialog>(d =>
                {
                    d.RowIndex = 5;
                    d.AcceptButton.PerformClick();
                });
                // The dialog's row index 5 stores the name of statement row 4 as the second
                // operand, and row 2 of the new column then shows 75.00.
                window.SetColumnFormulaRow();
                Assert.Equal(window.DisplayedStatement.Rows[4].Name, window.DisplayedStatement.Columns[3].Operand2Name);
                Assert.Equal("75.00", grid.Rows[2].Cells[3].Value);
            }
        }

        [Fact]
        public void EditedCellsAreWrittenBackAndUndone()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = DesignerHarness.Grid(window);
                Statement statement = window.DisplayedStatement;
                // An editor closed with Escape first leaves the edit one undo entry.
                Escape(grid, 1, 0);
                Edit(grid, 1, 0, "Revenue");
                Assert.Equal("Revenue", statement.Rows[1].Cells[0].Text);

                // B is grid column 1 and spreadsheet row 3 is grid row 2, so the cell shows that
                // row's 1,000.00.
                Edit(grid, 4, 1, "=B3");
                Assert.Equal("=B3", statement.Rows[4].Cells[1].Text);
                Assert.Equal("1,000.00", grid.Rows[4].Cells[1].Value);

                // Row 8 is spreadsheet row 9, so =B9 would refer to the cell itself; it is not
                // stored, and the total keeps =SUM(B7:B8), showing 500.00.
                Edit(grid, 8, 1, "=B9");
                Assert.Equal("=SUM(B7:B8)", statement.Rows[8].Cells[1].Text);
                Assert.Equal("500.00", grid.Rows[8].Cells[1].Value);

                // One undo per edit brings the caption and both formulas back.
                window.Undo();
                window.Undo();
                window.Undo();
                Assert.Equal("Income", statement.Rows[1].Cells[0].Text);
                Assert.Equal("Income", grid.Rows[1].Cells[0].Value);
                Assert.Equal("=SUM(B3:B4)", statement.Rows[4].Cells[1].Text);
                Assert.Equal("=SUM(B7:B8)", statement.Rows[8].Cells[1].Text);
                Assert.Equal("1,000.00", grid.Rows[9].Cells[1].Value);
                // The undone total has its own formula again, which takes in a row inserted below it.
                window.EnableInteractions(true, true);
                grid.ClearSelection();
                grid.Rows[4].Selected = true;
                window.InsertRowType(PrireTro.StatementDesigner.RowType.Account);
                // The total has moved down to row 5, and its formula now includes B5, the newly
                // inserted row.
                Assert.Equal("=B3+B4-B5", statement.Rows[5].Cells[1].Text);

                // A user's formula that no default formula stands behind for a while comes back with the undo.
                SelectColumns(window, 3);
                window.InsertColumnType(ColumnUIType.Variance);
                // Row 2 of the new Variance column at index 3 gets a user formula; changing C1 to
                // Blank and then undoing must leave that text in place.
                Edit(grid, 2, 3, "=C3-B3");
                SelectColumns(window, 1);
                window.UpdateColumnType(ColumnUIType.Blank);
                window.Undo();
                Assert.Equal("=C3-B3", statement.Rows[2].Cells[3].Text);
            }
        }

        [Fact]
        public void AccountNumberAndNewAccountNameColumnsShowTheRowsAccounts()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = SelectColumns(window, 1);
                window.InsertColumnType(ColumnUIType.AccountNumber);
                // Row 2's account shows its number, 4000; changing the column to Description shows
                // the account name, and undo returns every cell to the numbers.
                Assert.Equal("4000", grid.Rows[2].Cells[1].Value);
                object[] numbers = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value).ToArray();
                SelectColumns(window, 1);
                window.UpdateColumnType(ColumnUIType.Description);
                Assert.Equal("Sales", grid.Rows[2].Cells[1].Value);
                window.Undo();
                Assert.Equal(numbers, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
                window.EnableInteractions(true, true);
                grid.ClearSelection();
                grid.Rows[2].Selected = grid.Rows[3].Selected = true;
                // Combining the two selected rows lists both account numbers, comma-separated, in
                // the remaining row.
                window.CombineSelectedAccounts();
                Assert.Equal("4000, 4100", grid.Rows[2].Cells[1].Value);

                SelectColumns(window, 0);
                window.DeleteColumn();
                SelectColumns(window, 0);
                window.InsertColumnType(ColumnUIType.Description);
                Assert.Equal("Sales", grid.Rows[2].Cells[0].Value);
                SelectColumns(window, 0);
                window.UpdateColumnType(ColumnUIType.Blank);
                Assert.Equal(new object[] { "", "" }, new[] { grid.Rows[1].Cells[0].Value, grid.Rows[2].Cells[0].Value });
                window.Undo();
                // The emptied caption comes back as the "Enter a caption" placeholder, not as an
                // empty string.
                Assert.Equal(new object[] { "Enter a caption", "Sales" }, new[] { grid.Rows[1].Cells[0].Value, grid.Rows[2].Cells[0].Value });
            }
        }

        [Fact]
        public void CleanedStatementHasNoFillColumnUntilRestored()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                // The cleaned statement leaves Fill out, and RestoreFillColumn adds it back last
                // as a Blank column.
                Assert.Equal(new[] { "C1", "C2", "C3" }, window.GetCleanedStatement().Columns.Select(c => c.Name));
                window.RestoreFillColumn();
                Assert.Equal(new[] { "C1", "C2", "C3", "Fill" }, Names(window));
                Assert.Equal(ColumnType.Blank, window.DisplayedStatement.Columns[3].ColumnType);
            }
        }

        /// <summary>
        /// Switches to column mode as the program does and selects the given grid columns.
        /// </summary>
        private static DataGridView SelectColumns(QswStatement window, params int[] columns)
        {
            DataGridView grid = DesignerHarness.Grid(window);
            // The mode is switched only when the grid is not already in full-column selection, so
            // repeated calls just reselect.
            if (grid.SelectionMode != DataGridViewSelectionMode.FullColumnSelect)
            {
                window.EnableInteractions(true, false);
                DropRemovedColumnsFromSelection(grid);
            }
            grid.ClearSelection();
            foreach (int column in columns)
            {
                grid.Columns[column].Selected = true;
            }
            return grid;
        }

        /// <summary>
        /// Mono's grid keeps columns removed outside column mode in its selection (its SelectionMode
        /// setter does not clear the selection as .NET's does), so after RefreshTable the window
        /// would find a column that is no longer in the grid; they are dropped here whenever the
        /// grid's data source changes. Nothing to do on .NET.
        /// </summary>
        private static void DropRemovedColumnsFromSelection(DataGridView grid)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo selectedField = typeof(DataGridView).GetField("selected_columns", Private);
            PropertyInfo listProperty = typeof(BaseCollection).GetProperty("List", Private);
            // On runtimes where the grid has no such private field there is nothing to hook.
            if (selectedField == null)
            {
                return;
            }
            // Runs after every rebinding and drops each selected column that the grid no longer
            // contains.
            grid.DataSourceChanged += delegate
            {
                object selected = selectedField.GetValue(grid);
                if (selected != null)
                {
                    ArrayList list = (ArrayList)listProperty.GetValue(selected);
                    // ToArray takes a copy, so removing from the list does not disturb the loop
                    // over it.
                    foreach (DataGridViewColumn column in list.ToArray().Where(c => !grid.Columns.Contains((DataGridViewColumn)c)))
                    {
                        list.Remove(column);
                    }
                }
            };
        }

        /// <summary>
        /// Opens the cell's editor (its showing attaches the table's RowChanged handler), then
        /// writes the text to the grid cell, which commits it to the bound table row. The editor
        /// is left first: Mono commits straight into the row, and RowChanged's RefreshTable would
        /// clear the grid under an open editor.
        /// </summary>
        internal static void Edit(DataGridView grid, int row, int column, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            // CancelEdit followed by EndEdit leaves edit mode without committing anything typed
            // into the editor.
            grid.CancelEdit();
            grid.EndEdit();
            grid.Rows[row].Cells[column].Value = text;
        }

        /// <summary>
        /// Opens the cell's editor and closes it with Escape, without a change.
        /// </summary>
        internal static void Escape(DataGridView grid, int row, int column)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            // Escape goes through the grid's ProcessDialogKey, the path a pressed key takes.
            RowTests.Raise(grid, "ProcessDialogKey", Keys.Escape);
        }

        private static ColumnType[] Types(QswStatement window)
        {
            return window.DisplayedStatement.Columns.Select(c => c.ColumnType).ToArray();
        }

        // Each cell's stored text and style in the column.
        private static string[] ColumnCells(QswStatement window, int index)
        {
            // Joining text and style name lets a single comparison catch a change in either one.
            return window.DisplayedStatement.Rows.Select(r => r.Cells[index].Text + "/" + r.Cells[index].StyleName).ToArray();
        }

        private static string[] Names(QswStatement window)
        {
            return window.DisplayedStatement.Columns.Select(c => c.Name).ToArray();
        }
    }
}
