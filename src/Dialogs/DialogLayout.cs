using System.Drawing;
using System.Windows.Forms;

namespace PrireTro.StatementDesigner.Dialogs
{
    /// <summary>
    /// Lays out the program's small dialogs: their controls, then OK and Cancel at the bottom
    /// right, answering <see cref="DialogResult.OK"/> and <see cref="DialogResult.Cancel"/>.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Adds <paramref name="controls"/> and the OK and Cancel buttons (their top at
        /// <paramref name="buttonsTop"/>) to a fixed dialog <paramref name="width"/> wide.
        /// </summary>
        internal static void Arrange(Form dialog, int width, int buttonsTop, params Control[] controls)
        {
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            okButton.SetBounds(width - 168, buttonsTop, 75, 23);
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancelButton.SetBounds(width - 87, buttonsTop, 75, 23);
            dialog.Controls.AddRange(controls);
            dialog.Controls.AddRange(new Control[] { okButton, cancelButton });

            dialog.AcceptButton = okButton;
            dialog.CancelButton = cancelButton;
            dialog.ClientSize = new Size(width, buttonsTop + 35);
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MaximizeBox = dialog.MinimizeBox = dialog.ShowInTaskbar = false;
            dialog.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
