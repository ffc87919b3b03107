/*
 * Checks the appearance page end to end by going only through its controls, which it finds by
 * name. Open writes the shipped stylesheet with every font changed and points the preference at
 * that copy, then creates and shows the form. Preview reads the style a grid would paint by
 * replaying the grid's own formatting, so the checks see what is drawn rather than what is stored.
 * SaveAs answers the name dialog and the overwrite question with a timer that ticks inside their
 * modal loop. Each test opens its own form and disposes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrireTro.Properties;
using PrireTro.StatementDesigner.Components;
using Quatalor.Common;
using StatementModel;
using Xunit;

namespace PrireTro.Tests.Designer
{
    /// <summary>
    /// The appearance page, made as the program makes it, on a stylesheet written here (every
    /// style in "DejaVu Serif") and named by the preference.
    /// </summary>
    public class AppearanceTests
    {
        /// <summary>
        /// Open overwrites this one file on every call, so each form starts from a fresh Serif
        /// sheet plus only the caller's change.
        /// </summary>
        private readonly string _sheetPath = Path.Combine(TestFolders.UseTemporaryUserFolders(), "appearance", "Serif.qss");
        private readonly StatementBook _book = new StatementBook();
        /// <summary>
        /// The shipped default sheet, which is only ever read here; one test asserts it stays
        /// unbold after OK, so saving never writes to it.
        /// </summary>
        private readonly string _shippedPath = Path.Combine(FilePath.DefaultStyleSheetFolder, PreferenceInfo.DefaultStylesheetFileName);

        [Fact]
        public void LoadsThePreferredSheetIntoThePreviewAndSelectingACellSelectsItsStyle()
        {
            using (Form form = Open())
            {
                DataGridView body = Grid(form, "BodyGridView");
                DataGridView header = Grid(form, "HeaderGridView");
                Assert.Equal(new[] { 7, 19, 1 }, new[] { header.Rows.Count, body.Rows.Count, Grid(form, "FooterGridView").Rows.Count });
                // Body cell (1, 11) is the amount cell styled Amounts, and (0, 11) beside it is
                // the label styled AccountLabel; the tests use these two cells as their samples.
                Assert.Equal("1,234.00", body[1, 11].Value);
                Assert.Equal("DejaVu Serif", Preview(body, 1, 11).Font.Name);

                var styleList = (ListBox)form.Controls.Find("StyleToolBox", true)[0].Controls[0];
                Select(body, 1, 11);
                Assert.Equal("Amounts", styleList.SelectedItem);
                // ToolState order is font name, size text, then whether Bold is checked; in this
                // sheet Amounts is 10 point and regular, while Header1 is 14 point and bold.
                Assert.Equal(new object[] { "DejaVu Serif", "10", false }, ToolState(form));
                Select(header, 1, 0);
                Assert.Equal("Header1", styleList.SelectedItem);
                Assert.Equal(new object[] { "DejaVu Serif", "14", true }, ToolState(form));
            }

            // A style in a font that is not installed is selected, and so is the next one.
            using (Form form = Open(sheet => sheet.Styles.Find(s => s.Name == "Amounts").Font.Name = "Missing Sans"))
            {
                DataGridView body = Grid(form, "BodyGridView");
                Select(body, 1, 11);
                // Moving on to the label cell after the cell in the missing font checks that the
                // font box recovers and follows the next selection.
                Select(body, 0, 11);
                Assert.Equal("DejaVu Serif", Combo(form, "FontFormattingToolStripComboBox").SelectedItem);
            }
        }

        [Fact]
        public void FormattingButtonsChangeTheSelectedStyleAndUndoRestoresIt()
        {
            using (Form form = Open())
            {
                DataGridView body = Grid(form, "BodyGridView");
                Select(body, 0, 11);
                // Applies one change to the label cell and checks the preview shows it, then
                // presses Undo and checks that both the preview and the whole toolbar are back;
                // since every call ends with an undo, the calls do not build on each other.
                void Check(Action apply, Func<DataGridViewCellStyle, object> read, object expected)
                {
                    object before = read(Preview(body, 0, 11));
                    object[] toolState = ToolState(form);
                    apply();
                    Assert.Equal(expected, read(Preview(body, 0, 11)));
                    Item(form, "UndoFormattingToolStripButton").PerformClick();
                    Assert.Equal(before, read(Preview(body, 0, 11)));
                    Assert.Equal(toolState, ToolState(form));
                }

                // Indent and Outdent move the left padding by 10; for example, 20 becomes 30 or
                // 10, so this label must start above indent level 0.
                int indent = Preview(body, 0, 11).Padding.Left;
                Check(() => Item(form, "BoldFormattingToolStripButton").PerformClick(), s => s.Font.Bold, true);
                Check(() => Item(form, "ItalicFormattingToolStripButton").PerformClick(), s => s.Font.Italic, true);
                Check(() => Item(form, "IndentFormattingToolStripButton").PerformClick(), s => s.Padding.Left, indent + 10);
                Check(() => Item(form, "OutdentFormattingToolStripButton").PerformClick(), s => s.Padding.Left, indent - 10);
                // Setting SelectedItem in code raises the combo box's selection change, which is
                // what applies the font or size.
                Check(() => Combo(form, "FontFormattingToolStripComboBox").SelectedItem = "DejaVu Sans", s => s.Font.Name, "DejaVu Sans");
                Check(() => Combo(form, "FontSizeFormattingToolStripComboBox").SelectedItem = "14", s => s.Font.Size, 14f);
            }
        }

        [Fact]
        public void SwitchesToAnotherStyleSetAndSavesItAsANewOne()
        {
            using (Form form = Open())
            {
                var page = form.Controls.OfType<AppearanceControl>().Single();
                DataGridView body = Grid(form, "BodyGridView");
                // The switch-menu entry whose FileInfo tag is the shipped file; clicking it loads
                // that set, whose fonts are DejaVu Sans, and checks the entry.
                ToolStripItem shipped = ShippedSetItem(form);
                shipped.PerformClick();
                Assert.Equal("DejaVu Sans", Preview(body, 1, 11).Font.Name);
                Assert.True(((ToolStripMenuItem)shipped).Checked);

                Select(body, 0, 11);
                Item(form, "BoldFormattingToolStripButton").PerformClick();
                string saved = Path.Combine(FilePath.MyStylesheets, "Quarterly.qss");
                // The name is new, so no overwrite question is expected and null is passed as the
                // answer.
                SaveAs(form, "Quarterly", null);
                Assert.True(Bold(saved, "AccountLabel"));
                Assert.Equal(saved, page.StyleSheetName);
                var sets = ((ToolStripMenuItem)Item(form, "SwitchStyleSetToolStripMenuItem")).DropDownItems;
                Assert.Equal("Quarterly", sets[0].Text);

                // After the undo the label is regular again; saving under the existing name then
                // asks first, and only a Yes replaces the bold file.
                Item(form, "UndoFormattingToolStripButton").PerformClick();
                SaveAs(form, "Quarterly", DialogResult.No);
                Assert.True(Bold(saved, "AccountLabel"));
                SaveAs(form, "Quarterly", DialogResult.Yes);
                Assert.False(Bold(saved, "AccountLabel"));
            }
        }

        [Fact]
        public void UndoTakesBackOnlyRealChangesToTheShownSet()
        {
            using (Form form = Open())
            {
                DataGridView body = Grid(form, "BodyGridView");
                ToolStripItem bold = Item(form, "BoldFormattingToolStripButton"), undo = Item(form, "UndoFormattingToolStripButton");
                // Showing a cell's style in the font and size boxes pushes nothing.
                Select(body, 0, 11);
                bold.PerformClick();
                Select(Grid(form, "HeaderGridView"), 1, 0);
                Select(body, 1, 11);
                // A single undo must reach the bold change, so the two selections in between
                // pushed nothing.
                undo.PerformClick();
                Assert.False(Preview(body, 0, 11).Font.Bold);

                // An outdent at indent level 0 pushes nothing.
                Select(body, 0, 1);
                int indent = Preview(body, 0, 1).Padding.Left;
                Item(form, "OutdentFormattingToolStripButton").PerformClick();
                // The bold change has already been undone, so if Outdent pushed nothing this undo
                // has nothing to take and the padding stays where it was.
                undo.PerformClick();
                Assert.Equal(indent, Preview(body, 0, 1).Padding.Left);

                // Undo does not reach into the newly switched-to set.
                Select(body, 0, 11);
                bold.PerformClick();
                ShippedSetItem(form).PerformClick();
                // The bold change belongs to the Serif set; after the switch, Undo must leave the
                // shipped set's regular label alone.
                undo.PerformClick();
                Assert.False(Preview(body, 0, 11).Font.Bold);
            }
        }

        [Fact]
        public void SaveAsNewStyleSetSkipsABlankNameAndADeclinedOverwriteAndKeepsOneEntryPerSet()
        {
            using (Form form = Open())
            {
                var sets = ((ToolStripMenuItem)Item(form, "SwitchStyleSetToolStripMenuItem")).DropDownItems;
                int count = sets.Count;
                // A blank name saves nothing. The first "Annual" adds one entry, and the confirmed
                // second "Annual" replaces the file without adding another, so the menu grows by
                // exactly one.
                SaveAs(form, "   ", null);
                SaveAs(form, "Annual", null);
                SaveAs(form, "Annual", DialogResult.Yes);
                Assert.Equal(count + 1, sets.Count);

                SaveAs(form, "Monthly", null);
                Select(Grid(form, "BodyGridView"), 0, 11);
                Item(form, "BoldFormattingToolStripButton").PerformClick();
                // Declining keeps Annual.qss as first saved, and the OK that follows does not
                // write the bold change into it either.
                SaveAs(form, "Annual", DialogResult.No);
                form.AcceptButton.PerformClick();
                Assert.False(Bold(Path.Combine(FilePath.MyStylesheets, "Annual.qss"), "AccountLabel"));
            }
        }

        [Fact]
        public void TheToolbarActsOnAStyleChosenInTheListThatHasNoPreviewCell()
        {
            // A user set without Footer2 is written before Open so that it appears in the switch
            // menu.
            Stylesheet withoutFooter2 = Stylesheet.Load(_shippedPath);
            withoutFooter2.Styles.RemoveAll(s => s.Name == "Footer2");
            Directory.CreateDirectory(FilePath.MyStylesheets);
            withoutFooter2.Save(Path.Combine(FilePath.MyStylesheets, "NoFooter2.qss"));
            using (Form form = Open())
            {
                var toolBox = (AppearanceToolBox)form.Controls.Find("StyleToolBox", true)[0];
                // Footer2 has no cell in any preview grid and can only be chosen from the list; a
                // header cell is selected first so the toolbar holds another style's values before
                // that choice.
                Select(Grid(form, "HeaderGridView"), 1, 0);
                ((ListBox)toolBox.Controls[0]).SelectedItem = "Footer2";
                var footer2 = toolBox.CellStyles["Footer2"].IswStyle.Font;
                Assert.Equal(new object[] { footer2.Name, footer2.Size.ToString(), footer2.Bold }, ToolState(form));
                Item(form, "BoldFormattingToolStripButton").PerformClick();
                Assert.True(toolBox.CellStyles["Footer2"].IswStyle.Font.Bold);

                // In a set without the chosen style, Undo leaves the toolbar as it is.
                ((ToolStripMenuItem)Item(form, "SwitchStyleSetToolStripMenuItem")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "NoFooter2").PerformClick();
                Item(form, "BoldFormattingToolStripButton").PerformClick();
                // The state is taken after the change, so Undo must neither reload Footer2, which
                // this set lacks, nor alter the toolbar.
                object[] state = ToolState(form);
                Item(form, "UndoFormattingToolStripButton").PerformClick();
                Assert.Equal(state, ToolState(form));
            }
        }

        [Fact]
        public void OkSavesTheSheetWritesThePreferenceAndAppliesItToTheBook()
        {
            using (Form form = Open())
            {
                ShippedSetItem(form).PerformClick();
                Select(Grid(form, "BodyGridView"), 0, 11);
                Item(form, "BoldFormattingToolStripButton").PerformClick();
                // OK must save the edited shipped set as a copy under the user stylesheet folder
                // with the default file name, point the preference at the copy and give the book
                // that sheet, as the asserts below check.
                form.AcceptButton.PerformClick();

                string saved = Path.Combine(FilePath.MyStylesheets, PreferenceInfo.DefaultStylesheetFileName);
                Assert.True(Bold(saved, "AccountLabel"));
                Assert.False(Bold(_shippedPath, "AccountLabel"));
                Assert.Equal(saved, Preferences.ReadString(Preferences.VersionSection, PreferenceInfo.DefaultStylesheetFileNameKey, null, false));
                Assert.Equal(saved, _book.Stylesheet?.FullPath);
                Assert.True(_book.Stylesheet.Styles.Single(s => s.Name == "AccountLabel").Font.Bold);
            }
        }

        /// <summary>
        /// The order matters: the sheet is saved and the preference written before the form is
        /// created, because the form loads the preferred sheet; Show followed by DoEvents lets
        /// load-time handlers run before any control is read.
        /// </summary>
        private Form Open(Action<Stylesheet> change = null)
        {
            Stylesheet sheet = Stylesheet.Load(_shippedPath);
            sheet.Name = "Serif";
            sheet.Styles.ForEach(s => s.Font.Name = "DejaVu Serif");
            change?.Invoke(sheet);
            sheet.Save(_sheetPath);
            Preferences.WriteString(Preferences.VersionSection, PreferenceInfo.DefaultStylesheetFileNameKey, _sheetPath);
            Form form = Program.CreateAppearanceForm(_book);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static DataGridView Grid(Form form, string name)
        {
            return (DataGridView)form.Controls.Find(name, true)[0];
        }

        private static ToolStripItem Item(Form form, string name)
        {
            return Find(((ToolStrip)form.Controls.Find("FormattingToolStrip", true)[0]).Items, name);
        }

        private static ToolStripItem Find(ToolStripItemCollection items, string name)
        {
            // Depth-first search: each item maps to itself if its name matches, otherwise to a
            // match inside its drop-down, otherwise to null; Select is lazy, so the search stops
            // at the first match and yields null if there is none.
            return items.Cast<ToolStripItem>().Select(i => i.Name == name ? i : i is ToolStripDropDownItem ? Find(((ToolStripDropDownItem)i).DropDownItems, name) : null)
                .FirstOrDefault(i => i != null);
        }

        private static ToolStripComboBox Combo(Form form, string name)
        {
            return (ToolStripComboBox)Item(form, name);
        }

        private ToolStripItem ShippedSetItem(Form form)
        {
            // Single fails unless exactly one entry's tag points at the shipped file; GetFullPath
            // makes the two paths comparable.
            return ((ToolStripMenuItem)Item(form, "SwitchStyleSetToolStripMenuItem")).DropDownItems.Cast<ToolStripItem>()
                .Single(i => i.Tag is FileInfo && ((FileInfo)i.Tag).FullName == Path.GetFullPath(_shippedPath));
        }

        private static object[] ToolState(Form form)
        {
            return new[] { Combo(form, "FontFormattingToolStripComboBox").SelectedItem, Combo(form, "FontSizeFormattingToolStripComboBox").SelectedItem,
                ((ToolStripButton)Item(form, "BoldFormattingToolStripButton")).Checked };
        }

        // A click on a preview cell: it becomes the only selected cell.
        private static void Select(DataGridView grid, int column, int row)
        {
            grid.ClearSelection();
            grid.CurrentCell = grid[column, row];
        }

        // The cell style the grid paints with, as its CellFormatting handler sets it.
        private static DataGridViewCellStyle Preview(DataGridView grid, int column, int row)
        {
            // Starts from an empty style so that only what the handler sets shows up;
            // OnCellFormatting is protected, so it is called through reflection and raises
            // CellFormatting for the cell.
            var args = new DataGridViewCellFormattingEventArgs(column, row, grid[column, row].Value, typeof(string), new DataGridViewCellStyle());
            typeof(DataGridView).GetMethod("OnCellFormatting", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { args });
            return args.CellStyle;
        }

        private static bool Bold(string path, string style)
        {
            return Stylesheet.Load(path).Styles.Single(s => s.Name == style).Font.Bold;
        }

        // Save as new style set: the name dialog answered with OK, then the overwrite question (if any) with the answer.
        private static void SaveAs(Form form, string name, DialogResult? overwrite)
        {
            bool named = false;
            // The dialogs are modal, so the PerformClick below does not return until they close;
            // the timer's Tick still runs inside their message loop and answers them.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The topmost visible form other than the page is taken to be the open dialog.
                Form shown = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != form);
                // named makes sure the name dialog is answered only once, even if it is still
                // visible on the next tick.
                if (!named && shown is SaveStyleSetDialog)
                {
                    named = true;
                    ((SaveStyleSetDialog)shown).StyleSetName = name;
                    shown.AcceptButton.PerformClick();
                }
                else if (overwrite.HasValue && shown != null && shown.GetType().Name == "MessageBoxForm")
                {
                    // Stopped before the click so that it cannot tick again while the answer is
                    // handled.
                    timer.Dispose();
                    // The button text with the access-key ampersand removed must equal the
                    // DialogResult name, so "&Yes" matches Yes.
                    shown.Controls.OfType<Button>().Single(b => b.Text.Replace("&", string.Empty) == overwrite.Value.ToString()).PerformClick();
                }
            };
            timer.Start();
            Item(form, "SaveAsNewStyleSetToolStripMenuItem").PerformClick();
            // Disposed here as well for the cases with no question, where the Tick never disposes
            // it.
            timer.Dispose();
        }
    }
}
