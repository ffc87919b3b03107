using System;
using System.Drawing;
using System.Windows.Forms;
using Quatalor.Common;
using StatementModel;

namespace PrireTro.StatementDesigner.Dialogs
{
    /// <summary>
    /// Asks for a column's period relative to the statement's date range: the statement's own
    /// period, year to date or the fiscal year, shifted back by a number of years. A balance
    /// sheet column shows balances as of its period's end, so only the years are asked there.
    /// </summary>
    public class ColumnDateRangeDialog : Form
    {
        private static readonly string[] _periodKindTexts = { "Statement period", "Year to date", "Fiscal year" };

        private readonly ComboBox _periodKindComboBox = new ComboBox { Name = "PeriodKindComboBox" };
        private readonly NumericUpDown _yearsBefore = new NumericUpDown { Name = "YearsBefore" };
        private readonly Label _previewLabel = new Label { Name = "PreviewLabel" };
        private readonly bool _isBalanceSheet;
        private readonly Month _firstMonth;
        private readonly DateRange _statementRange;

        /// <summary>
        /// Creates the dialog showing <paramref name="dateInfo"/>, which it leaves unchanged. The
        /// preview applies the choice to <paramref name="statementRange"/> in a fiscal year
        /// starting with month <paramref name="firstMonth"/> (1 = January).
        /// </summary>
        public ColumnDateRangeDialog(DateInfo dateInfo, bool isBalanceSheet, int firstMonth, DateRange statementRange)
        {
            _isBalanceSheet = isBalanceSheet;
            _firstMonth = (Month) firstMonth;
            _statementRange = statementRange;

            Text = "Column Date Range";
            Label periodLabel = new Label { Text = "Period:", AutoSize = true, Location = new Point(12, 15) };
            _periodKindComboBox.SetBounds(150, 12, 160, 21);
            _periodKindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _periodKindComboBox.Items.AddRange(_periodKindTexts);
            _periodKindComboBox.Enabled = !isBalanceSheet;
            Label yearsLabel = new Label { Text = "Years before:", AutoSize = true, Location = new Point(12, 45) };
            _yearsBefore.SetBounds(150, 42, 60, 20);
            _yearsBefore.Maximum = 99;
            _previewLabel.SetBounds(12, 75, 300, 20);
            NewDateInfo = dateInfo;
            _periodKindComboBox.SelectedIndexChanged += delegate { UpdatePreview(); };
            _yearsBefore.ValueChanged += delegate { UpdatePreview(); };

            DialogLayout.Arrange(this, 322, 105, periodLabel, _periodKindComboBox, yearsLabel, _yearsBefore, _previewLabel);
        }

        /// <summary>
        /// The chosen period, as a new <see cref="DateInfo"/>.
        /// </summary>
        public DateInfo NewDateInfo
        {
            get
            {
                DateInfo info = new DateInfo();
                info.PeriodKind = (PeriodKind) _periodKindComboBox.SelectedIndex;
                info.YearsBefore = (int) _yearsBefore.Value;
                return info;
            }
            set
            {
                _periodKindComboBox.SelectedIndex = (int) value.PeriodKind;
                _yearsBefore.Value = value.YearsBefore;
                UpdatePreview();
            }
        }

        /// <summary>
        /// Shows the dates the chosen period gives for the statement's range.
        /// </summary>
        private void UpdatePreview()
        {
            if (_statementRange == null)
            {
                _previewLabel.Text = string.Empty;
                return;
            }

            DateRange range = NewDateInfo.GetDateRange(_statementRange, _firstMonth);
            _previewLabel.Text = _isBalanceSheet
                ? string.Format("As of {0:d}", range.ToDate)
                : string.Format("{0:d} - {1:d}", range.FromDate, range.ToDate);
        }
    }
}
