/*
 * Drives the statement designer window through its load paths and checks what each one leaves in
 * the grid and in the model. Template mode is the default open. Statement mode adds a Blank fill
 * column, which a template save removes and a reload adds back. A hand-written budget-to-actual
 * template checks the statement type, the drag hook on the grid and the owned accounts list. An
 * empty or missing location must show a message box and leave DisplayedStatement null.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrireTro.StatementDesigner;
using StatementModel;
using Xunit;

namespace PrireTro.Tests.Designer
{
    /// <summary>
    /// Loading the designer window in template and statement mode.
    /// </summary>
    public class LoadTests
    {
        [Fact]
        public void TemplateModeLoadsRowsColumnsAndLetterHeaders()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = DesignerHarness.Grid(window);
                // Four columns give the letter headers A to D, in grid order.
                Assert.Equal(new[] { "A", "B", "C", "D" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray());
                // Each model row is bound to one grid row, so the two counts match.
                Assert.Equal(window.DisplayedStatement.Rows.Count, grid.Rows.Count);
                Assert.Equal("Sales", window.DisplayedStatement.Rows[2].Description);
            }
        }

        [Fact]
        public void StatementModeLoadsTheGivenStatementWithTheFillColumn()
        {
            using (QswStatement window = DesignerHarness.Open(isStatementMode: true))
            {
                Assert.Equal(4, window.DisplayedStatement.Columns.Count);
                // The fourth column is the Blank fill column, and both the model and the grid
                // count it.
                Assert.Equal(ColumnType.Blank, window.DisplayedStatement.Columns[3].ColumnType);
                Assert.Equal(4, DesignerHarness.Grid(window).Columns.Count);
                Assert.Equal("Wages", window.DisplayedStatement.Rows[7].Description);
                window.TemplateName = "Saved";
                // Saving as a template drops the fill column from the displayed statement itself,
                // so the count falls from 4 to 3.
                Assert.True(window.SaveTemplate(DesignerHarness.Folder, false));
                Assert.Equal(3, window.DisplayedStatement.Columns.Count);
            }
            // Reopening the saved file in statement mode adds the fill column again, giving 4 grid
            // columns from the 3 saved.
            using (QswStatement window = DesignerHarness.Open(true, Path.Combine(DesignerHarness.Folder, "Saved.qst")))
            {
                Assert.Equal(4, DesignerHarness.Grid(window).Columns.Count);
            }
        }

        [Fact]
        public void StartTakesTheTemplatesTypeTurnsOnDraggingAndListsTheAccounts()
        {
            string budget = Path.Combine(DesignerHarness.Folder, "budget.qst");
            Directory.CreateDirectory(DesignerHarness.Folder);
            // A minimal template: one Description column, one primary caption row and the
            // BudgetToActual type.
            File.WriteAllText(budget, "<Template StatementType='BudgetToActual'><Columns><Column ColumnType='Description' /></Columns>" +
                "<Rows><Row RowType='PrimaryCaption'><Cells><Cell /></Cells></Row></Rows></Template>");
            using (QswStatement window = DesignerHarness.Open(templateLocation: budget))
            {
                Assert.True(window.IsBudgetToActualStatement);
                // The grid's MouseMove, which starts the drag of rows and columns, is attached (Mono's event key).
                object mouseMove = typeof(Control).GetField("MouseMoveEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(DesignerHarness.Grid(window));
                Assert.NotNull(events[mouseMove]);
                // The accounts list is the first control of the single form the window owns, and
                // its items are compared by their display text.
                ListBox accounts = (ListBox)window.OwnedForms.Single().Controls[0];
                Assert.Equal(new[] { "Sales", "Service", "Rent", "Wages" }, accounts.Items.Cast<object>().Select(accounts.GetItemText));
                Assert.Equal(SelectionMode.MultiExtended, accounts.SelectionMode);
            }
        }

        [Fact]
        public void EmptyLocationOrMissingTemplateShowsTheErrorAndLoadsNothing()
        {
            // The dismisser is armed before Open because the error box appears during loading; the
            // returned function reports whether a box was shown.
            var shown = DesignerHarness.DismissMessageBox();
            using (QswStatement window = DesignerHarness.Open(templateLocation: string.Empty))
            {
                Assert.True(shown());
                Assert.Null(window.DisplayedStatement);
            }
            shown = DesignerHarness.DismissMessageBox();
            // Same check for a path whose file does not exist.
            using (QswStatement window = DesignerHarness.Open(true, Path.Combine(DesignerHarness.Folder, "missing.qst")))
            {
                Assert.True(shown());
                Assert.Null(window.DisplayedStatement);
            }
        }
    }
}
