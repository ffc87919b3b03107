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
        private static readonly string[] Loaded =
            { "", "Income", "Sales", "Service", "Total Income", "Expenses", "Rent", "Wages", "Total Expenses", "Net Income" };

        [Fact]
        public void InsertRowTypeAddsTheRowAndUndoRemovesIt()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = Select(window, 2);
                window.InsertRowType(RowType.SecondaryCaption);
                Assert.Equal(11, grid.Rows.Count);
                Assert.Equal(ModelRowType.SecondaryCaption, window.DisplayedStatement.Rows[2].RowType);
                Assert.Equal("Sales", Shown(grid, 3, 0));

                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
            }
        }

        [Fact]
        public void DeleteRowRemovesTheRowsAndUndoBringsThemBackWithTheirAccounts()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = Select(window, 6, 2);
                window.DeleteRow();
                Assert.Equal(new[] { "", "Income", "Service", "Total Income", "Expenses", "Wages", "Total Expenses", "Net Income" }, Descriptions(window, grid));

                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
                Assert.Equal(new[] { "Sales" }, window.DisplayedStatement.Rows[2].AccountNames);
                Assert.Equal(new[] { "Rent" }, window.DisplayedStatement.Rows[6].AccountNames);
                Assert.Equal("1,000.00", Shown(grid, 2, 1));
            }
        }

        [Fact]
        public void MoveRowDownAndUpEachUndone()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = Select(window, 2);
                window.MoveRow(false);
                Assert.Equal(new[] { "Service", "Sales" }, Descriptions(window, grid).Skip(2).Take(2));
                Assert.Equal(3, grid.SelectedRows[0].Index);
                Assert.Equal("1,000.00", Shown(grid, 3, 1));
                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));

                Select(window, 7);
                window.MoveRow(true);
                Assert.Equal(new[] { "Wages", "Rent" }, Descriptions(window, grid).Skip(6).Take(2));
                Assert.Equal(6, grid.SelectedRows[0].Index);
                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
            }
        }

        [Fact]
        public void CombineAndSeparateAccountsEachUndone()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = Select(window, 2, 3);
                window.CombineSelectedAccounts();
                Assert.Equal(9, grid.Rows.Count);
                Assert.Equal(new[] { "Sales", "Service" }, window.DisplayedStatement.Rows[2].AccountNames.OrderBy(n => n));
                Assert.Equal("1,500.00", Shown(grid, 2, 1));

                Select(window, 2);
                window.SeparateAccounts();
                Assert.Equal(Loaded, Descriptions(window, grid));

                window.Undo();
                Assert.Equal(9, grid.Rows.Count);
                Assert.Equal(2, window.DisplayedStatement.Rows[2].AccountNames.Count);
                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
                Assert.Equal(new[] { "Service" }, window.DisplayedStatement.Rows[3].AccountNames);
            }
        }

        [Fact]
        public void DroppingAccountsOnARowMovesThemThereAndUndoPutsThemBack()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = DesignerHarness.Grid(window);
                AccountCollection dropped = new AccountCollection { window.DisplayedStatement.Accounts["Wages"] };
                Rectangle target = grid.RectangleToScreen(grid.GetRowDisplayRectangle(2, false));
                DragEventArgs args = new DragEventArgs(new DataObject(dropped), 0, target.X + 5, target.Y + target.Height / 2,
                    DragDropEffects.Copy, DragDropEffects.None);
                Raise(grid, "OnDragEnter", args);
                Raise(grid, "OnDragDrop", args);
                Assert.Equal(new[] { "Sales", "Wages" }, window.DisplayedStatement.Rows[2].AccountNames.OrderBy(n => n));
                Assert.DoesNotContain("Wages", Descriptions(window, grid).Skip(3));

                window.Undo();
                Assert.Equal(Loaded, Descriptions(window, grid));
                Assert.Equal(new[] { "Sales" }, window.DisplayedStatement.Rows[2].AccountNames);
                Assert.Equal(new[] { "Wages" }, window.DisplayedStatement.Rows[7].AccountNames);
            }
        }

        [Fact]
        public void ReverseSignRowFlipsTheRowSignAndItsAmounts()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = DesignerHarness.Grid(window);
                Rectangle row = grid.GetRowDisplayRectangle(2, false);
                Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, row.X + 5, row.Y + row.Height / 2, 0));
                window.ReverseSignRow();
                Assert.False(window.DisplayedStatement.Rows[2].ReverseSign);

                // ReverseSignRow leaves the grid as it was; the amounts change at the next refresh.
                window.RefreshTable(true);
                Assert.Equal("-1,000.00", Shown(grid, 2, 1));
            }
        }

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
            return (string)grid.Rows[row].Cells[column].FormattedValue;
        }

        private static string[] Descriptions(QswStatement window, DataGridView grid)
        {
            Assert.Equal(window.DisplayedStatement.Rows.Count, grid.Rows.Count);
            return Enumerable.Range(0, grid.Rows.Count).Select(i => Shown(grid, i, 0)).ToArray();
        }

        private static void Raise(Control control, string method, object args)
        {
            typeof(DataGridView).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new[] { args });
        }
    }
}
