using System.Drawing;
using System.Windows.Forms;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// Asks for the name under which the current style set is saved.
    /// </summary>
    public class SaveStyleSetDialog : Form
    {
        private readonly TextBox _nameTextBox = new TextBox { Name = "NameTextBox" };

        /// <summary>
        /// Creates the dialog with an empty name.
        /// </summary>
        public SaveStyleSetDialog()
        {
            Text = "Save as New Style Set";
            Label nameLabel = new Label { Text = "Style set name:", AutoSize = true, Location = new Point(12, 15) };
            _nameTextBox.SetBounds(12, 35, 260, 20);
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            okButton.SetBounds(116, 70, 75, 23);
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancelButton.SetBounds(197, 70, 75, 23);
            Controls.AddRange(new Control[] { nameLabel, _nameTextBox, okButton, cancelButton });

            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(284, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The name typed for the style set.
        /// </summary>
        public string StyleSetName
        {
            get { return _nameTextBox.Text; }
            set { _nameTextBox.Text = value; }
        }
    }
}
