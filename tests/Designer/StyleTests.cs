/*
 * Applies each style command to the style of the clicked cell and checks the change, its undo and
 * the events the window raises. Clicks go through the grid's protected mouse handlers, so the
 * window picks the current cell as it would for a user click. The last test shows that underlining
 * an amount cell switches that row's amount cells to a named variant style instead of changing the
 * style they share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PrireTro.StatementDesigner;
using PrireTro.StatementDesigner.Components;
using Quatalor.Common;
using StatementModel;
using Xunit;

namespace PrireTro.Tests.Designer
{
    /// <summary>
    /// The style commands on the current cell's style, each undone by Undo.
    /// </summary>
    public class StyleTests
    {
        [Fact]
        public void StyleCommandsChangeTheCurrentCellsStyleAndUndoRestoresIt()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                var selected = new List<string>();
                var changed = new List<string>();
                window.StyleSelectionChanged += (s, e) => selected.Add(e.ChangedStyle.Name);
                window.IswStyleChanged += (s, e) => changed.Add(e.ChangedStyle.Name);
                // Column 0 of row 2 is the Sales description cell, whose style is AccountLabel.
                ClickCell(window, 0, 2);
                Assert.Equal(new[] { "AccountLabel" }, selected);
                Style style = window.CurrentCellStyle;
                string name = window.CurrentCellStyleName;

                // Runs one command, checks the style's new value, then undoes and checks that the
                // old value is back; each call raises the change event twice.
                void Check(Action apply, Func<object> read, object expected)
                {
                    object before = read();
                    apply();
                    Assert.Equal(expected, read());
                    window.Undo();
                    Assert.Equal(before, read());
                }

                Check(() => window.BoldStyle(name), () => style.Font.Bold, true);
                Check(() => window.ItalicStyle(name), () => style.Font.Italic, true);
                Check(() => window.UnderlineStyle(name), () => style.Font.UnderlineIswStyle, IswUnderlineStyle.xlUnderlineStyleSingle);
                Check(() => window.DoubleUnderlineStyle(name), () => style.Font.UnderlineIswStyle, IswUnderlineStyle.xlDouble);
                int level = style.IndentLevel;
                // Indent and outdent are both measured from the level read before either one ran,
                // because each is undone before the next.
                Check(() => window.IndentStyle(name), () => style.IndentLevel, level + 1);
                Check(() => window.OutdentStyle(name), () => style.IndentLevel, level - 1);
                Check(() => window.ChangeFont(name, "DejaVu Serif"), () => style.Font.Name, "DejaVu Serif");
                // The size is passed as text and read back as the number 14.0.
                Check(() => window.ChangeFontSize(name, "14"), () => style.Font.Size, 14.0);

                // Eight commands, each applied and undone, give 16 change events, all for
                // AccountLabel.
                Assert.Equal(16, changed.Count);
                Assert.All(changed, n => Assert.Equal("AccountLabel", n));
            }
        }

        [Fact]
        public void UndoneDoubleUnderlineAndOutdentAtLevelZeroLeaveNothingToUndo()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                ClickCell(window, 0, 1);
                Style style = window.CurrentCellStyle;
                window.DoubleUnderlineStyle(window.CurrentCellStyleName);
                window.Undo();
                window.OutdentStyle(window.CurrentCellStyleName);
                window.Undo();
                // After both undos the style is back to no underline and level 0.
                Assert.Equal(IswUnderlineStyle.xlUnderlineStyleNone, style.Font.UnderlineIswStyle);
                Assert.Equal(0, style.IndentLevel);
            }
        }

        [Fact]
        public void UnderliningAnAmountCellSwitchesItsRowToTheVariantStyle()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                Row sales = window.DisplayedStatement.Rows[2];
                var selected = new List<string>();
                window.StyleSelectionChanged += (s, e) => selected.Add(e.ChangedStyle.Name);
                // Column 1 of row 2 is the Sales amount cell, styled Amounts.
                ClickCell(window, 1, 2);

                window.UnderlineStyle(window.CurrentCellStyleName);
                // Both amount cells of the row switch to AmountsU, while the description keeps
                // AccountLabel.
                Assert.Equal(new[] { "AccountLabel", "AmountsU", "AmountsU" }, RowStyles(sales));
                window.Undo();
                window.DoubleUnderlineStyle(window.CurrentCellStyleName);
                Assert.Equal(new[] { "AccountLabel", "AmountsDU", "AmountsDU" }, RowStyles(sales));
                Assert.Equal(IswUnderlineStyle.iswUnderlineStyleDoubleAccounting, window.CurrentCellStyle.Font.UnderlineIswStyle);
                window.Undo();
                Assert.Equal(new[] { "AccountLabel", "Amounts", "Amounts" }, RowStyles(sales));
                // Each change of the current cell's style name is reported, in this order: click,
                // underline, undo, double underline, undo.
                Assert.Equal(new[] { "Amounts", "AmountsU", "Amounts", "AmountsDU", "Amounts" }, selected);
            }
        }

        private static string[] RowStyles(Row row)
        {
            return new[] { row.Cells[0].StyleName, row.Cells[1].StyleName, row.Cells[2].StyleName };
        }

        // A user's click on a cell: the grid's mouse down and up at the cell's centre.
        private static void ClickCell(QswStatement window, int column, int row)
        {
            DataGridView grid = DesignerHarness.Grid(window);
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            var args = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
            {
                typeof(DataGridView).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { args });
            }
            // Lets the window messages queued by the click be handled before the test reads the
            // current cell.
            Application.DoEvents();
        }
    }
}
