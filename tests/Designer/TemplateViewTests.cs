/*
 * Checks template saving, the preview, the header and footer editors, and how the selection mode
 * drives the designer window's context menus. Private controls and menu items are read by field
 * name through reflection, and the harness dismisses message boxes and reports whether one
 * appeared. Saved templates are loaded back from disk to check that account lists, user formulas
 * and the fill column come back as expected. Reuse saves go into the custom template folder under
 * unique names.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrireTro.StatementDesigner;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using StatementModel;
using Xunit;
using RowType = PrireTro.StatementDesigner.RowType;

namespace PrireTro.Tests.Designer
{
    /// <summary>
    /// Saving the template, preview, the header and footer editors, and the selection modes and
    /// menus of the designer window.
    /// </summary>
    public class TemplateViewTests
    {
        /// <summary>
        /// Keeps the files the tests write in the temporary user folders.
        /// </summary>
        public TemplateViewTests()
        {
            // xUnit builds a new instance for each test, so every test's saves to the user folders
            // land in temporary folders.
            TestFolders.UseTemporaryUserFolders();
        }

        [Fact]
        public void SaveTemplateWritesItAndRegistersItForReuseOnce()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                string folder = Path.Combine(DesignerHarness.Folder, "saved");
                Directory.CreateDirectory(folder);
                ColumnTests.Edit(DesignerHarness.Grid(window), 9, 1, "=B5-B7");
                // A folder save writes the template under its name, Small.qst, into the given
                // folder.
                Assert.True(window.SaveTemplate(folder, false));
                Template saved = Template.Load(Path.Combine(folder, "Small.qst"), StatementTypes.IncomeStatement);
                // Row types and account names are joined per row and compared in order between the
                // window and the file loaded back.
                Assert.Equal(window.DisplayedStatement.Rows.Select(r => r.RowType + string.Join(",", r.AccountNames)),
                    saved.Rows.Select(r => r.RowType + string.Join(",", r.AccountNames)));
                Assert.Equal(new[] { "Sales", "Service" }, saved.Rows[2].AccountNames.Concat(saved.Rows[3].AccountNames));

                // Opened again, the saved user formula is the cell's; a saved own formula stays its own.
                using (QswStatement reopened = DesignerHarness.Open(false, Path.Combine(folder, "Small.qst")))
                {
                    // The saved =B5-B7 takes row 5 (Total Income, 1,500.00) minus row 7 (Rent) and
                    // shows 1,200.00.
                    Assert.Equal("1,200.00", DesignerHarness.Grid(reopened).Rows[9].Cells[1].Value);
                    // An account row inserted at index 4 becomes spreadsheet row 5 and pushes
                    // Total Income down to index 5, whose generated formula now reads the new row.
                    reopened.DisplayedStatement.InsertRow(StatementModel.RowType.Account, 4);
                    Assert.Equal("=B3+B4-B5", reopened.DisplayedStatement.Rows[5].Cells[1].Text);
                }

                // Opened for a company with a new expense account (row 7), the saved rows keep their formulas.
                using (QswStatement reopened = DesignerHarness.Open(false, Path.Combine(folder, "Small.qst"), new Account("Utilities", "6200", "Expense", 100, 50)))
                {
                    // Total Expenses now sums B7:B9, from Rent to Utilities. The user formula
                    // =B5-B7 in column B keeps its text, while the generated formula in column C
                    // names Total Expenses at its new row 10.
                    Assert.Equal(new[] { "=SUM(B7:B9)", "=B5-B7", "=C5-C10" }, new[] { reopened.DisplayedStatement.Rows[9].Cells[1].Text,
                        reopened.DisplayedStatement.Rows[10].Cells[1].Text, reopened.DisplayedStatement.Rows[10].Cells[2].Text });
                }

                // A fresh Guid keeps the reuse name unique, so files left in the custom folder
                // cannot clash with this save.
                window.TemplateName = "Reuse " + Guid.NewGuid().ToString("N");
                Assert.True(window.SaveTemplate(null, true));
                Assert.True(window.SavedForReuse);
                Assert.True(File.Exists(Path.Combine(FilePath.CustomTemplateFolderLocation(false), window.TemplateName + ".qst")));
                Func<bool> refused = DesignerHarness.DismissMessageBox();
                // A second reuse save under the same name is refused, with a message box.
                Assert.False(window.SaveTemplate(null, true));
                Assert.True(refused());

                window.TemplateName = string.Empty;
                Func<bool> noName = DesignerHarness.DismissMessageBox();
                // An empty template name is refused as well, with a message box, even when a
                // folder is given.
                Assert.False(window.SaveTemplate(folder, false));
                Assert.True(noName());

                // Saving again under a registered name saves the same clean template, without the fill column.
                window.TemplateName = "Again " + Guid.NewGuid().ToString("N");
                window.SaveTemplate(false);
                // The fill column is put back between the two saves, and the second save still
                // writes three columns.
                window.RestoreFillColumn();
                window.SaveTemplate(false);
                // This save writes a .isx file in the custom template folder.
                saved = Template.Load(Path.Combine(FilePath.CustomTemplateFolderLocation(false), window.TemplateName + ".isx"), StatementTypes.IncomeStatement);
                Assert.Equal(3, saved.Columns.Count);
            }
        }

        [Fact]
        public void ResizingWithHeaderAndFooterShownKeepsTheirHeights()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = DesignerHarness.Grid(window);
                Control footer = Field<Control>(window, "FooterControl");
                // The grid's height before the header and footer are shown, kept to compare with
                // after they are hidden.
                int gridHeight = grid.Height;
                window.ShowHeaderFooterControls();
                int footerHeight = footer.Height;
                window.Size += new System.Drawing.Size(40, 40);
                Assert.Equal(footerHeight, footer.Height);
                // The footer sits directly under the grid and keeps its height, so the 40 added
                // pixels went to the grid.
                Assert.Equal(grid.Bottom, footer.Top);
                window.HideHeaderFooterControls();
                // Once the footer is hidden again, the grid takes its space and ends 40 pixels
                // taller than at the start.
                Assert.Equal(gridHeight + 40, grid.Height);
            }
        }

        [Fact]
        public void PreviewShowsHeaderAndFooterWithFieldCodesReplaced()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = DesignerHarness.Grid(window);
                Control header = Field<Control>(window, "HeaderControl");
                window.DisplayedStatement.Header.Left = "[CompanyName]";
                window.DisplayedStatement.Header.Center = "[StatementType]\n[FromDate]";
                window.DisplayedStatement.Header.Right = "[Page]";
                window.DisplayedStatement.Footer.Left = "[DatePrepared]";
                window.DisplayedStatement.Footer.Right = "[Basis]";
                window.SetPreviewMode();
                window.Preview(true);
                // Lets the layout and the preview panels update before they are read.
                Application.DoEvents();
                Assert.Equal(Color.White, grid.BackgroundColor);
                Assert.False(grid.ColumnHeadersVisible);
                // In preview the editable header control is taken off the form.
                Assert.Null(header.Parent);

                // One grid row per center line; left and right only on the first.
                string[] headerTexts = PreviewTexts(window, "_headerPanel");
                string[] footerTexts = PreviewTexts(window, "_footerPanel");
                // Each preview row has three cells: left, center and right. Dropping every center
                // (i % 3 == 1) leaves the left and right cells of both rows: Test Co and 1 on the
                // first row, then two empty cells, because only the center has a second line.
                Assert.Equal(new[] { "Test Co", "1", string.Empty, string.Empty }, headerTexts.Where((t, i) => i % 3 != 1));
                // Index 2 is the right cell of the footer's first row, filled from [Basis].
                Assert.Equal(window.DisplayedStatement.Basis.ToString(), footerTexts[2]);
                Assert.DoesNotContain(headerTexts.Concat(footerTexts), t => t.Contains("["));

                window.Preview(false);
                window.ClearPreviewMode();
                Assert.Equal(Color.FromArgb(244, 244, 244), grid.BackgroundColor);
                Assert.True(grid.ColumnHeadersVisible && grid.RowHeadersVisible);
                // Leaving preview puts the header back beside the grid and detaches the preview
                // panel.
                Assert.Same(grid.Parent, header.Parent);
                Assert.Null(Field<Panel>(window, "_headerPanel").Parent);
                Assert.Same(Field<ContextMenuStrip>(window, "QswRowContextMenuStrip"), grid.ContextMenuStrip);
            }
        }

        [Fact]
        public void HeaderEditsFieldCodesAndClipboardSelection()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                Control header = Field<Control>(window, "HeaderControl");
                window.ShowHeaderFooterControls();
                Assert.True(header.Visible);
                // The first child of the header control is the text box for its left part.
                RichTextBox left = (RichTextBox)header.Controls[0];
                left.Focus();
                left.SelectAll();
                // The field code replaces the selected text of the focused box and is written to
                // the header's Left.
                window.InsertHeaderFooterFieldCode("[Page]");
                Assert.Equal("[Page]", window.DisplayedStatement.Header.Left);

                left.SelectAll();
                Assert.True(window.IsHeaderFooterTextSelected());
                window.CopyHeaderFooterSelectionToClipboard();
                Assert.True(window.IsHeaderFooterPasteAvailable());
                window.CutHeaderFooterSelectionToClipboard();
                Assert.Equal(string.Empty, window.DisplayedStatement.Header.Left);
                Assert.False(window.IsHeaderFooterTextSelected());
                window.PasteHeaderFooterSelectionFromClipboard();
                window.PasteHeaderFooterSelectionFromClipboard();
                // Cut emptied the box, and each paste inserts at the caret, so two pastes give the
                // code twice.
                Assert.Equal("[Page][Page]", window.DisplayedStatement.Header.Left);
                // The first six characters are exactly one [Page], so one copy is left.
                left.Select(0, 6);
                window.DeleteHeaderFooterSelection();
                Assert.Equal("[Page]", window.DisplayedStatement.Header.Left);

                window.HideHeaderFooterControls();
                Assert.False(header.Visible);
            }
        }

        [Fact]
        public void SelectionModesAndMenusFollowTheSelection()
        {
            using (QswStatement window = DesignerHarness.Open())
            {
                DataGridView grid = DesignerHarness.Grid(window);
                bool? raised = null;
                window.SelectionModeChanged += (sender, e) => raised = e.IsFullRow;
                // The second argument chooses row mode; false gives whole-column selection with
                // black column headers.
                window.EnableInteractions(true, false);
                Assert.Equal(DataGridViewSelectionMode.FullColumnSelect, grid.SelectionMode);
                Assert.Equal(Color.Black, grid.ColumnHeadersDefaultCellStyle.ForeColor);
                // Column mode puts the column context menu on the grid.
                window.Parent_SelectionModeChanged(window, new SelectionModeArgs(false));
                Assert.Same(Field<ContextMenuStrip>(window, "QswColumnContextMenuStrip"), grid.ContextMenuStrip);

                // The items are Delete, Change type and Format header. One amount column allows
                // all three, the description column allows no header format, and two columns allow
                // only Delete.
                Assert.Equal(new[] { true, true, true }, ColumnMenu(window, grid, 1));
                Assert.Equal(new[] { true, true, false }, ColumnMenu(window, grid, 0));
                Assert.Equal(new[] { true, false, false }, ColumnMenu(window, grid, 1, 2));
                // Changing the description column's type changes the insertable columns: the column menu is refreshed.
                ColumnMenu(window, grid, 0);
                // Changing the type raises SelectionModeChanged with IsFullRow false while the
                // column menu is refreshed.
                window.UpdateColumnType(ColumnUIType.Blank);
                Assert.False(raised);

                window.EnableInteractions(true, true);
                Assert.Equal(DataGridViewSelectionMode.FullRowSelect, grid.SelectionMode);
                // In row mode the column headers turn gray.
                Assert.Equal(Color.Gray, grid.ColumnHeadersDefaultCellStyle.ForeColor);
                // The items are Delete, Roll up and Separate; a single loaded row can only be
                // deleted.
                Assert.Equal(new[] { true, false, false }, RowMenu(window, grid, 2));
                window.InsertRowType(RowType.Account);
                // The new account row sits at index 2 with no accounts, which shifts Sales to 3,
                // Service to 4 and Total Income to 5.
                Assert.Empty(window.DisplayedStatement.Rows[2].AccountNames);
                // With the empty row selected, Roll up stays off.
                Assert.Equal(new[] { true, false, false }, RowMenu(window, grid, 2, 3));
                // Sales, Total Income and Service together keep Roll up off.
                Assert.Equal(new[] { true, false, false }, RowMenu(window, grid, 3, 5, 4));
                // Sales and Service alone allow Roll up.
                Assert.Equal(new[] { true, true, false }, RowMenu(window, grid, 3, 4));
                window.CombineSelectedAccounts();
                // The combined row now holds two accounts, so when it is selected alone Separate
                // is on and Roll up is off.
                Assert.Equal(new[] { true, false, true }, RowMenu(window, grid, 3));
            }
        }

        internal static T Field<T>(QswStatement window, string name)
        {
            // Reads a private instance field of the window by name; for a wrong name GetField
            // returns null and the call throws.
            return (T)typeof(QswStatement).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
        }

        private static string[] PreviewTexts(QswStatement window, string panel)
        {
            DataGridView preview = Field<Panel>(window, panel).Controls.OfType<DataGridView>().Single();
            // Cells are flattened row by row, so i % 3 gives the column, and Convert.ToString
            // turns null values into empty strings.
            return preview.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>())
                .Select(c => Convert.ToString(c.Value)).ToArray();
        }

        // Delete, change type, format header: as the column menu shows them for the selection.
        private static bool[] ColumnMenu(QswStatement window, DataGridView grid, params int[] columns)
        {
            grid.ClearSelection();
            foreach (int column in columns)
            {
                grid.Columns[column].Selected = true;
            }
            // Each item field is named by the command plus ToolStripMenuItem.
            return new[] { "DeleteColumn", "ChangeColumnType", "FormatColumnHeader" }
                .Select(item => Field<ToolStripMenuItem>(window, item + "ToolStripMenuItem").Enabled).ToArray();
        }

        // Delete, roll up, separate: as the row menu shows them for the selection.
        private static bool[] RowMenu(QswStatement window, DataGridView grid, params int[] rows)
        {
            grid.ClearSelection();
            foreach (int row in rows)
            {
                grid.Rows[row].Selected = true;
            }
            return new[] { "DeleteRow", "RollupSelectedAccounts", "SeparateAccounts" }
                .Select(item => Field<ToolStripMenuItem>(window, item + "ToolStripMenuItem").Enabled).ToArray();
        }
    }
}
