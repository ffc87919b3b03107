using System.Drawing;
using System.Windows.Forms;

namespace PrireTro.StatementDesigner.Dialogs
{
    /// <summary>
    /// Asks for the name under which a template is saved.
    /// </summary>
    public class TemplateNameDialog : Form
    {
        private readonly TextBox _nameTextBox = new TextBox { Name = "NameTextBox" };

        /// <summary>
        /// Creates the dialog showing the template's current <paramref name="name"/>.
        /// </summary>
        public TemplateNameDialog(string name)
        {
            Text = "Save Template";
            Label nameLabel = new Label { Text = "Template name:", AutoSize = true, Location = new Point(12, 15) };
            _nameTextBox.SetBounds(12, 35, 260, 20);
            _nameTextBox.Text = name;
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
        /// The typed name without leading and trailing blanks; empty when none was typed.
        /// </summary>
        public string NameField
        {
            get { return _nameTextBox.Text.Trim(); }
            set { _nameTextBox.Text = value; }
        }
    }
}
