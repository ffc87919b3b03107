using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using StatementModel.Events;
using StatementModel.Interfaces;
using StatementModel.Properties;

namespace StatementModel
{
    /// <summary>
    /// A financial statement: columns, rows of cells (one per column), the accounts its account
    /// rows show, and its page header and footer. This part holds the structure and its changes;
    /// Statement.Amounts.cs and Statement.Styles.cs hold dates, amounts, formulas and style rules.
    /// </summary>
    public partial class Statement
    {
        /// <summary>
        /// The column types offered for insertion besides the description column.
        /// </summary>
        private static readonly ColumnType[] OfferedColumnTypes =
        {
            ColumnType.Blank, ColumnType.AccountNumber, ColumnType.Actual, ColumnType.Budget,
            ColumnType.BudgetPercentage, ColumnType.GrandTotal, ColumnType.PercentOfTheWhole,
            ColumnType.QuickBooksData, ColumnType.SummaryTotal, ColumnType.Variance, ColumnType.VariancePercentage
        };

        /// <summary>
        /// The column types whose cells hold percentages.
        /// </summary>
        private static readonly ColumnType[] PercentColumnTypes =
        {
            ColumnType.BudgetPercentage, ColumnType.PercentOfTheWhole, ColumnType.VariancePercentage,
            ColumnType.BudgetPercentOfBudget, ColumnType.PercentOfBudget, ColumnType.Percentage
        };

        /// <summary>
        /// The default styles of a new cell per row type: label (text columns), amounts, percentages.
        /// </summary>
        private static readonly Dictionary<RowType, string[]> RowStyles = new Dictionary<RowType, string[]>
        {
            { RowType.ColumnHeader, new[] { StyleResources.StyleColumnHeader, StyleResources.StyleColumnHeader, StyleResources.StyleColumnHeader } },
            { RowType.PrimaryCaption, new[] { StyleResources.StyleAccountGroupLabel, StyleResources.StyleDefault, StyleResources.StyleDefault } },
            { RowType.SecondaryCaption, new[] { StyleResources.StyleAccountSubGroupLabel, StyleResources.StyleDefault, StyleResources.StyleDefault } },
            { RowType.Account, new[] { StyleResources.StyleAccountLabel, StyleResources.StyleAmounts, StyleResources.StylePercent } },
            { RowType.GroupSubtotal, new[] { StyleResources.StyleGroupSubTotalLabel, StyleResources.StyleGroupSubTotalAmounts, StyleResources.StyleGroupSubTotalPercent } },
            { RowType.GroupTotal, new[] { StyleResources.StyleGroupTotalLabel, StyleResources.StyleGroupTotalAmounts, StyleResources.StyleGroupTotalPercent } },
            { RowType.Subtotal, new[] { StyleResources.StyleSubtotalLabel, StyleResources.StyleSubtotalAmounts, StyleResources.StyleSubtotalPercent } },
            { RowType.Total, new[] { StyleResources.StyleTotalLabel, StyleResources.StyleTotalAmounts, StyleResources.StyleTotalPercent } }
        };

        private int _rowCounter;
        private int _columnCounter;
        private bool _hasDescriptionColumn;
        private FilterNamesCollection _classFilter;
        private Dictionary<string, int> _accountToRow = new Dictionary<string, int>();

        /// <summary>
        /// Creates an empty statement; statements are normally made by Template.GenerateStatement.
        /// </summary>
        public Statement()
        {
            Columns = new ColumnCollection();
            Rows = new RowCollection();
            Accounts = new AccountCollection();
            Header = new HeaderFooter();
            Footer = new HeaderFooter();
        }

        /// <summary>
        /// Raised with the index of each row removed, so that a view removes the same row.
        /// </summary>
        public event EventHandler<RowEventArgs> RowRemoved;

        /// <summary>
        /// Raised whenever InsertableColumnTypes changes.
        /// </summary>
        public event EventHandler InsertableColumnListChanged;

        /// <summary>
        /// The columns.
        /// </summary>
        public ColumnCollection Columns { get; private set; }

        /// <summary>
        /// The rows.
        /// </summary>
        public RowCollection Rows { get; private set; }

        /// <summary>
        /// The statement's name: the name of the template it was made from.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// The kind of statement.
        /// </summary>
        public StatementTypes StatementTypes { get; internal set; }

        /// <summary>
        /// The page header.
        /// </summary>
        public IHeaderFooter Header { get; internal set; }

        /// <summary>
        /// The page footer.
        /// </summary>
        public IHeaderFooter Footer { get; internal set; }

        /// <summary>
        /// The period the statement covers.
        /// </summary>
        public DateRange DateRange { get; set; }

        /// <summary>
        /// The accounting basis of the amounts.
        /// </summary>
        public Basis Basis { get; set; }

        /// <summary>
        /// The book that holds the statement.
        /// </summary>
        public StatementBook StatementBook { get; internal set; }

        /// <summary>
        /// The company's accounts, found by full name.
        /// </summary>
        public AccountCollection Accounts { get; internal set; }

        /// <summary>
        /// The index of the row of each account (by full name), as MapAccountsToRows last found it.
        /// </summary>
        public Dictionary<string, int> AccountToRow
        {
            get { return _accountToRow; }
        }

        /// <summary>
        /// The column types the statement can still take: a description column only while it has none.
        /// </summary>
        public Collection<ColumnType> InsertableColumnTypes
        {
            get
            {
                Collection<ColumnType> types = new Collection<ColumnType>(OfferedColumnTypes.ToList());
                if (Columns.GetDescriptionColumnIndex() == -1)
                {
                    types.Insert(0, ColumnType.Description);
                }
                return types;
            }
        }

        #region Rows

        /// <summary>
        /// Inserts a new row of that type at <paramref name="index"/> (-1 appends) and returns it;
        /// an account row is an <see cref="AccountRow"/>.
        /// </summary>
        public Row InsertRow(RowType rowType, int index)
        {
            Row row = rowType == RowType.Account ? new AccountRow() : new Row(rowType);
            row.Name = NewRowName();
            foreach (Column column in Columns)
            {
                row.Cells.Add(NewCell(rowType, column.ColumnType));
            }
            Rows.Insert(index == -1 ? Rows.Count : index, row);

            if (rowType == RowType.ColumnHeader)
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    UpdateColumnHeader(Columns[i], i, true);
                }
            }
            RefreshFormulas();
            return row;
        }

        /// <summary>
        /// Inserts <paramref name="row"/> itself at <paramref name="index"/> (-1 appends) with that
        /// description; <paramref name="refresh"/> rebuilds the formulas and amounts.
        /// </summary>
        public void InsertClonedRow(Row row, int index, string description, bool refresh)
        {
            row.Description = description;
            Rows.Insert(index == -1 ? Rows.Count : index, row);
            if (refresh)
            {
                RefreshFormulas();
            }
        }

        /// <summary>
        /// Removes the row at <paramref name="index"/> and raises RowRemoved.
        /// </summary>
        public void RemoveRow(int index)
        {
            RemoveRow(index, false);
        }

        /// <summary>
        /// Removes the row at <paramref name="index"/>. When <paramref name="isMoving"/>, the row is
        /// only being moved: its caller puts it (or its copy) back with InsertClonedRow and keeps its
        /// view in step itself, so RowRemoved is not raised and nothing is recalculated until then.
        /// </summary>
        public void RemoveRow(int index, bool isMoving)
        {
            if (isMoving)
            {
                Rows.RemoveAt(index);
                return;
            }
            RemoveRowAt(index);
            RefreshFormulas();
        }

        /// <summary>
        /// Removes the rows at those indexes, raising RowRemoved for each, last index first.
        /// </summary>
        public void RemoveRows(int[] indexes)
        {
            foreach (int index in indexes.OrderByDescending(index => index))
            {
                RemoveRowAt(index);
            }
            RefreshFormulas();
        }

        #endregion

        #region Columns

        /// <summary>
        /// Inserts a new column of that type at <paramref name="index"/> (-1 appends) and returns it.
        /// </summary>
        public Column InsertColumn(ColumnType columnType, int index)
        {
            return InsertColumns(columnType, index, 1, true)[0];
        }

        /// <summary>
        /// Inserts <paramref name="count"/> new columns of that type from <paramref name="index"/> on
        /// (-1 appends) and returns them; <paramref name="refresh"/> rebuilds the formulas and amounts.
        /// </summary>
        public ColumnCollection InsertColumns(ColumnType columnType, int index, int count, bool refresh)
        {
            ColumnCollection added = new ColumnCollection();
            int first = index == -1 ? Columns.Count : index;
            for (int i = 0; i < count; i++)
            {
                Column column = new Column { ColumnType = columnType, Name = NewColumnName() };
                AddColumn(column, first + i);
                added.Add(column);
            }
            for (int i = 0; i < count; i++)
            {
                UpdateColumnHeader(added[i], first + i, true);
            }
            ColumnsChanged(refresh);
            return added;
        }

        /// <summary>
        /// Inserts <paramref name="column"/> itself at <paramref name="index"/> (-1 appends); a column
        /// removed before gets back its cells in the rows that still exist. <paramref name="refresh"/>
        /// rebuilds the formulas and amounts.
        /// </summary>
        public void InsertColumn(Column column, int index, bool refresh)
        {
            AddColumn(column, index == -1 ? Columns.Count : index);
            ColumnsChanged(refresh);
        }

        /// <summary>
        /// Removes the column at <paramref name="index"/> and its cells.
        /// </summary>
        public void RemoveColumn(int index)
        {
            RemoveColumns(new[] { index });
        }

        /// <summary>
        /// Removes the columns at those indexes and their cells.
        /// </summary>
        public void RemoveColumns(int[] indexes)
        {
            foreach (int index in indexes.OrderByDescending(index => index))
            {
                Column column = Columns[index];
                foreach (Row row in Rows)
                {
                    column.RemovedCells[row] = row.Cells[index];
                    row.Cells.RemoveAt(index);
                }
                Columns.RemoveAt(index);
            }
            ColumnsChanged(true);
        }

        /// <summary>
        /// Changes the type of the column at <paramref name="index"/>, giving the cells that have the
        /// old type's styles the new type's styles (a style chosen for a cell stays) and a header
        /// format that is the old type's default the new type's; a new description column shows the
        /// account rows' descriptions where its cells held nothing or only what the model wrote, and
        /// a column that stops being one gives them back and shows its cells' stored texts.
        /// <paramref name="refresh"/> rebuilds the formulas and amounts.
        /// </summary>
        public void UpdateColumnType(ColumnType columnType, int index, bool refresh)
        {
            Column column = Columns[index];
            ColumnType oldType = column.ColumnType;
            if (column.DateDisplayFormat == DefaultDateDisplayFormat(oldType))
            {
                column.DateDisplayFormat = string.Empty;
            }
            column.ColumnType = columnType;
            foreach (Row row in Rows)
            {
                Cell cell = row.Cells[index];
                if (cell.StyleName == DefaultStyleName(row.RowType, oldType))
                {
                    cell.StyleName = DefaultStyleName(row.RowType, columnType);
                }
                if (oldType == ColumnType.Description && columnType != ColumnType.Description)
                {
                    cell.Text = row is AccountRow && cell.Text == row.Description ? string.Empty : cell.Text;
                    cell.DesignText = cell.Text;
                }
                string written;
                if (columnType == ColumnType.Description && row is AccountRow
                    && (string.IsNullOrEmpty(cell.Text) || _modelTexts.TryGetValue(cell, out written) && cell.Text == written))
                {
                    cell.Text = cell.DesignText = row.Description;
                }
            }
            UpdateColumnHeader(column, index, true);
            ColumnsChanged(refresh);
        }

        /// <summary>
        /// Keeps the class filter on every column, and on the columns inserted later.
        /// </summary>
        public void UpdateAllColumnsClass(FilterNamesCollection classFilter)
        {
            _classFilter = classFilter;
            foreach (Column column in Columns)
            {
                column.ClassFilter = classFilter;
            }
        }

        #endregion

        #region Accounts

        /// <summary>
        /// Moves the accounts into <paramref name="row"/>, out of any other row; a row left without
        /// accounts is removed. An undescribed row takes its first account's name.
        /// </summary>
        public void AddAccountsToRow(AccountCollection accounts, AccountRow row)
        {
            List<Row> emptied = new List<Row>();
            foreach (Account account in accounts)
            {
                foreach (Row other in Rows.Where(other => other != row))
                {
                    if (other.AccountNames.Remove(account.FullName) && other.AccountNames.Count == 0)
                    {
                        emptied.Add(other);
                    }
                }
                if (!row.AccountNames.Contains(account.FullName))
                {
                    row.AccountNames.Add(account.FullName);
                }
            }

            for (int i = Rows.Count - 1; i >= 0; i--)
            {
                if (emptied.Contains(Rows[i]))
                {
                    RemoveRowAt(i);
                }
            }
            if (row.AccountNames.Count > 0 && string.IsNullOrEmpty(GetDescription(row)))
            {
                SetDescription(row, row.AccountNames[0]);
            }
            RefreshFormulas();
        }

        /// <summary>
        /// Sets the row's account types and number range to those of its accounts.
        /// </summary>
        public void UpdateAccountRangesAndTypes(AccountRow row)
        {
            List<Account> accounts = row.AccountNames.Select(name => Accounts[name]).Where(account => account != null).ToList();
            row.AccountTypes = new Collection<string>(accounts.Select(account => account.AccountType).Distinct().ToList());
            List<string> numbers = accounts.Select(account => account.Number).Where(number => !string.IsNullOrEmpty(number)).ToList();
            numbers.Sort(AccountRow.CompareNumbers);
            row.FromNumber = numbers.FirstOrDefault();
            row.ToNumber = numbers.LastOrDefault();
        }

        /// <summary>
        /// Rebuilds AccountToRow from the rows.
        /// </summary>
        public void MapAccountsToRows()
        {
            _accountToRow = new Dictionary<string, int>();
            for (int i = 0; i < Rows.Count; i++)
            {
                foreach (string accountName in Rows[i].AccountNames)
                {
                    _accountToRow[accountName] = i;
                }
            }
        }

        /// <summary>
        /// Takes the accounts out of every row; the rows stay, even when left without accounts.
        /// </summary>
        public void RemoveAccounts(Collection<string> accountNames)
        {
            foreach (Row row in Rows)
            {
                foreach (string accountName in accountNames)
                {
                    row.AccountNames.Remove(accountName);
                }
            }
            RefreshFormulas();
        }

        /// <summary>
        /// Merges the accounts of the rows at those indexes into the first of them and removes the others.
        /// </summary>
        public void RollupRows(int[] indexes)
        {
            List<int> sorted = indexes.Distinct().OrderBy(index => index).ToList();
            Row target = Rows[sorted[0]];
            foreach (string accountName in sorted.Skip(1).SelectMany(index => Rows[index].AccountNames).ToList())
            {
                if (!target.AccountNames.Contains(accountName))
                {
                    target.AccountNames.Add(accountName);
                }
            }
            for (int i = sorted.Count - 1; i > 0; i--)
            {
                RemoveRowAt(sorted[i]);
            }
            RefreshFormulas();
        }

        /// <summary>
        /// Splits the account row just before <paramref name="index"/>: it keeps the account named
        /// like its description (else its first account), and each of its other accounts gets its
        /// own row from <paramref name="index"/> on, in the row's order, described by the account's
        /// full name. The names of the split-out accounts are added to <paramref name="splitAccountNames"/>.
        /// </summary>
        public void SplitOutRows(int index, Collection<string> splitAccountNames)
        {
            Row row = Rows[index - 1];
            string description = GetDescription(row);
            string kept = row.AccountNames.FirstOrDefault(name =>
                string.Compare(name, description, StringComparison.CurrentCultureIgnoreCase) == 0) ?? row.AccountNames[0];
            List<string> splitOut = row.AccountNames.Where(name => name != kept && Accounts.Contains(name)).Distinct().ToList();

            foreach (string accountName in splitOut)
            {
                row.AccountNames.Remove(accountName);
                Row newRow = row.Clone();
                newRow.Name = NewRowName();
                newRow.AccountNames = new Collection<string> { accountName };
                SetDescription(newRow, accountName);
                Rows.Insert(index++, newRow);
                splitAccountNames.Add(accountName);
            }
            RefreshFormulas();
        }

        #endregion

        /// <summary>
        /// Writes the statement as a template named <paramref name="name"/> to <paramref name="file"/>,
        /// in the format Template.Load reads.
        /// </summary>
        public void SaveAsTemplate(string file, string name)
        {
            Template template = new Template
            {
                Name = name,
                StatementTypes = StatementTypes,
                Columns = Columns,
                Rows = Rows,
                Header = new HeaderFooter(Header),
                Footer = new HeaderFooter(Footer)
            };
            template.Save(file);
        }

        /// <summary>
        /// Adds a row of a statement being generated: it gets a cell for each column it lacks, its
        /// cells show their texts, and an account row without description (or, when
        /// <paramref name="describeByAccount"/>, any account row) is described by its first account.
        /// </summary>
        internal void AddGeneratedRow(Row row, bool describeByAccount)
        {
            while (row.Cells.Count < Columns.Count)
            {
                row.Cells.Add(NewCell(row.RowType, Columns[row.Cells.Count].ColumnType));
            }
            foreach (Cell cell in row.Cells)
            {
                cell.DesignText = cell.Text;
            }
            if (row.AccountNames.Count > 0 && (describeByAccount || string.IsNullOrEmpty(GetDescription(row))))
            {
                SetDescription(row, row.AccountNames[0]);
            }
            Rows.Add(row);
        }

        /// <summary>
        /// Ends the generation: names the unnamed rows and columns, keeps each saved formula other than
        /// the one the statement gives its cell as the user's, and computes the amounts and formulas.
        /// Saved formulas refer to the rows as saved, without the <paramref name="addedRows"/> of
        /// accounts the template did not know; an added row takes the statement's own formulas.
        /// </summary>
        internal void CompleteGeneration(ICollection<Row> addedRows)
        {
            List<Row> savedRows = Rows.Where(row => !addedRows.Contains(row)).ToList();
            _rowCounter = Rows.Select(row => NameNumber(row.Name)).DefaultIfEmpty().Max();
            _columnCounter = Columns.Select(column => NameNumber(column.Name)).DefaultIfEmpty().Max();
            foreach (Row row in Rows.Where(row => string.IsNullOrEmpty(row.Name)))
            {
                row.Name = NewRowName();
            }
            foreach (Column column in Columns.Where(column => string.IsNullOrEmpty(column.Name)))
            {
                column.Name = NewColumnName();
            }
            _hasDescriptionColumn = Columns.GetDescriptionColumnIndex() > -1;
            foreach (Row row in savedRows)
            {
                for (int columnIndex = 0; columnIndex < Columns.Count && columnIndex < row.Cells.Count; columnIndex++)
                {
                    Formula formula = ParseFormula(row.Cells[columnIndex].Formula, savedRows);
                    if (formula != null)
                    {
                        SetCustomFormula(Rows.IndexOf(row), columnIndex, formula);
                    }
                }
            }
            RefreshFormulas();
        }

        /// <summary>
        /// The number in a generated name such as "R12"; 0 for other names.
        /// </summary>
        private static int NameNumber(string name)
        {
            int number;
            return !string.IsNullOrEmpty(name) && int.TryParse(name.Substring(1), out number) ? number : 0;
        }

        private string NewRowName()
        {
            return "R" + ++_rowCounter;
        }

        private string NewColumnName()
        {
            return "C" + ++_columnCounter;
        }

        private static Cell NewCell(RowType rowType, ColumnType columnType)
        {
            return new Cell { StyleName = DefaultStyleName(rowType, columnType) };
        }

        /// <summary>
        /// The style of a new cell of that row and column type.
        /// </summary>
        private static string DefaultStyleName(RowType rowType, ColumnType columnType)
        {
            string[] styles;
            if (columnType == ColumnType.Blank || !RowStyles.TryGetValue(rowType, out styles))
            {
                return StyleResources.StyleDefault;
            }
            if (columnType == ColumnType.Description || columnType == ColumnType.AccountNumber || columnType == ColumnType.TimeSpanInformation)
            {
                return styles[0];
            }
            return PercentColumnTypes.Contains(columnType) ? styles[2] : styles[1];
        }

        /// <summary>
        /// Puts the column at <paramref name="index"/> with a cell in every row: the cell it had
        /// there before its removal, else a new one; a new cell of a description column shows an
        /// account row's description.
        /// </summary>
        private void AddColumn(Column column, int index)
        {
            Columns.Insert(index, column);
            foreach (Row row in Rows)
            {
                Cell cell;
                if (!column.RemovedCells.TryGetValue(row, out cell))
                {
                    cell = NewCell(row.RowType, column.ColumnType);
                    if (column.ColumnType == ColumnType.Description && row is AccountRow)
                    {
                        cell.Text = cell.DesignText = row.Description;
                    }
                }
                row.Cells.Insert(index, cell);
            }
            column.RemovedCells.Clear();
            column.ClassFilter = _classFilter;
        }

        /// <summary>
        /// After a change of columns: raises InsertableColumnListChanged when the set changed, and
        /// rebuilds the formulas and amounts when <paramref name="refresh"/>.
        /// </summary>
        private void ColumnsChanged(bool refresh)
        {
            bool hasDescriptionColumn = Columns.GetDescriptionColumnIndex() > -1;
            if (hasDescriptionColumn != _hasDescriptionColumn)
            {
                _hasDescriptionColumn = hasDescriptionColumn;
                InsertableColumnListChanged?.Invoke(this, EventArgs.Empty);
            }
            if (refresh)
            {
                RefreshFormulas();
            }
        }

        private void RemoveRowAt(int index)
        {
            Rows.RemoveAt(index);
            RowRemoved?.Invoke(this, new RowEventArgs(index));
        }

        /// <summary>
        /// The text the row's description cell shows, or its Description when there is no such column.
        /// </summary>
        private string GetDescription(Row row)
        {
            int index = Columns.GetDescriptionColumnIndex();
            return index > -1 ? row.Cells[index].Text : row.Description;
        }

        private void SetDescription(Row row, string description)
        {
            row.Description = description;
            int index = Columns.GetDescriptionColumnIndex();
            if (index > -1)
            {
                row.Cells[index].Text = row.Cells[index].DesignText = description;
            }
        }
    }
}
