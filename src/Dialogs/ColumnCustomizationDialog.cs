using System.Drawing;
using System.Windows.Forms;

namespace PrireTro.StatementDesigner.Dialogs
{
    /// <summary>
    /// Asks for the row that a column's formula refers to, by its 1-based row number; 0 means
    /// no row.
    /// </summary>
    public class ColumnCustomizationDialog : Form
    {
        private readonly NumericUpDown _rowNumber = new NumericUpDown { Name = "RowNumber" };

        /// <summary>
        /// Creates the dialog for the column headed <paramref name="headerText"/>, showing the
        /// 1-based <paramref name="rowIndex"/> of its formula row (0 for none).
        /// </summary>
        public ColumnCustomizationDialog(string headerText, int rowIndex)
        {
            Text = "Customize Column " + headerText;
            Label rowLabel = new Label { Text = "Formula row number (0 for none):", AutoSize = true, Location = new Point(12, 15) };
            _rowNumber.SetBounds(12, 35, 100, 20);
            _rowNumber.Maximum = int.MaxValue;
            _rowNumber.Value = rowIndex;
            DialogLayout.Arrange(this, 284, 70, rowLabel, _rowNumber);
        }

        /// <summary>
        /// The chosen 1-based row number; 0 for none.
        /// </summary>
        public int RowIndex
        {
            get { return (int) _rowNumber.Value; }
            set { _rowNumber.Value = value; }
        }
    }
}
