using System.Windows.Forms;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// Base of the preference pages: a page shows its settings and applies them when its owner
    /// accepts.
    /// </summary>
    public class ParentPreferenceControl : UserControl
    {
        /// <summary>
        /// Applies the page's settings; returns whether they were applied. The base page has none.
        /// </summary>
        public virtual bool ApplySettings()
        {
            return true;
        }
    }
}
