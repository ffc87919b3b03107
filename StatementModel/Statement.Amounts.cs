using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quatalor.Common;
using Quatalor.Common.QBAccess;

namespace StatementModel
{
    public partial class Statement
    {
        /// <summary>A percent formula: "=ROUND(numerator/denominator*100,2)".</summary>
        private static readonly Regex _percentPattern = new Regex(@"^=ROUND\((.+)/([A-Z]+)(\d+)\*100,2\)$");

        /// <summary>One signed term of a sum: a cell ("C4") or a range total ("SUM(C3:C8)").</summary>
        private static readonly Regex _termPattern = new Regex(@"\G([+-])?(?:SUM\(([A-Z]+)(\d+):([A-Z]+)(\d+)\)|([A-Z]+)(\d+))");

        /// <summary>The text the model last wrote into each cell it fills (amounts and formulas).</summary>
        private readonly Dictionary<Cell, string> _modelTexts = new Dictionary<Cell, string>();

        /// <summary>Formulas the user gave cells in place of the statement's own.</summary>
        private readonly Dictionary<Cell, Formula> _customFormulas = new Dictionary<Cell, Formula>();

        /// <summary>Amounts are shown in this unit (1: as they are, 1000: in thousands).</summary>
        private int _amountUnit = 1;

        /// <summary>
        /// Sets the column's cell in every column-header row: an amount column shows its date
        /// range formatted by its display format (an amount column without one is given the
        /// default format first), any other column its type's caption.
        /// </summary>
        public void UpdateColumnHeader(Column column, int index, bool updateDesignText)
        {
            string text;
            if (IsAmountColumn(column.ColumnType))
            {
                if (string.IsNullOrEmpty(column.DateDisplayFormat))
                {
                    column.DateDisplayFormat = DefaultDateDisplayFormat(column.ColumnType);
                }
                text = new DateDisplay(column.DateDisplayFormat, FirstMonthFiscalYear).FormatRange(GetColumnDateRange(column));
            }
            else
            {
                text = GetColumnCaption(column.ColumnType);
            }

            foreach (Row row in Rows.FindRowsOfType(RowType.ColumnHeader))
            {
                if (index < row.Cells.Count)
                {
                    row.Cells[index].Text = text;
                    if (updateDesignText)
                    {
                        row.Cells[index].DesignText = text;
                    }
                }
            }
        }

        /// <summary>
        /// Each column's date range (null for a column without dates, and for all when the
        /// statement has no range), in column order.
        /// </summary>
        public Collection<DateRange> GetColumnDateRanges()
        {
            return new Collection<DateRange>(Columns.Select(column =>
                IsAmountColumn(column.ColumnType) ? GetColumnDateRange(column) : null).ToList());
        }

        /// <summary>
        /// The date field codes a column header format may use, each with its value for
        /// <paramref name="column"/> (the code itself while the statement has no date range).
        /// </summary>
        public Dictionary<string, string> GetHeaderFieldCodesAndValues(Column column)
        {
            return new DateDisplay(column.DateDisplayFormat, FirstMonthFiscalYear).GetFieldValues(GetColumnDateRange(column));
        }

        /// <summary>
        /// Replaces <paramref name="fieldCode"/> in <paramref name="text"/> with the display name
        /// of the statement's type.
        /// </summary>
        public string ReplaceStatementTypeFields(string text, string fieldCode)
        {
            string name;
            switch (StatementTypes)
            {
                case StatementTypes.BalanceSheet:
                    name = "Balance Sheet";
                    break;
                case StatementTypes.BudgetToActual:
                    name = "Budget to Actual";
                    break;
                case StatementTypes.CashFlow:
                    name = "Statement of Cash Flows";
                    break;
                case StatementTypes.RetainedEarningsStatement:
                    name = "Statement of Retained Earnings";
                    break;
                default:
                    name = "Income Statement";
                    break;
            }
            return text.Replace(fieldCode, name);
        }

        /// <summary>
        /// Fills the account rows' amount cells from the accounts, gives the total rows and the
        /// formula columns their formulas, and with <paramref name="updateDesignText"/> shows the
        /// amounts and the formulas' values. Amounts are shown in units of <paramref name="unit"/>.
        /// </summary>
        public void UpdateAllBalanceFields(int unit, bool updateDesignText)
        {
            _amountUnit = unit > 0 ? unit : 1;
            RefreshCells(updateDesignText);
        }

        /// <summary>
        /// Recalculates the whole statement after its date range or accounts changed: every column
        /// header, then the amounts and formulas (see <see cref="UpdateAllBalanceFields"/>).
        /// </summary>
        public void Recalculate(int unit, bool updateDesignText)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                UpdateColumnHeader(Columns[i], i, updateDesignText);
            }
            UpdateAllBalanceFields(unit, updateDesignText);
        }

        /// <summary>
        /// Makes the row at <paramref name="rowIndex"/> the one the percent column at
        /// <paramref name="columnIndex"/> divides by; -1 clears it.
        /// </summary>
        public void ChangeColumnFormulaRow(int columnIndex, int rowIndex)
        {
            Columns[columnIndex].Operand2Name = rowIndex >= 0 && rowIndex < Rows.Count ? Rows[rowIndex].Name : string.Empty;
            RefreshCells(true);
        }

        /// <summary>
        /// Whether <paramref name="text"/> is a formula the statement understands for the cell at
        /// <paramref name="columnIndex"/>, <paramref name="rowIndex"/>: a sum of cells ("=SUM(C3:C8)",
        /// "=C5+C9-C12"), a difference ("=C4-D4") or a percentage ("=ROUND(C4/D4*100,2)") of cells
        /// of the statement other than the cell itself. <paramref name="formulaType"/> gives its kind.
        /// </summary>
        public bool ChangesAllFormulas(string text, int columnIndex, int rowIndex, out FormulaType formulaType)
        {
            Formula formula = ParseFormula(text);
            formulaType = formula == null ? FormulaType.None : formula.Type;
            return formula != null && !RefersTo(formula, rowIndex, columnIndex);
        }

        /// <summary>
        /// Gives the cell at <paramref name="columnIndex"/>, <paramref name="rowIndex"/> the formula
        /// <paramref name="text"/> (one that <see cref="ChangesAllFormulas"/> accepts). A formula other
        /// than the cell's own keeps referring to the same cells when rows or columns move, until a
        /// reference is removed.
        /// </summary>
        public void UpdateFromFormula(string text, int columnIndex, int rowIndex)
        {
            Formula formula = ParseFormula(text);
            if (formula != null)
            {
                SetCustomFormula(rowIndex, columnIndex, formula);
                RefreshCells(true);
            }
        }

        /// <summary>
        /// Keeps <paramref name="formula"/> as the user's formula of the cell, unless it is the one
        /// the statement itself gives the cell: then the cell follows the statement's own again.
        /// </summary>
        private void SetCustomFormula(int rowIndex, int columnIndex, Formula formula)
        {
            Cell cell = Rows[rowIndex].Cells[columnIndex];
            Formula own = GetDefaultFormula(rowIndex, columnIndex);
            if (own != null && RenderFormula(own) == RenderFormula(formula))
            {
                _customFormulas.Remove(cell);
            }
            else
            {
                _customFormulas[cell] = formula;
            }
        }

        /// <summary>
        /// Rebuilds the account amounts and every total-row and formula-column formula, so they
        /// refer to the rows and columns where they are now.
        /// </summary>
        internal void RefreshFormulas()
        {
            RefreshCells(true);
        }

        private Month FirstMonthFiscalYear
        {
            get
            {
                return StatementBook != null && StatementBook.ClientInfo != null
                    ? StatementBook.ClientInfo.FirstMonthFiscalYear : Month.January;
            }
        }

        /// <summary>Columns whose cells hold amounts (and whose headers show dates).</summary>
        private static bool IsAmountColumn(ColumnType type)
        {
            return IsAccountColumn(type) || type == ColumnType.BudgetYearToDatePrior || type == ColumnType.BudgetYearToDateYearly
                || type == ColumnType.BudgetActualActualYearly || type == ColumnType.BudgetActualActualYearToDateYearly;
        }

        /// <summary>Columns whose account-row cells are filled from the accounts.</summary>
        private static bool IsAccountColumn(ColumnType type)
        {
            return type == ColumnType.Actual || type == ColumnType.QuickBooksData || type == ColumnType.Budget;
        }

        /// <summary>A row's place in the total hierarchy: 0 for accounts, 1 to 4 for totals, -1 for rows without amounts.</summary>
        private static int TotalLevel(RowType type)
        {
            switch (type)
            {
                case RowType.Account:
                    return 0;
                case RowType.GroupSubtotal:
                    return 1;
                case RowType.GroupTotal:
                    return 2;
                case RowType.Subtotal:
                    return 3;
                case RowType.Total:
                    return 4;
                default:
                    return -1;
            }
        }

        private string DefaultDateDisplayFormat(ColumnType type)
        {
            string dates = StatementTypes == StatementTypes.BalanceSheet ? DateFunctions.ToDateFieldCode
                : DateFunctions.FromDateFieldCode + " - " + DateFunctions.ToDateFieldCode;
            return type == ColumnType.Actual || type == ColumnType.Budget ? GetColumnCaption(type) + "\n" + dates : dates;
        }

        private static string GetColumnCaption(ColumnType type)
        {
            switch (type)
            {
                case ColumnType.AccountNumber:
                    return "Account No.";
                case ColumnType.Actual:
                    return "Actual";
                case ColumnType.Budget:
                    return "Budget";
                case ColumnType.Variance:
                case ColumnType.VarianceBudgetActual:
                case ColumnType.VariancePriorActual:
                case ColumnType.YearlyVarianceBudgetActual:
                case ColumnType.YearlyVariancePriorActual:
                    return "Variance";
                case ColumnType.VariancePercentage:
                    return "% Variance";
                case ColumnType.BudgetPercentage:
                case ColumnType.BudgetPercentOfBudget:
                    return "% of Budget";
                case ColumnType.PercentOfTheWhole:
                    return "% of Total";
                case ColumnType.GrandTotal:
                    return "Total";
                case ColumnType.SummaryTotal:
                    return "Subtotal";
                default:
                    return string.Empty;
            }
        }

        private DateRange GetColumnDateRange(Column column)
        {
            return DateRange == null ? null : (column.DateInfo ?? new DateInfo()).GetDateRange(DateRange, FirstMonthFiscalYear);
        }

        /// <summary>
        /// Writes the account amounts, the account numbers and the formulas (a user's formula where
        /// it still refers to cells of the statement, else the statement's own); clears what the
        /// model wrote before into cells that no longer take it; with <paramref name="updateDesignText"/>
        /// shows the values.
        /// </summary>
        private void RefreshCells(bool updateDesignText)
        {
            Dictionary<Cell, string> written = new Dictionary<Cell, string>();
            HashSet<Cell> numberCells = new HashSet<Cell>();
            for (int rowIndex = 0; rowIndex < Rows.Count; rowIndex++)
            {
                Row row = Rows[rowIndex];
                for (int columnIndex = 0; columnIndex < Columns.Count && columnIndex < row.Cells.Count; columnIndex++)
                {
                    Cell cell = row.Cells[columnIndex];
                    string text;
                    if (row.RowType == RowType.Account && IsAccountColumn(Columns[columnIndex].ColumnType))
                    {
                        decimal? amount = GetAccountAmount(row, Columns[columnIndex]);
                        text = amount.HasValue ? amount.Value.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
                    }
                    else if (row.RowType == RowType.Account && Columns[columnIndex].ColumnType == ColumnType.AccountNumber)
                    {
                        // The numbers of the row's accounts, shown as they are.
                        text = string.Join(", ", row.AccountNames.Where(name => Accounts != null && Accounts.Contains(name)).Select(name => Accounts[name].Number));
                        numberCells.Add(cell);
                    }
                    else
                    {
                        Formula formula = GetDefaultFormula(rowIndex, columnIndex);
                        Formula custom;
                        string customText = null;
                        // A user's formula is kept while it cannot be shown, for an undo that brings its cells back.
                        if (formula != null && _customFormulas.TryGetValue(cell, out custom))
                        {
                            customText = RenderFormula(custom);
                        }
                        text = customText ?? (formula == null ? null : RenderFormula(formula));
                    }

                    string previous;
                    if (text != null)
                    {
                        cell.Text = text;
                        written[cell] = text;
                    }
                    else if (_modelTexts.TryGetValue(cell, out previous) && cell.Text == previous)
                    {
                        cell.Text = cell.DesignText = string.Empty;
                    }
                }
            }

            _modelTexts.Clear();
            Dictionary<Cell, decimal?> values = new Dictionary<Cell, decimal?>();
            foreach (KeyValuePair<Cell, string> entry in written)
            {
                _modelTexts.Add(entry.Key, entry.Value);
                if (updateDesignText)
                {
                    decimal? value = entry.Value.Length == 0 ? null : GetCellValue(entry.Key, values);
                    entry.Key.DesignText = numberCells.Contains(entry.Key) ? entry.Value
                        : value.HasValue ? value.Value.ToString("N2", CultureInfo.CurrentCulture) : string.Empty;
                }
            }
        }

        /// <summary>
        /// The sum of the row's accounts' balances (budget figures in a Budget column), negated for
        /// a row with ReverseSign, in the amount unit; null when none of its accounts is known.
        /// </summary>
        private decimal? GetAccountAmount(Row row, Column column)
        {
            decimal? sum = null;
            foreach (string name in row.AccountNames ?? new Collection<string>())
            {
                Account account = Accounts == null ? null : Accounts[name];
                if (account != null)
                {
                    sum = (sum ?? 0m) + (column.ColumnType == ColumnType.Budget ? account.Budget : account.Balance);
                }
            }
            return sum.HasValue ? Math.Round((row.ReverseSign ? -sum.Value : sum.Value) / _amountUnit, 2) : (decimal?) null;
        }

        /// <summary>
        /// The formula the statement itself gives a cell, or null when the cell takes none: in a
        /// total row of an amount column the total of the rows it covers; in an amount row of a
        /// formula column the variance, percentage or sum of the amount columns before it.
        /// </summary>
        private Formula GetDefaultFormula(int rowIndex, int columnIndex)
        {
            Row row = Rows[rowIndex];
            Column column = Columns[columnIndex];
            int level = TotalLevel(row.RowType);
            if (level < 0)
            {
                return null;
            }
            if (IsAmountColumn(column.ColumnType))
            {
                return level == 0 ? null : GetTotalFormula(rowIndex, column);
            }

            // The two nearest amount columns before this one: first (further left) and second.
            List<Column> operands = Columns.Take(columnIndex).Where(c => IsAmountColumn(c.ColumnType)).ToList();
            Column second = operands.LastOrDefault();
            Column first = operands.Count > 1 ? operands[operands.Count - 2] : null;
            Formula formula = new Formula();
            switch (column.ColumnType)
            {
                case ColumnType.Variance:
                case ColumnType.VarianceBudgetActual:
                case ColumnType.VariancePriorActual:
                case ColumnType.YearlyVarianceBudgetActual:
                case ColumnType.YearlyVariancePriorActual:
                case ColumnType.VariancePercentage:
                    if (first == null)
                    {
                        return null;
                    }
                    formula.Terms.Add(new Term(row, first, false));
                    formula.Terms.Add(new Term(row, second, true));
                    formula.Type = FormulaType.Variance;
                    if (column.ColumnType == ColumnType.VariancePercentage)
                    {
                        formula.Type = FormulaType.Percent;
                        formula.Denominator = new CellRef(row, second);
                    }
                    return formula;
                case ColumnType.BudgetPercentage:
                case ColumnType.BudgetPercentOfBudget:
                case ColumnType.PercentOfTheWhole:
                    // Divided by the column's formula row when it has one, else by the amount column before.
                    Row formulaRow = string.IsNullOrEmpty(column.Operand2Name) ? null : Rows[column.Operand2Name];
                    if (second == null || (formulaRow == null && first == null))
                    {
                        return null;
                    }
                    formula.Type = FormulaType.Percent;
                    formula.Terms.Add(new Term(row, formulaRow == null ? first : second, false));
                    formula.Denominator = new CellRef(formulaRow ?? row, second);
                    return formula;
                case ColumnType.GrandTotal:
                case ColumnType.SummaryTotal:
                    // A summary total adds the amount columns since the previous total column.
                    int start = column.ColumnType == ColumnType.GrandTotal ? 0 : Columns.Take(columnIndex).ToList()
                        .FindLastIndex(c => c.ColumnType == ColumnType.GrandTotal || c.ColumnType == ColumnType.SummaryTotal) + 1;
                    formula.Type = FormulaType.Total;
                    foreach (Column operand in Columns.Skip(start).Take(columnIndex - start).Where(c => IsAmountColumn(c.ColumnType)))
                    {
                        formula.Terms.Add(new Term(row, operand, false));
                    }
                    return formula.Terms.Count == 0 ? null : formula;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The total of a total row in an amount column. Going up from the row it takes each
        /// amount row of a lower level not yet covered by a total it already took, and stops at a
        /// total of its own level or higher. A term is subtracted when its sign is shown reversed
        /// and the total's is not, or the other way round. Account rows alone, all added, are
        /// summed as one range.
        /// </summary>
        private Formula GetTotalFormula(int rowIndex, Column column)
        {
            Row total = Rows[rowIndex];
            int level = TotalLevel(total.RowType);
            int coveredLevel = 0;
            List<Row> rows = new List<Row>();
            for (int i = rowIndex - 1; i >= 0; i--)
            {
                int rowLevel = TotalLevel(Rows[i].RowType);
                if (rowLevel >= level)
                {
                    break;
                }
                if (rowLevel >= coveredLevel)
                {
                    rows.Insert(0, Rows[i]);
                    coveredLevel = rowLevel;
                }
            }
            if (rows.Count == 0)
            {
                return null;
            }

            Formula formula = new Formula { Type = FormulaType.Total };
            if (rows.Count > 1 && coveredLevel == 0 && rows.All(row => row.ReverseSign == total.ReverseSign))
            {
                formula.Terms.Add(new Term(rows[0], column, false) { To = new CellRef(rows[rows.Count - 1], column) });
            }
            else
            {
                formula.Terms.AddRange(rows.Select(row => new Term(row, column, row.ReverseSign != total.ReverseSign)));
            }
            return formula;
        }

        /// <summary>
        /// The formula in A1 notation, or null when it refers to a row or column no longer in the statement.
        /// </summary>
        private string RenderFormula(Formula formula)
        {
            StringBuilder terms = new StringBuilder();
            foreach (Term term in formula.Terms)
            {
                string from = RenderReference(term.From);
                string to = term.To == null ? string.Empty : RenderReference(term.To);
                if (from == null || to == null)
                {
                    return null;
                }
                terms.Append(term.Negative ? "-" : terms.Length > 0 ? "+" : string.Empty);
                terms.Append(term.To == null ? from : "SUM(" + from + ":" + to + ")");
            }
            if (formula.Type != FormulaType.Percent)
            {
                return "=" + terms;
            }

            string denominator = RenderReference(formula.Denominator);
            string numerator = formula.Terms.Count > 1 ? "(" + terms + ")" : terms.ToString();
            return denominator == null ? null : "=ROUND(" + numerator + "/" + denominator + "*100,2)";
        }

        private string RenderReference(CellRef reference)
        {
            int row = Rows.IndexOf(reference.Row);
            int column = Columns.IndexOf(reference.Column);
            if (row < 0 || column < 0)
            {
                return null;
            }

            string letters = string.Empty;
            for (int n = column + 1; n > 0; n = (n - 1) / 26)
            {
                letters = (char) ('A' + (n - 1) % 26) + letters;
            }
            return letters + (row + 1).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a formula of the shapes the statement writes, its references bound to the rows
        /// (of <paramref name="rows"/>, else of the statement) and columns they name; null when the
        /// text is none of them or refers outside the statement.
        /// </summary>
        private Formula ParseFormula(string text, IList<Row> rows = null)
        {
            rows = rows ?? Rows;
            string formulaText = Regex.Replace(text ?? string.Empty, @"\s", string.Empty).ToUpperInvariant();
            Formula formula = new Formula { Type = FormulaType.Total };
            Match percent = _percentPattern.Match(formulaText);
            string terms = formulaText.StartsWith("=") ? formulaText.Substring(1) : null;
            if (percent.Success)
            {
                formula.Type = FormulaType.Percent;
                formula.Denominator = ParseReference(percent.Groups[2].Value, percent.Groups[3].Value, rows);
                terms = percent.Groups[1].Value;
                bool grouped = terms.StartsWith("(") && terms.EndsWith(")");
                if (grouped)
                {
                    terms = terms.Substring(1, terms.Length - 2);
                }
                // A numerator of several terms must be in brackets: "B3-C3/C3" is not "(B3-C3)/C3".
                if (formula.Denominator == null || (!grouped && _termPattern.Matches(terms).Count > 1))
                {
                    return null;
                }
            }

            for (int position = 0; terms != null && position < terms.Length;)
            {
                Match match = _termPattern.Match(terms, position);
                string sign = match.Groups[1].Value;
                if (!match.Success || (position > 0 ? sign.Length == 0 : sign == "+"))
                {
                    return null;
                }
                Term term = match.Groups[6].Success
                    ? new Term(ParseReference(match.Groups[6].Value, match.Groups[7].Value, rows), sign == "-")
                    : new Term(ParseReference(match.Groups[2].Value, match.Groups[3].Value, rows), sign == "-")
                    {
                        To = ParseReference(match.Groups[4].Value, match.Groups[5].Value, rows)
                    };
                if (term.From == null || (!match.Groups[6].Success && term.To == null))
                {
                    return null;
                }
                formula.Terms.Add(term);
                position += match.Length;
            }
            if (formula.Terms.Count == 0)
            {
                return null;
            }

            if (formula.Type == FormulaType.Total && formula.Terms.Count == 2 && !formula.Terms[0].Negative
                && formula.Terms[1].Negative && formula.Terms.All(term => term.To == null && term.From.Row == formula.Terms[0].From.Row))
            {
                formula.Type = FormulaType.Variance;
            }
            return formula;
        }

        private CellRef ParseReference(string letters, string digits, IList<Row> rows)
        {
            int column = letters.Aggregate(0, (n, letter) => n * 26 + letter - 'A' + 1) - 1;
            int row;
            if (!int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out row)
                || row < 1 || row > rows.Count || column < 0 || column >= Columns.Count)
            {
                return null;
            }
            return new CellRef(rows[row - 1], Columns[column]);
        }

        /// <summary>
        /// The value of a cell: its formula's value, or its text read as a number; null for a
        /// cell without a number, a division by zero, or a formula that refers back to itself.
        /// </summary>
        private decimal? GetCellValue(Cell cell, Dictionary<Cell, decimal?> values)
        {
            decimal? value;
            if (values.TryGetValue(cell, out value))
            {
                return value;
            }

            values[cell] = null;
            Formula formula = string.IsNullOrEmpty(cell.Formula) ? null : ParseFormula(cell.Formula);
            decimal number;
            if (formula != null)
            {
                value = formula.Terms.Sum(term => (term.Negative ? -1 : 1) * GetTermValue(term, values));
                if (formula.Type == FormulaType.Percent)
                {
                    decimal? denominator = GetCellValue(GetCells(formula.Denominator, formula.Denominator).First(), values);
                    value = denominator.GetValueOrDefault() == 0m ? null : (decimal?) Math.Round(value.Value / denominator.Value * 100m, 2);
                }
            }
            else if (decimal.TryParse(cell.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                value = number;
            }
            values[cell] = value;
            return value;
        }

        private decimal GetTermValue(Term term, Dictionary<Cell, decimal?> values)
        {
            return GetCells(term.From, term.To ?? term.From).Sum(cell => GetCellValue(cell, values).GetValueOrDefault());
        }

        /// <summary>Whether the formula refers to the cell at <paramref name="rowIndex"/>, <paramref name="columnIndex"/>.</summary>
        private bool RefersTo(Formula formula, int rowIndex, int columnIndex)
        {
            Cell cell = Rows[rowIndex].Cells[columnIndex];
            return formula.Terms.Any(term => GetCells(term.From, term.To ?? term.From).Contains(cell))
                || (formula.Denominator != null && GetCells(formula.Denominator, formula.Denominator).Contains(cell));
        }

        /// <summary>The cells of the range from one reference to the other.</summary>
        private IEnumerable<Cell> GetCells(CellRef from, CellRef to)
        {
            int fromRow = Rows.IndexOf(from.Row), toRow = Rows.IndexOf(to.Row);
            int fromColumn = Columns.IndexOf(from.Column), toColumn = Columns.IndexOf(to.Column);
            for (int row = Math.Min(fromRow, toRow); row <= Math.Max(fromRow, toRow); row++)
            {
                for (int column = Math.Min(fromColumn, toColumn); column <= Math.Max(fromColumn, toColumn); column++)
                {
                    if (column < Rows[row].Cells.Count)
                    {
                        yield return Rows[row].Cells[column];
                    }
                }
            }
        }

        /// <summary>A reference to the cell of a row in a column.</summary>
        private sealed class CellRef
        {
            public CellRef(Row row, Column column)
            {
                Row = row;
                Column = column;
            }

            public Row Row { get; }

            public Column Column { get; }
        }

        /// <summary>A signed term of a sum: one cell, or with To the total of a range.</summary>
        private sealed class Term
        {
            public Term(CellRef from, bool negative)
            {
                From = from;
                Negative = negative;
            }

            public Term(Row row, Column column, bool negative) : this(new CellRef(row, column), negative)
            {
            }

            public CellRef From { get; }

            public CellRef To { get; set; }

            public bool Negative { get; }
        }

        /// <summary>
        /// A formula: the sum of its terms, or for a percentage that sum divided by the
        /// denominator, times 100, rounded to 2 decimals.
        /// </summary>
        private sealed class Formula
        {
            public FormulaType Type { get; set; }

            public List<Term> Terms { get; } = new List<Term>();

            public CellRef Denominator { get; set; }

        }
    }
}
