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
            DialogLayout.Arrange(this, 284, 70, nameLabel, _nameTextBox);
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
