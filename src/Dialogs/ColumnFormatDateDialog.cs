using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quatalor.Common;
using StatementModel;

namespace PrireTro.StatementDesigner.Dialogs
{
    /// <summary>
    /// Asks for a column header's display format: a text with header field codes, chosen from the
    /// list or typed, with the codes of the list inserted by double-click. The preview shows the
    /// format with every code replaced by the column's value for it.
    /// </summary>
    public class ColumnFormatDateDialog : Form
    {
        private readonly ComboBox _formatComboBox = new ComboBox { Name = "FormatComboBox" };
        private readonly ListBox _fieldCodeList = new ListBox { Name = "FieldCodeList" };
        private readonly Label _previewLabel = new Label { Name = "PreviewLabel" };
        private readonly Dictionary<string, string> _fieldCodesAndValues;

        /// <summary>
        /// Creates the dialog showing <paramref name="dateDisplay"/>'s format and offering the codes
        /// of <paramref name="fieldCodesAndValues"/> (code to the column's value).
        /// </summary>
        public ColumnFormatDateDialog(DateRange dateRange, DateDisplay dateDisplay, Dictionary<string, string> fieldCodesAndValues)
        {
            _fieldCodesAndValues = fieldCodesAndValues;

            Text = "Format Column Header";
            Label formatLabel = new Label { Text = "Display format:", AutoSize = true, Location = new Point(12, 15) };
            _formatComboBox.SetBounds(12, 35, 300, 21);
            _formatComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            if (!string.IsNullOrEmpty(dateDisplay.Format))
            {
                _formatComboBox.Items.Add(dateDisplay.Format);
            }
            Label codesLabel = new Label { Text = "Field codes (double-click to insert):", AutoSize = true, Location = new Point(12, 65) };
            _fieldCodeList.SetBounds(12, 85, 300, 95);
            foreach (KeyValuePair<string, string> codeAndValue in fieldCodesAndValues)
            {
                _formatComboBox.Items.Add(codeAndValue.Key);
                _fieldCodeList.Items.Add(codeAndValue.Key);
            }
            Label previewCaption = new Label { Text = "Preview:", AutoSize = true, Location = new Point(12, 190) };
            _previewLabel.SetBounds(12, 210, 300, 20);
            _formatComboBox.TextChanged += delegate { UpdatePreview(); };
            _fieldCodeList.DoubleClick += delegate { InsertFieldCode(); };
            DisplayFormat = dateDisplay.Format;

            DialogLayout.Arrange(this, 324, 240, formatLabel, _formatComboBox, codesLabel, _fieldCodeList, previewCaption, _previewLabel);
        }

        /// <summary>
        /// The chosen or typed display format.
        /// </summary>
        public string DisplayFormat
        {
            get { return _formatComboBox.Text; }
            set
            {
                _formatComboBox.Text = value;
                UpdatePreview();
            }
        }

        /// <summary>
        /// Inserts the selected field code at the format's caret, replacing any selected text.
        /// </summary>
        private void InsertFieldCode()
        {
            string code = _fieldCodeList.SelectedItem as string;
            if (code != null)
            {
                int start = _formatComboBox.SelectionStart;
                _formatComboBox.Text = _formatComboBox.Text.Remove(start, _formatComboBox.SelectionLength).Insert(start, code);
                _formatComboBox.SelectionStart = start + code.Length;
            }
        }

        private void UpdatePreview()
        {
            string preview = _formatComboBox.Text;
            foreach (KeyValuePair<string, string> codeAndValue in _fieldCodesAndValues)
            {
                preview = preview.Replace(codeAndValue.Key, codeAndValue.Value);
            }
            _previewLabel.Text = preview;
        }
    }
}
