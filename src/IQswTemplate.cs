using System.Windows.Forms;
using PrireTro.StatementDesigner.Components;
using StatementModel;

namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// A template or statement window as its owner sees it.
    /// </summary>
    public interface IQswTemplate
    {
        /// <summary>
        /// Gets whether the header is being edited.
        /// </summary>
        bool IsHeaderBeingEdited { get; }

        /// <summary>
        /// Gets whether the footer is being edited.
        /// </summary>
        bool IsFooterBeingEdited { get; }

        /// <summary>
        /// Gets or sets the location of the template file.
        /// </summary>
        string FileLocation { get; set; }

        /// <summary>
        /// Gets whether the template has unsaved changes.
        /// </summary>
        bool HasChanged { get; }

        /// <summary>
        /// Gets or sets the preview file name.
        /// </summary>
        string PreviewFileName { get; set; }

        /// <summary>
        /// Gets whether the template was saved for reuse.
        /// </summary>
        bool SavedForReuse { get; }

        /// <summary>
        /// Gets or sets the file name the template was saved to.
        /// </summary>
        string TemplateFileName { get; set; }

        /// <summary>
        /// Gets or sets the template name.
        /// </summary>
        string TemplateName { get; set; }

        /// <summary>
        /// Gets or sets the statement type of the template.
        /// </summary>
        StatementTypes TemplateType { get; set; }

        /// <summary>
        /// Gets or sets the template's unique reference.
        /// </summary>
        string TemplateUniqueReference { get; set; }

        /// <summary>
        /// Gets or sets the MDI parent window.
        /// </summary>
        Form MdiParent { get; set; }

        /// <summary>
        /// Gets or sets the window state.
        /// </summary>
        FormWindowState WindowState { get; set; }

        /// <summary>
        /// Handles the owner's change of selection mode.
        /// </summary>
        void Parent_SelectionModeChanged(object sender, SelectionModeArgs e);

        /// <summary>
        /// Handles the owner's change of a style.
        /// </summary>
        void Parent_StyleChanged(object sender, StyleChangeArgs e);

        /// <summary>
        /// Enables or disables editing, in row or column mode.
        /// </summary>
        void EnableInteractions(bool isEnabled, bool isRowMode);

        /// <summary>
        /// Shows or hides the print preview.
        /// </summary>
        void Preview(bool isVisible);

        /// <summary>
        /// Saves the template to a location, or for reuse.
        /// </summary>
        bool SaveTemplate(string location, bool saveForReuse);

        /// <summary>
        /// Undoes the last change.
        /// </summary>
        void Undo();

        /// <summary>
        /// Shows the window.
        /// </summary>
        void Show();
    }
}
