/*
 * Tests generating a statement from a template and a set of accounts, and saving it back as a
 * template. Also covers inserting, removing and moving rows and columns, and moving accounts
 * between rows. MakeStatement turns the template's five rows into six statement rows by expanding
 * the income and expense rows into one row per account. Several tests record RowRemoved events.
 * Tests that read AccountToRow call MapAccountsToRows first to refresh it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Quatalor.Common.QBAccess;
using StatementModel;
using Xunit;

namespace PrireTro.Tests
{
    /// <summary>
    /// The statement model as the designer window uses it: templates, rows, columns and accounts.
    /// </summary>
    public class StatementModelTests
    {
        public StatementModelTests()
        {
            TestFolders.UseTemporaryUserFolders();
        }

        /// <summary>
        /// Checking is a Bank account, so neither the income nor the expense auto-expanding row
        /// picks it up.
        /// </summary>
        private static AccountCollection MakeAccounts()
        {
            return new AccountCollection
            {
                new Account("Sales", "4000", "Income", 100m, 120m),
                new Account("Service", "4100", "Income", 50m, 40m),
                new Account("Rent", "6000", "Expense", 30m, 30m),
                new Account("Power", "6100", "Expense", 10m, 12m),
                new Account("Checking", "1000", "Bank", 500m, 0m)
            };
        }

        /// <summary>
        /// Adds one cell per text, so the row has a cell for each column.
        /// </summary>
        private static T WithCells<T>(T row, params string[] texts) where T : Row
        {
            foreach (string text in texts)
            {
                row.Cells.Add(new Cell { Text = text });
            }
            return row;
        }

        /// <summary>
        /// Description and Actual columns; a column header, an auto-expanding income row, a row
        /// listing Rent and a missing account, an auto-expanding expense row and a total.
        /// </summary>
        private static Template MakeTemplate()
        {
            Template template = new Template { Name = "Test", StatementTypes = StatementTypes.IncomeStatement };
            template.Columns.Add(new Column { ColumnType = ColumnType.Description, Name = "C1" });
            // Operand2Name names row R5; the save test checks that this reference survives.
            template.Columns.Add(new Column { ColumnType = ColumnType.Actual, Name = "C2", DateDisplayFormat = "Actual\n[ToDate]", Operand2Name = "R5" });
            template.Rows.Add(WithCells(new Row { Name = "R1", RowType = RowType.ColumnHeader }, "", ""));
            template.Rows.Add(WithCells(new AccountRow { Name = "R2", AutoExpand = true, AccountTypes = { "Income" } }, "", ""));
            // Gone matches no account, so the generated row keeps Rent only.
            template.Rows.Add(WithCells(new AccountRow { Name = "R3", AccountNames = { "Rent", "Gone" } }, "", ""));
            template.Rows.Add(WithCells(new AccountRow { Name = "R4", AutoExpand = true, AccountTypes = { "Expense" } }, "", ""));
            template.Rows.Add(WithCells(new Row { Name = "R5", RowType = RowType.Total }, "Total", ""));
            template.Header.Center = "[CompanyName]\n[StatementType]";
            template.Footer.Right = "Page [Page]";
            return template;
        }

        private static Statement MakeStatement()
        {
            return MakeTemplate().GenerateStatement(MakeAccounts(), new StatementBook());
        }

        private static string[] Describe(Statement statement)
        {
            // One string per row: type, first cell text and the account names joined with +.
            return statement.Rows.Select(row => row.RowType + ":" + row.Cells[0].Text + ":" + string.Join("+", row.AccountNames)).ToArray();
        }

        [Fact]
        public void GenerateStatement_ExpandsAutoRowsAndKeepsListedAccountsThatExist()
        {
            Statement statement = MakeStatement();

            // Rent is listed by a row, so the expense row expands to Power only; Gone does not exist.
            Assert.Equal(new[] { "Sales:Sales", "Service:Service", "Rent:Rent", "Power:Power" },
                statement.Rows.OfType<AccountRow>().Select(row => row.Cells[0].Text + ":" + string.Join("+", row.AccountNames)));
            // Header, Sales, Service, Rent, Power and the total make six rows, each with one cell
            // per column.
            Assert.Equal(6, statement.Rows.Count);
            Assert.All(statement.Rows, row => Assert.Equal(2, row.Cells.Count));
        }

        [Fact]
        public void SaveAsTemplate_LoadsBackWithTheSameRowsColumnsAccountsAndHeaderFooter()
        {
            Statement statement = MakeStatement();
            // A random temporary file, deleted in finally even when an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".qst");
            try
            {
                statement.SaveAsTemplate(file, "Saved");
                Template template = Template.Load(file, StatementTypes.IncomeStatement);
                // Generating again from the loaded template with the same accounts must give the
                // same rows.
                Statement loaded = template.GenerateStatement(MakeAccounts(), new StatementBook());

                Assert.Equal("Saved", template.Name);
                Assert.Equal(Describe(statement), Describe(loaded));
                Assert.Equal(statement.Rows.Select(row => row.Name), loaded.Rows.Select(row => row.Name));
                Assert.Equal(new[] { ColumnType.Description, ColumnType.Actual }, loaded.Columns.Select(column => column.ColumnType).ToArray());
                Assert.Equal(statement.Columns[1].DateDisplayFormat, loaded.Columns[1].DateDisplayFormat);
                Assert.Equal("R5", loaded.Columns[1].Operand2Name);
                Assert.Equal("[CompanyName]\n[StatementType]", loaded.Header.Center);
                Assert.Equal("Page [Page]", loaded.Footer.Right);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void InsertAndRemove_KeepOneCellPerColumnAndRaiseRowRemoved()
        {
            Statement statement = MakeStatement();
            List<int> removed = new List<int>();
            statement.RowRemoved += (sender, e) => removed.Add(e.RowIndex);

            // A NonText row at 1 and an account row at the end make eight rows. Variance at 1 and
            // two blanks at the end make five columns.
            Row inserted = statement.InsertRow(RowType.NonText, 1);
            Row appended = statement.InsertRow(RowType.Account, -1);
            Column variance = statement.InsertColumn(ColumnType.Variance, 1);
            ColumnCollection blanks = statement.InsertColumns(ColumnType.Blank, -1, 2, true);

            Assert.Same(inserted, statement.Rows[1]);
            Assert.IsType<AccountRow>(statement.Rows.Last());
            Assert.Same(appended, statement.Rows.Last());
            Assert.Same(variance, statement.Columns[1]);
            Assert.Equal(new[] { blanks[0], blanks[1] }, statement.Columns.Skip(3));
            // Every new column gets a name distinct from all the others.
            Assert.Equal(statement.Columns.Count, statement.Columns.Select(column => column.Name).Distinct().Count());
            Assert.All(statement.Rows, row => Assert.Equal(5, row.Cells.Count));

            // Indices are given out of order; after removal only Description and Actual remain.
            statement.RemoveColumns(new[] { 4, 1, 3 });
            // RemoveRows raises RowRemoved for 7 before 1, and RemoveRow(0, true) raises none, so
            // removed ends as 7, 1.
            statement.RemoveRows(new[] { 1, statement.Rows.Count - 1 });
            statement.RemoveRow(0, true);

            Assert.Equal(new[] { ColumnType.Description, ColumnType.Actual }, statement.Columns.Select(column => column.ColumnType).ToArray());
            Assert.All(statement.Rows, row => Assert.Equal(2, row.Cells.Count));
            Assert.Equal(new[] { 7, 1 }, removed);
            Assert.Equal(5, statement.Rows.Count);
        }

        [Fact]
        public void MovingAColumn_KeepsItsCells()
        {
            Statement statement = MakeStatement();
            Column description = statement.Columns[0];

            // The removed Column object still carries its cells, so reinserting it at 1 puts the
            // descriptions in the second column.
            statement.RemoveColumn(0);
            statement.InsertColumn(description, 1, true);

            Assert.Equal(new[] { "Sales", "Service", "Rent", "Power" },
                statement.Rows.OfType<AccountRow>().Select(row => row.Cells[1].Text));
        }

        [Fact]
        public void InsertableColumnTypes_OfferTheDescriptionColumnOnlyWhileThereIsNone()
        {
            Statement statement = MakeStatement();
            int changes = 0;
            statement.InsertableColumnListChanged += (sender, e) => changes++;

            // Removing the description column changes the list once, adding Budget does not, and
            // turning column 1 into Description changes it again.
            Assert.DoesNotContain(ColumnType.Description, statement.InsertableColumnTypes);
            statement.RemoveColumn(0);
            Assert.Contains(ColumnType.AccountNames, statement.InsertableColumnTypes);
            Assert.Equal(1, changes);
            statement.InsertColumn(ColumnType.Budget, -1);
            Assert.Equal(1, changes);
            statement.UpdateColumnType(ColumnType.Description, 1, true);
            Assert.DoesNotContain(ColumnType.Description, statement.InsertableColumnTypes);
            Assert.Equal(2, changes);
        }

        [Fact]
        public void AddAccountsToRow_MovesAccountsAndRemovesTheRowLeftEmpty()
        {
            Statement statement = MakeStatement();
            List<int> removed = new List<int>();
            statement.RowRemoved += (sender, e) => removed.Add(e.RowIndex);
            AccountRow rentRow = (AccountRow) statement.Rows[3];

            // Power leaves its own row at index 4 for Rent's row; the row left empty is removed
            // and reported with index 4.
            statement.AddAccountsToRow(new AccountCollection { statement.Accounts["Power"] }, rentRow);
            // AccountToRow is read after remapping, when Power points to row 3.
            statement.MapAccountsToRows();

            Assert.Equal(new[] { "Rent", "Power" }, rentRow.AccountNames);
            Assert.Equal(new[] { 4 }, removed);
            Assert.Equal(3, statement.AccountToRow["Power"]);
            Assert.Equal(5, statement.Rows.Count);
        }

        [Fact]
        public void RollupRows_ThenSplitOutRows_GivesBackTheRows()
        {
            Statement statement = MakeStatement();
            string[] before = Describe(statement);

            // Rows 1 and 2 merge into row 1, which holds both accounts, leaving one row fewer.
            statement.RollupRows(new[] { 1, 2 });
            Assert.Equal(new[] { "Sales", "Service" }, statement.Rows[1].AccountNames);
            Assert.Equal(5, statement.Rows.Count);

            Collection<string> split = new Collection<string>();
            // Splitting gives back the rows as they were before and collects the account names it
            // split off.
            statement.SplitOutRows(2, split);

            Assert.Equal(before, Describe(statement));
            Assert.Equal(new[] { "Service" }, split);
        }

        [Fact]
        public void RemoveAccounts_TakesTheAccountsOutOfTheirRowsAndKeepsTheRows()
        {
            Statement statement = MakeStatement();

            // The accounts leave their rows but the rows stay, so Rent's row at index 3 ends up
            // empty.
            statement.RemoveAccounts(new Collection<string> { "Rent", "Power" });
            statement.MapAccountsToRows();

            Assert.Equal(6, statement.Rows.Count);
            Assert.Empty(statement.Rows[3].AccountNames);
            // After remapping, removed accounts are absent from AccountToRow while the others
            // remain.
            Assert.False(statement.AccountToRow.ContainsKey("Power"));
            Assert.True(statement.AccountToRow.ContainsKey("Sales"));
        }
    }
}
