/*
 * Exercises the shared library's stylesheet files, the conversion of styles to grid cell styles,
 * commands, account lookup, date-code formatting, preferences and file-path helpers. The
 * constructor sets up temporary user folders, so library paths such as FilePath.MyStylesheets and
 * the preferences file resolve inside the folder held in _userFolder. Tests write real files there
 * and read them back. They check both the objects that come back and the raw file text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using Xunit;

namespace PrireTro.Tests
{
    public class QuatalorCommonTests
    {
        /// <summary>
        /// Root of the temporary user folders; tests assert that library paths resolve beneath it.
        /// </summary>
        private readonly string _userFolder;

        public QuatalorCommonTests()
        {
            _userFolder = TestFolders.UseTemporaryUserFolders();
        }

        /// <summary>
        /// The font is always the generic sans-serif family at 10.5 points, so tests can check font
        /// name and size without passing them in.
        /// </summary>
        private static Style NewStyle(string name, bool bold, bool italic, IswUnderlineStyle underline, int indent, XlHAlign alignment)
        {
            return new Style
            {
                Name = name,
                IndentLevel = indent,
                HorizontalIswAlignment = alignment,
                Font = new IswFont { Name = FontFamily.GenericSansSerif.Name, Size = 10.5, Bold = bold, Italic = italic, UnderlineIswStyle = underline }
            };
        }

        [Fact]
        public void StylesheetSavedLoadsBackEqualInTheXmlFormat()
        {
            Stylesheet sheet = new Stylesheet { Name = "Default" };
            sheet.Styles.Add(NewStyle("AmountsDU", true, false, IswUnderlineStyle.iswUnderlineStyleDoubleAccounting, 2, XlHAlign.xlHAlignRight));
            sheet.Styles.Add(NewStyle("Header1", false, true, IswUnderlineStyle.xlUnderlineStyleNone, 0, XlHAlign.xlHAlignCenterAcrossSelection));
            string file = Path.Combine(FilePath.MyStylesheets, "Saved.qss");

            // Save followed by Load must give back an equal stylesheet whose FullPath is the file
            // it was read from.
            sheet.Save(file);
            Stylesheet loaded = Stylesheet.Load(file);

            Assert.StartsWith(_userFolder, file);
            Assert.Equal(file, loaded.FullPath);
            Assert.Equal("Default", loaded.Name);
            Assert.Equal(2, loaded.Styles.Count);
            // Save and load keep the order of the styles. Each pair is compared as one array of
            // name, indent, alignment and font fields, so a mismatch shows all of them together.
            for (int i = 0; i < 2; i++)
            {
                Style expected = sheet.Styles[i];
                Style actual = loaded.Styles[i];
                Assert.Equal(
                    new object[] { expected.Name, expected.IndentLevel, expected.HorizontalIswAlignment, expected.Font.Name, expected.Font.Size, expected.Font.Bold, expected.Font.Italic, expected.Font.UnderlineIswStyle },
                    new object[] { actual.Name, actual.IndentLevel, actual.HorizontalIswAlignment, actual.Font.Name, actual.Font.Size, actual.Font.Bold, actual.Font.Italic, actual.Font.UnderlineIswStyle });
            }
            // Each style is written as an XML element with name, indent and alignment as
            // attributes, the alignment given by its enum name.
            Assert.Contains("<Style Name=\"AmountsDU\" IndentLevel=\"2\" HorizontalIswAlignment=\"xlHAlignRight\">", File.ReadAllText(file));
            // Loading a file that does not exist gives null rather than throwing.
            Assert.Null(Stylesheet.Load(Path.Combine(_userFolder, "Missing.qss")));
        }

        [Fact]
        public void StylesheetInAFolderLivesInItsNamedFile()
        {
            Stylesheet sheet = new Stylesheet { Name = "Q1 Report", Path = FilePath.MyStylesheets };

            // FullPath joins Path with Name plus the .qss extension, keeping the space in the
            // name.
            Assert.Equal(Path.Combine(FilePath.MyStylesheets, "Q1 Report.qss"), sheet.FullPath);
        }

        /// <summary>
        /// Each case pairs an Excel horizontal alignment with the grid alignment it must become;
        /// centre across selection becomes MiddleCenter.
        /// </summary>
        [Theory]
        [InlineData(true, false, IswUnderlineStyle.AccountingSingle, 2, XlHAlign.xlHAlignRight, DataGridViewContentAlignment.MiddleRight)]
        [InlineData(false, true, IswUnderlineStyle.xlUnderlineStyleNone, 0, XlHAlign.xlHAlignCenterAcrossSelection, DataGridViewContentAlignment.MiddleCenter)]
        [InlineData(false, false, IswUnderlineStyle.xlDouble, 1, XlHAlign.xlHAlignLeft, DataGridViewContentAlignment.MiddleLeft)]
        public void ConvertStyleTakesFontIndentAndAlignment(bool bold, bool italic, IswUnderlineStyle underline, int indent, XlHAlign alignment, DataGridViewContentAlignment expected)
        {
            DataGridViewCellStyle cellStyle = StyleUtils.ConvertStyle(NewStyle("S", bold, italic, underline, indent, alignment));

            Assert.Equal(FontFamily.GenericSansSerif.Name, cellStyle.Font.Name);
            Assert.Equal(10.5f, cellStyle.Font.Size);
            // Any underline style other than none, accounting and double alike, turns on the plain
            // font underline.
            Assert.Equal(new[] { bold, italic, underline != IswUnderlineStyle.xlUnderlineStyleNone },
                new[] { cellStyle.Font.Bold, cellStyle.Font.Italic, cellStyle.Font.Underline });
            // Indent becomes left padding at ten per level, so indent 2 gives 20.
            Assert.Equal(indent * 10, cellStyle.Padding.Left);
            Assert.Equal(expected, cellStyle.Alignment);
        }

        [Fact]
        public void StylesheetFilesOfAFolderAreTheStylesheetsOnly()
        {
            string folder = Path.Combine(_userFolder, "Sheets");
            Directory.CreateDirectory(folder);
            // B is written before A, so the result shows the listing is sorted by name rather than
            // by creation order. C.qst is left out by its extension.
            File.WriteAllText(Path.Combine(folder, "B.qss"), string.Empty);
            File.WriteAllText(Path.Combine(folder, "A.qss"), string.Empty);
            File.WriteAllText(Path.Combine(folder, "C.qst"), string.Empty);

            Assert.Equal(new[] { "A.qss", "B.qss" }, Array.ConvertAll(StyleUtils.GetStylesheetsFileInfo(folder), f => f.Name));
            // A folder that does not exist yields an empty array, not an exception.
            Assert.Empty(StyleUtils.GetStylesheetsFileInfo(Path.Combine(_userFolder, "NoSuchFolder")));
        }

        [Fact]
        public void CommandPushedAsICommandRunsItsActionOnItsTarget()
        {
            List<string> target = new List<string>();
            Stack<ICommand> undo = new Stack<ICommand>();
            // The typed Command is stored as ICommand, so Execute must reach the lambda through
            // the interface, with the captured list as its target.
            undo.Push(new Command<List<string>>(target, t => t.Add("undone")));

            undo.Pop().Execute();

            Assert.Equal(new[] { "undone" }, target);
        }

        [Fact]
        public void AccountsAreFoundAndRemovedByFullName()
        {
            AccountCollection accounts = new AccountCollection();
            accounts.Add(new Account("Utilities:Gas", "6100", "Expense", 120m, 100m));
            accounts.Add(new Account("Sales", "4000", "Income", 900m, 1000m));

            // The indexer looks an account up by full name and returns null for an unknown name.
            Assert.Equal("4000", accounts["Sales"].Number);
            Assert.Null(accounts["Rent"]);
            Assert.True(accounts.Contains("Utilities:Gas"));
            Assert.True(accounts.Remove("Utilities:Gas"));
            Assert.False(accounts.Contains("Utilities:Gas"));
            // Remove reports false when no account matched, and the collection is left unchanged.
            Assert.False(accounts.Remove("Rent"));
            Assert.Single(accounts);
        }

        [Fact]
        public void FormatDateReplacesStatementAndColumnDateCodes()
        {
            DateFunctions functions = new DateFunctions(Month.January, new DateTime(2024, 3, 31));
            DateRange statement = new DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31));
            // The second column has no range, so its code [ToDate2] is left in the text as
            // written.
            Collection<DateRange> columns = new Collection<DateRange> { new DateRange(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)), null };

            // The text before the bar holds the codes and the part after it is the date pattern.
            // Numbered codes take the matching column's range; unnumbered ones take the
            // statement's range.
            string result = functions.FormatDate(statement, "[FromDate] to [ToDate]; [FromDate1]-[ToDate1]; [ToDate2]|yyyy-MM-dd", columns, false);

            Assert.Equal("2024-01-01 to 2024-03-31; 2024-02-01-2024-02-29; [ToDate2]", result);
            // Text with no codes comes back without the bar and the pattern.
            Assert.Equal("No codes", functions.FormatDate(statement, "No codes|yyyy-MM-dd", columns, false));
        }

        [Fact]
        public void PreferenceWrittenIsReadBackFromTheUserFolder()
        {
            Preferences.WriteString(Preferences.VersionSection, "Written", "first");
            // The second write replaces the first under the same section and key.
            Preferences.WriteString(Preferences.VersionSection, "Written", "second");

            Assert.Equal("second", Preferences.ReadString(Preferences.VersionSection, "Written", "default", false));
            Assert.Equal("default", Preferences.ReadString("Other", "Written", "default", false));
            // With the last argument true, the default is stored. That is why the next read, with
            // a different default, still returns stored.
            Assert.Equal("stored", Preferences.ReadString(Preferences.VersionSection, "Missing", "stored", true));
            Assert.Equal("stored", Preferences.ReadString(Preferences.VersionSection, "Missing", "other", false));
            // Preferences are kept in Preferences.xml under Quatalor/PrireTro inside the user
            // folder.
            Assert.Contains("second", File.ReadAllText(Path.Combine(_userFolder, "Quatalor", "PrireTro", "Preferences.xml")));
        }

        [Fact]
        public void TemplateLocationIsResolvedAgainstTheTemplateFolders()
        {
            string rooted = Path.Combine(_userFolder, "Elsewhere.qst");
            string custom = Path.Combine(FilePath.CustomTemplateFolderLocation(false), "Mine.qst");
            File.WriteAllText(custom, string.Empty);

            // The tested resolution order: a rooted path comes back unchanged, a bare name found
            // in the custom template folder resolves there, and anything else falls back to the
            // Templates folder beside the application.
            Assert.Equal(rooted, FilePath.GetTemplateFileLocation(rooted));
            Assert.Equal(custom, FilePath.GetTemplateFileLocation("Mine.qst"));
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "IncomeStatement.qst"),
                FilePath.GetTemplateFileLocation("IncomeStatement.qst"));
        }

        [Fact]
        public void InvalidCharsAreRemovedFromFileNames()
        {
            // Invalid characters are dropped, not replaced: the angle brackets, colon, slash,
            // question mark, star, bar and quote all vanish, so 20/24 becomes 2024.
            Assert.Equal("Q1 Report 2024.qss", FilePath.RemoveInvalidCharsFromFileName("Q1 <Report>: 20/24?*|\".qss"));
        }
    }
}
