using System.Drawing;
using System.Windows.Forms;
using PrireTro.StatementDesigner.Dialogs;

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
            DialogLayout.Arrange(this, 284, 70, nameLabel, _nameTextBox);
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
