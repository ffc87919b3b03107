/*
 * Tests how a Statement builds and keeps its Excel-style formulas, header texts and amounts as
 * rows and columns change. Also tests the rules that map style names to their underline and cash
 * variants. NewStatement builds a small statement in which row index n is spreadsheet row n+1 and
 * the Actual column is B, so account row 1 is B2. Each account gets its balance plus twice that as
 * a second figure, which lands in a Budget column once one is added. DesignText holds the computed
 * value, formatted as N2 in the current culture.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using StatementModel;
using StatementModel.Properties;
using Xunit;

namespace PrireTro.Tests
{
    public class StatementFormulasAndStylesTests
    {
        public StatementFormulasAndStylesTests()
        {
            TestFolders.UseTemporaryUserFolders();
        }

        /// <summary>
        /// A statement with a description column (A) and an Actual column (B), a column-header row
        /// and one account row per account given (name, balance, reverse sign), dated the first
        /// quarter of 2024 in a fiscal year starting in April.
        /// </summary>
        private static Statement NewStatement(params Tuple<string, decimal, bool>[] accounts)
        {
            Statement statement = new Statement { DateRange = new DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31)) };
            // Adding the statement to a book whose fiscal year starts in April gives the date
            // codes the client info they use for fiscal years.
            new StatementBook { ClientInfo = new ClientInfo { FirstMonthFiscalYear = Month.April } }.AddStatement(statement);
            statement.InsertColumn(ColumnType.Description, -1);
            statement.InsertColumn(ColumnType.Actual, -1);
            statement.InsertRow(RowType.ColumnHeader, -1);
            foreach (Tuple<string, decimal, bool> account in accounts)
            {
                statement.Accounts.Add(new Account(account.Item1, string.Empty, "Expense", account.Item2, account.Item2 * 2));
                AccountRow row = (AccountRow) statement.InsertRow(RowType.Account, -1);
                row.ReverseSign = account.Item3;
                // Each account row gets exactly its own account, looked up by name among the
                // accounts just added.
                statement.AddAccountsToRow(new AccountCollection { statement.Accounts[account.Item1] }, row);
            }
            return statement;
        }

        private static Tuple<string, decimal, bool> Acct(string name, decimal balance, bool reverseSign = false)
        {
            return Tuple.Create(name, balance, reverseSign);
        }

        /// <summary>
        /// Formats the same way DesignText does, so expectations hold under whatever culture the
        /// tests run in.
        /// </summary>
        private static string Number(decimal value)
        {
            return value.ToString("N2", CultureInfo.CurrentCulture);
        }

        [Fact]
        public void ColumnHeaderShowsTheColumnsRangeInItsDisplayFormat()
        {
            Statement statement = NewStatement();
            Column column = statement.Columns[1];
            Cell header = statement.Rows[0].Cells[1];
            string shortDate = DateFunctions.GetDefaultDateFormat();

            // The statement ends March 2024 and fiscal years start in April. Year to date one year
            // back is therefore April 2022 to March 2023, labelled fiscal year 2023 by its end.
            column.DateInfo = new DateInfo { PeriodKind = PeriodKind.YearToDate, YearsBefore = 1 };
            column.DateDisplayFormat = "[FromDate] to [ToDate] FY[FiscalYear]";
            statement.UpdateColumnHeader(column, 1, true);
            Assert.Equal(new DateTime(2022, 4, 1).ToString(shortDate) + " to " + new DateTime(2023, 3, 31).ToString(shortDate) + " FY2023", header.Text);
            // The header cell shows the same text in the design view and the normal view.
            Assert.Equal(header.Text, header.DesignText);

            column.DateDisplayFormat = "[Month] [Year]";
            statement.UpdateColumnHeader(column, 1, true);
            // [Month] and [Year] take the end of the column's range: March 2023.
            Assert.Equal(new DateTime(2023, 3, 31).ToString("MMMM") + " 2023", header.Text);
            Assert.Equal("2023", statement.GetHeaderFieldCodesAndValues(column)["[Year]"]);
        }

        [Fact]
        public void TotalRowFormulaFollowsRowsInsertedAndDeletedAboveIt()
        {
            Statement statement = NewStatement(Acct("Rent", 100m), Acct("Wages", 250m));
            Row total = statement.InsertRow(RowType.GroupTotal, -1);
            // The group total appended after Rent (B2) and Wages (B3) sums the account rows above
            // it.
            Assert.Equal("=SUM(B2:B3)", total.Cells[1].Text);

            statement.InsertRow(RowType.PrimaryCaption, 1);
            // A caption inserted at index 1 pushes the accounts down to B3 and B4, and the formula
            // shifts with them.
            Assert.Equal("=SUM(B3:B4)", total.Cells[1].Text);

            statement.Accounts.Add(new Account("Power", string.Empty, "Expense", 50m, 0m));
            AccountRow power = (AccountRow) statement.InsertRow(RowType.Account, 4);
            statement.AddAccountsToRow(new AccountCollection { statement.Accounts["Power"] }, power);
            // An account row inserted at index 4, just under Wages, widens the range, giving 100 +
            // 250 + 50 = 400.
            Assert.Equal("=SUM(B3:B5)", total.Cells[1].Text);
            Assert.Equal(Number(400m), total.Cells[1].DesignText);

            // Index 2 is now Rent; removing it shrinks the range and leaves 250 + 50 = 300.
            statement.RemoveRow(2);
            Assert.Equal("=SUM(B3:B4)", total.Cells[1].Text);
            Assert.Equal(Number(300m), total.Cells[1].DesignText);
        }

        [Fact]
        public void TotalOfTotalsTakesLowerTotalsAndSubtractsThoseOfOtherSign()
        {
            // Sales (shown reversed) less rent: each group total, then the net of both groups.
            Statement statement = NewStatement(Acct("Sales", -900m, true));
            Row income = statement.InsertRow(RowType.GroupTotal, -1);
            income.ReverseSign = true;
            statement.Accounts.Add(new Account("Rent", string.Empty, "Expense", 300m, 0m));
            AccountRow rent = (AccountRow) statement.InsertRow(RowType.Account, -1);
            statement.AddAccountsToRow(new AccountCollection { statement.Accounts["Rent"] }, rent);
            statement.InsertRow(RowType.GroupTotal, -1);
            Row net = statement.InsertRow(RowType.Total, -1);
            net.ReverseSign = true;
            // The rows are header, Sales B2, income total B3, Rent B4, expense total B5 and net
            // B6. Column 1 is recalculated before the checks.
            statement.UpdateAllBalanceFields(1, true);

            Assert.Equal("=B2", income.Cells[1].Text);
            // The net total takes the two group totals and subtracts the expense one. Reversed
            // Sales shows 900, less 300 rent, gives 600.
            Assert.Equal("=B3-B5", net.Cells[1].Text);
            Assert.Equal(Number(600m), net.Cells[1].DesignText);
        }

        [Fact]
        public void AccountAmountsAreTheAccountsFiguresWithTheRowsSign()
        {
            Statement statement = NewStatement(Acct("Rent", 100m), Acct("Sales", -900m, true));
            statement.InsertColumn(ColumnType.Budget, -1);
            statement.Accounts.Add(new Account("Power", string.Empty, "Expense", 50m, 70m));
            // Power joins Rent's row, so that row shows both accounts' figures added: 100 + 50
            // actual and 200 + 70 budget.
            statement.AddAccountsToRow(new AccountCollection { statement.Accounts["Power"] }, (AccountRow) statement.Rows[1]);

            Assert.Equal(new[] { "150.00", "270.00" }, statement.Rows[1].Cells.Skip(1).Select(cell => cell.Text));
            // Sales is reversed, so its -900 and -1800 show as positive figures.
            Assert.Equal(new[] { "900.00", "1800.00" }, statement.Rows[2].Cells.Skip(1).Select(cell => cell.Text));
            Assert.Equal(Number(900m), statement.Rows[2].Cells[1].DesignText);
        }

        [Fact]
        public void FormulaColumnsReferToTheAmountColumnsBeforeThemAndTheFormulaRow()
        {
            Statement statement = NewStatement(Acct("Rent", 100m), Acct("Wages", 300m));
            Row total = statement.InsertRow(RowType.Total, -1);
            statement.InsertColumn(ColumnType.Budget, -1);
            statement.InsertColumn(ColumnType.Variance, -1);
            // Columns are now A description, B actual, C budget, D variance and E budget
            // percentage. The accounts are rows 2 and 3 and the total is row 4.
            statement.InsertColumn(ColumnType.BudgetPercentage, -1);

            // Variance is actual less budget on the same row.
            Assert.Equal("=B2-C2", statement.Rows[1].Cells[3].Text);
            Assert.Equal("=ROUND(B3/C3*100,2)", statement.Rows[2].Cells[4].Text);
            // The total's variance is 400 actual less 800 budget.
            Assert.Equal(Number(-400m), total.Cells[3].DesignText);

            // After ChangeColumnFormulaRow(4, 3), column 4 divides by the cell in row index 3,
            // which is spreadsheet row 4. Rent's budget of 200 over the total budget of 800 gives
            // 25.
            statement.ChangeColumnFormulaRow(4, 3);
            Assert.Equal("=ROUND(C2/C4*100,2)", statement.Rows[1].Cells[4].Text);
            Assert.Equal(Number(25m), statement.Rows[1].Cells[4].DesignText);
            // Changing the formula row leaves the variance column's header text as it was.
            Assert.Equal("Variance", statement.Rows[0].Cells[3].Text);
        }

        [Fact]
        public void ChangesAllFormulasAcceptsOnlyFormulasOfTheModelsShapesInsideTheStatement()
        {
            Statement statement = NewStatement(Acct("Rent", 100m), Acct("Wages", 300m));
            statement.InsertRow(RowType.Total, -1);
            FormulaType type;

            // Formulas are checked as if entered in column 1, row 3. Case and spaces do not
            // matter, and a plain sum of cells counts as a Total formula.
            Assert.True(statement.ChangesAllFormulas("=b2 + b3", 1, 3, out type));
            Assert.Equal(FormulaType.Total, type);
            Assert.True(statement.ChangesAllFormulas("=ROUND(B2/B3*100,2)", 1, 3, out type));
            Assert.Equal(FormulaType.Percent, type);
            // An unbalanced parenthesis is refused and leaves the type as None.
            Assert.False(statement.ChangesAllFormulas("=SUM(B2:B3", 1, 3, out type));
            Assert.Equal(FormulaType.None, type);
            // A multiplication, a percent form with extra terms and a cell outside the statement
            // are all refused.
            Assert.False(statement.ChangesAllFormulas("=B2*B3", 1, 3, out type));
            Assert.False(statement.ChangesAllFormulas("=ROUND(B2-B3/B3*100,2)", 1, 3, out type));
            Assert.False(statement.ChangesAllFormulas("=B2+Z9", 1, 3, out type));
            // B4 is the total row's own cell, and a range reaching it is refused as well.
            Assert.False(statement.ChangesAllFormulas("=SUM(B2:B4)", 1, 3, out type));
        }

        [Fact]
        public void AppliedFormulaFollowsItsCellsUntilOneIsRemoved()
        {
            Statement statement = NewStatement(Acct("Rent", 100m), Acct("Wages", 300m));
            Row total = statement.InsertRow(RowType.Total, -1);
            // The entered formula makes the total follow Wages alone.
            statement.UpdateFromFormula("=b3", 1, 3);
            Assert.Equal(Number(300m), total.Cells[1].DesignText);

            statement.InsertRow(RowType.NonText, 1);
            // A row inserted above moves Wages to B4, and the formula follows it.
            Assert.Equal("=B4", total.Cells[1].Text);

            // Index 3 is now Wages. Once it is removed the total reads =B3 and shows Rent's 100.
            statement.RemoveRow(3);
            Assert.Equal("=B3", total.Cells[1].Text);
            Assert.Equal(Number(100m), total.Cells[1].DesignText);
        }

        [Fact]
        public void StyleNameRulesSwitchBetweenVariantsOfAStyleThatHasThem()
        {
            // A style with variants lists all of them: plain, underline U and double underline DU,
            // each with and without the cash C. Percent styles have no cash variants.
            Assert.Equal(new[] { "Amounts", "AmountsC", "AmountsU", "AmountsUC", "AmountsDU", "AmountsDUC" },
                Statement.GetRelatedStyles(StyleResources.StyleAmountsU));
            Assert.Equal(new[] { "Percent", "PercentU", "PercentDU" }, Statement.GetRelatedStyles(StyleResources.StylePercent));
            // The cash switch adds or drops the trailing C; a style with no cash variant gives an
            // empty string.
            Assert.Equal("AmountsUC", Statement.GetCashRelatedStyle("AmountsU"));
            Assert.Equal("TotalAmountsDU", Statement.GetCashRelatedStyle("TotalAmountsDUC"));
            Assert.Equal(string.Empty, Statement.GetCashRelatedStyle(StyleResources.StylePercentU));
            // The underline switches move between none, U and DU while keeping the base name and
            // any C.
            Assert.Equal("TotalAmountsU", Statement.SwitchStyleToUnderline(StyleResources.StyleTotalAmountsDU));
            Assert.Equal("AmountsDUC", Statement.SwitchStyleToDoubleUnderline(StyleResources.StyleAmountsC));
            Assert.Equal("GroupTotalPercent", Statement.SwitchStyleToNoUnderline(StyleResources.StyleGroupTotalPercentU));

            // A style without variants is its own only relative, and every switch returns it
            // unchanged.
            string label = StyleResources.StyleTotalLabel;
            Assert.Equal(new[] { label }, Statement.GetRelatedStyles(label));
            Assert.Equal(string.Empty, Statement.GetCashRelatedStyle(label));
            Assert.Equal(label, Statement.SwitchStyleToUnderline(label));
            Assert.Equal(label, Statement.SwitchStyleToDoubleUnderline(label));
            Assert.Equal(label, Statement.SwitchStyleToNoUnderline(label));
        }

        [Fact]
        public void DefaultStylesheetHoldsEveryStyleNameAndEveryVariantTheRulesGive()
        {
            Stylesheet sheet = Stylesheet.Load(Path.Combine(FilePath.DefaultStyleSheetFolder, "Default.qss"));
            Collection<string> names = new Collection<string>(sheet.Styles.Select(style => style.Name).ToList());
            // Reads every static string property of StyleResources by reflection, so any style
            // name added there is covered without changing the test.
            foreach (string name in typeof(StyleResources).GetProperties().Select(property => (string) property.GetValue(null)))
            {
                foreach (string related in Statement.GetRelatedStyles(name))
                {
                    Assert.Contains(related, names);
                    // Empty is allowed, since styles without a cash variant return it.
                    Assert.Contains(Statement.GetCashRelatedStyle(related), names.Concat(new[] { string.Empty }));
                }
            }
            Assert.Equal(IswUnderlineStyle.iswUnderlineStyleDoubleAccounting,
                sheet.Styles.Single(style => style.Name == StyleResources.StyleTotalAmountsDU).Font.UnderlineIswStyle);
        }

        [Fact]
        public void AddTemplateRefusesANameOrFileAlreadyRegistered()
        {
            CustomTemplateFileAccess access = new CustomTemplateFileAccess();
            // A fresh GUID in the name keeps the registration unique across test runs.
            string name = "Monthly " + Guid.NewGuid().ToString("N");

            Assert.True(access.AddTemplate("Income", name + ".isx", name, string.Empty, StatementTypes.IncomeStatement));
            // A new access object still refuses the name, so registrations outlive the instance
            // that added them.
            Assert.False(new CustomTemplateFileAccess().AddTemplate("Income", "other.isx", name, string.Empty, StatementTypes.IncomeStatement));
            // The same file under a different name is refused too.
            Assert.False(access.AddTemplate("Income", name + ".isx", "Other " + name, string.Empty, StatementTypes.IncomeStatement));
            // Registrations are written to CustomTemplates.xml in the custom template folder.
            Assert.True(File.Exists(Path.Combine(FilePath.CustomTemplateFolderLocation(false), "CustomTemplates.xml")));
        }
    }
}
