using System.Linq;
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
                Assert.Equal(new[] { "A", "B", "C", "D" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray());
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
                Assert.Equal(ColumnType.Spacer, window.DisplayedStatement.Columns[3].ColumnType);
                Assert.Equal(4, DesignerHarness.Grid(window).Columns.Count);
                Assert.Equal("Wages", window.DisplayedStatement.Rows[7].Description);
            }
        }

        [Fact]
        public void EmptyLocationShowsTheErrorAndLoadsNothing()
        {
            var shown = DesignerHarness.DismissMessageBox();
            using (QswStatement window = DesignerHarness.Open(templateLocation: string.Empty))
            {
                Assert.True(shown());
                Assert.Null(window.DisplayedStatement);
            }
        }
    }
}
