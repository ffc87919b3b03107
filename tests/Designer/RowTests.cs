/*
 * Exercises the designer window's row commands against the ten rows in Loaded. Each test checks
 * the grid's shown text, the model's rows and account lists, and that Undo returns both to their
 * earlier state. Rows are selected on the grid before a command runs, because the commands act on
 * the selected rows. Drag and drop are simulated by calling the grid's protected On* handlers with
 * DragEventArgs placed at a row's top edge. Formulas use spreadsheet row numbers, one more than
 * the grid index, so B3 is index 2 (Sales).
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrireTro.StatementDesigner;
using Quatalor.Common.QBAccess;
using Xunit;
using ModelRowType = StatementModel.RowType;

namespace PrireTro.Tests.Designer
{
    /// <summary>
    /// The designer window's row jobs: insert, delete, move, roll up and separate, drop
    /// accounts and reverse sign, each with its undo.
    /// </summary>
    public class RowTests
    {
        /// <summary>
        /// The first-column text of each grid row right after loading; index 2 is Sales and index 6
        /// is Rent, the rows most tests act on.
        /// </summary>
        private static readonly string[] Loaded =
            { "", "Income", "Sales", "Service", "Total Income", "Expenses", "Rent", "Wages", "Total Expenses", "Net Income" };

        [Fact]
        public void InsertRowTypeAddsTheRowAndUndoRemovesIt()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = Select(window, 2);
                // The new row goes in at the selected index, so Sales shifts from 2 to 3 and the
                // count rises from 10 to 11.
                window.InsertRowType(RowType.SecondaryCaption);
                Assert.Equal(11, grid.Rows.Count);
                Assert.Equal(ModelRowType.SecondaryCaption, window.DisplayedStatement.Rows[2].RowType);
                Assert.Equal("Sales", Shown(grid, 3, 0));

                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));

                // A new account row only shows its placeholder; its stored description stays empty.
                window.InsertRowType(RowType.Account);
                // The account row lands at index 2, the same place as the insert that was undone.
                Assert.Equal("Add accounts here", Shown(grid, 2, 0));
                Assert.Equal("", window.DisplayedStatement.Rows[2].Cells[0].Text);
            }
        }

        [Fact]
        public void DeleteRowRemovesTheRowsAndUndoBringsThemBackWithTheirAccounts()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                // A user formula is set on the Net Income amount cell (index 9, column B) so the
                // test can check that the undo leaves it as written.
                ColumnTests.Edit(DesignerHarness.Grid(window), 9, 1, "=B5-B7");
                // The rows are selected out of order, 6 before 2, and both Rent and Sales still
                // go.
                DataGridView grid = Select(window, 6, 2);
                window.DeleteRow();
                Assert.Equal(new[] { "", "Income", "Service", "Total Income", "Expenses", "Wages", "Total Expenses", "Net Income" }, Descriptions(window, grid));

                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
                Assert.Equal(new[] { "Sales" }, window.DisplayedStatement.Rows[2].AccountNames);
                Assert.Equal(new[] { "Rent" }, window.DisplayedStatement.Rows[6].AccountNames);
                // Undo restores the account lists as well, so the Sales row again sums its account
                // to 1,000.00.
                Assert.Equal("1,000.00", Shown(grid, 2, 1));
                Assert.Equal("=B5-B7", window.DisplayedStatement.Rows[9].Cells[1].Text);
            }
        }

        [Fact]
        public void MoveRowDownAndUpEachUndone()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                // An editor closed with Escape first takes no part in the move.
                ColumnTests.Escape(DesignerHarness.Grid(window), 2, 0);
                DataGridView grid = Select(window, 2);
                // false moves the row down: Sales at 2 swaps with Service at 3, and the selection
                // and the amount follow it to index 3.
                window.MoveRow(false);
                Assert.Equal(new[] { "Service", "Sales" }, Descriptions(window, grid).Skip(2).Take(2));
                Assert.Equal(3, grid.SelectedRows[0].Index);
                Assert.Equal("1,000.00", Shown(grid, 3, 1));
                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));

                Select(window, 7);
                // true moves the row up: Wages at 7 swaps with Rent at 6.
                window.MoveRow(true);
                Assert.Equal(new[] { "Wages", "Rent" }, Descriptions(window, grid).Skip(6).Take(2));
                Assert.Equal(6, grid.SelectedRows[0].Index);
                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));

                // Down twice, the second time from the second-to-last row to the end; two undos.
                Select(window, 7);
                window.MoveRow(false);
                // The second move takes Wages from index 8, the second-to-last row, to 9, the
                // last.
                window.MoveRow(false);
                Assert.Equal(new[] { "Total Expenses", "Net Income", "Wages" }, Descriptions(window, grid).Skip(7));
                window.Undo();
                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));

                // A user formula naming a moved row follows it there and back.
                ColumnTests.Edit(grid, 9, 1, "=B3-B9");
                Select(window, 2);
                window.MoveRow(false);
                // Sales moves from index 2 to 3, so B3 in the Net Income formula becomes B4; B9
                // names a row that did not move, so it stays.
                Assert.Equal("=B4-B9", window.DisplayedStatement.Rows[9].Cells[1].Text);
                window.Undo();
                Assert.Equal("=B3-B9", window.DisplayedStatement.Rows[9].Cells[1].Text);

                // Two rows dragged down from above a view scrolled past them: the view shows the top.
                window.ClientSize = new Size(window.ClientSize.Width, 70);
                grid.FirstDisplayedScrollingRowIndex = 8;
                // The drag payload is an array of ItemDragInfo, one per row, each holding the
                // bound DataRowView and its index.
                DataObject data = new DataObject(new[] { 1, 2 }.Select(i => new ItemDragInfo((DataRowView)grid.Rows[i].DataBoundItem, i)).ToArray());
                Raise(grid, "OnDragEnter", At(grid, data, 8));
                Raise(grid, "OnDragDrop", At(grid, data, 8));
                // Income and Sales are taken out from indexes 1 and 2, which shifts the drop point
                // at index 8 up by two, so they land at 6 and 7.
                Assert.Equal(new[] { "Income", "Sales" }, Descriptions(window, grid).Skip(6).Take(2));
                Assert.Equal(0, grid.FirstDisplayedScrollingRowIndex);
            }
        }

        [Fact]
        public void CombineAndSeparateAccountsEachUndone()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = Select(window, 2, 3);
                // Sales and Service fold into row 2: the count drops to 9 and the amount is
                // 1,000.00 + 500.00 = 1,500.00.
                window.CombineSelectedAccounts();
                Assert.Equal(9, grid.Rows.Count);
                Assert.Equal(new[] { "Sales", "Service" }, window.DisplayedStatement.Rows[2].AccountNames.OrderBy(n => n));
                Assert.Equal("1,500.00", Shown(grid, 2, 1));

                Select(window, 2);
                // Separating gives each account of the combined row its own row again, matching
                // the loaded layout.
                window.SeparateAccounts();
                Assert.Equal(Loaded, Descriptions(window, grid));

                window.Undo();
                Assert.Equal(9, grid.Rows.Count);
                Assert.Equal(2, window.DisplayedStatement.Rows[2].AccountNames.Count);

                // Described by its second account, the row splits in two and its undo joins both.
                ColumnTests.Edit(grid, 2, 0, "Service");
                Select(window, 2);
                window.SeparateAccounts();
                // The row keeps the account its description names, Service, in place, and Sales
                // goes to a new row below it.
                Assert.Equal(new[] { "Service", "Sales" }, Descriptions(window, grid).Skip(2).Take(2));
                window.Undo();
                Assert.Equal(9, grid.Rows.Count);
                window.Undo();
                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
                Assert.Equal(new[] { "Service" }, window.DisplayedStatement.Rows[3].AccountNames);

                // A row listing an account twice splits it out once; one whose other account is gone
                // splits nothing and pushes nothing. One undo joins the first again, and no row below it.
                var rows = window.DisplayedStatement.Rows;
                // The account lists are set on the model directly, so these changes push no undo
                // step. Row 2 names Sales twice and also Service, which row 3 still holds.
                rows[2].AccountNames = new Collection<string> { "Sales", "Service", "Sales" };
                rows[6].AccountNames.Add("Gone");
                Select(window, 2);
                window.SeparateAccounts();
                // Service and the duplicate Sales give only one new row: 10 rows become 11.
                Assert.Equal(11, grid.Rows.Count);
                Select(window, 7);
                // Rent stays where it is and Gone splits nothing, so nothing is pushed, and the
                // single Undo below reverts the split of row 2.
                window.SeparateAccounts();
                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
                // The undo rejoins only the row that was split off and leaves the Service of row 3
                // untouched.
                Assert.Equal(new[] { "Service" }, rows[3].AccountNames);
            }
        }

        [Fact]
        public void DroppingAccountsOnARowMovesThemThereAndUndoPutsThemBack()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = DesignerHarness.Grid(window);
                var rows = window.DisplayedStatement.Rows;
                // Wages leaves its own row, which is removed as empty, and joins Sales on row 2.
                Drop(window, "Wages", 2);
                Assert.Equal(new[] { "Sales", "Wages" }, rows[2].AccountNames.OrderBy(n => n));
                Assert.DoesNotContain("Wages", Descriptions(window, grid).Skip(3));

                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
                Assert.Equal(new[] { "Sales" }, rows[2].AccountNames);
                Assert.Equal(new[] { "Wages" }, rows[7].AccountNames);

                // On a row below the emptied one (the target moves up), and into the insert band.
                Drop(window, "Sales", 6);
                // The Sales row at 2 empties and goes, so the Rent row aimed at as index 6 is at
                // index 5 when it takes Sales, and the selection follows it there.
                Assert.Equal(new[] { "Rent", "Sales" }, rows[5].AccountNames);
                Assert.Equal(5, grid.SelectedRows[0].Index);
                window.Undo();
                // Passing over the top edge of row 4 before dropping there inserts a new row at
                // index 4 that holds only Rent.
                Drop(window, "Rent", 4, 4);
                Assert.Equal(new[] { "Rent" }, rows[4].AccountNames);
                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
                Assert.Equal("1,000.00", Shown(grid, 2, 1));

                // A refused row takes nothing, even after the pointer passed an insert band.
                Drop(window, "Sales", 1, 4, 1);
                Assert.Equal(Loaded, Descriptions(window, grid));

                // On the last row: an account in no row (its row deleted), then one from a row above.
                Select(window, 6, 8, 9);
                window.DeleteRow();
                Drop(window, "Rent", 6);
                window.Undo();
                // With Rent taken off again, the last row shows its own amount of 200.00.
                Assert.Equal("200.00", Shown(grid, 6, 1));
                // The Sales row at 2 empties and goes, so the last row moves to index 5 and the
                // selection follows it.
                Drop(window, "Sales", 6);
                Assert.Equal(5, grid.SelectedRows[0].Index);
                window.Undo();
                Assert.Equal(new[] { "", "Income", "Sales", "Service", "Total Income", "Expenses", "Wages" }, Descriptions(window, grid));
                Assert.Equal(new[] { "Wages" }, rows[6].AccountNames);
            }
        }

        [Fact]
        public void ReverseSignRowFlipsTheRowSignAndItsAmounts()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = DesignerHarness.Grid(window);
                Rectangle row = grid.GetRowDisplayRectangle(2, false);
                // A right-button press inside row 2 picks the row that the following call acts on,
                // as the asserts on row 2 show.
                Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, row.X + 5, row.Y + row.Height / 2, 0));
                window.ReverseSignRow();
                Assert.False(window.DisplayedStatement.Rows[2].ReverseSign);
                // The flag ends false and the shown amount changes sign with it.
                Assert.Equal("-1,000.00", Shown(grid, 2, 1));
                Assert.True(window.HasChanged);
            }
        }

        /// <summary>
        /// Clears the grid selection, then selects the given rows in order; with no rows given,
        /// nothing stays selected.
        /// </summary>
        private static DataGridView Select(QswStatement window, params int[] rows)
        {
            DataGridView grid = DesignerHarness.Grid(window);
            grid.ClearSelection();
            foreach (int row in rows)
            {
                grid.Rows[row].Selected = true;
            }

            return grid;
        }

        private static string Shown(DataGridView grid, int row, int column)
        {
            // FormattedValue is the text the grid shows, so the asserts see placeholders and
            // number formatting such as 1,000.00 rather than stored values.
            return (string)grid.Rows[row].Cells[column].FormattedValue;
        }

        private static string[] Descriptions(QswStatement window, DataGridView grid)
        {
            // Fails here first if the model and the grid disagree on row count, before any text is
            // read.
            Assert.Equal(window.DisplayedStatement.Rows.Count, grid.Rows.Count);
            return Enumerable.Range(0, grid.Rows.Count).Select(i => Shown(grid, i, 0)).ToArray();
        }

        /// <summary>
        /// Drags the account over the top edge (the insert band) of each row in <paramref name="over"/>
        /// and drops it on <paramref name="row"/>.
        /// </summary>
        private static void Drop(QswStatement window, string account, int row, params int[] over)
        {
            DataGridView grid = DesignerHarness.Grid(window);
            // The payload is an AccountCollection holding one account from the statement's
            // accounts, looked up by name.
            DataObject data = new DataObject(new AccountCollection { window.DisplayedStatement.Accounts[account] });
            Raise(grid, "OnDragEnter", At(grid, data, row));
            foreach (int passed in over)
            {
                // Each pass raises DragOver at the top edge of a row, inside its insert band.
                Raise(grid, "OnDragOver", At(grid, data, passed));
            }

            Raise(grid, "OnDragDrop", At(grid, data, row));
        }

        private static DragEventArgs At(DataGridView grid, DataObject data, int row)
        {
            Rectangle bounds = grid.RectangleToScreen(grid.GetRowDisplayRectangle(row, false));
            // Screen coordinates 5 pixels in from the left and 1 pixel below the row's top, inside
            // the insert band; Copy is the only effect allowed.
            return new DragEventArgs(data, 0, bounds.X + 5, bounds.Y + 1, DragDropEffects.Copy, DragDropEffects.None);
        }

        internal static void Raise(Control control, string method, object args)
        {
            // The method is looked up on DataGridView, so control must be a DataGridView or a
            // subclass; the handler then runs as if the event had fired.
            typeof(DataGridView).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new[] { args });
        }
    }
}
