using System;
using System.Collections.ObjectModel;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// Event data for a style chosen in the <see cref="AppearanceToolBox"/>: the style and the
    /// styles changed together with it.
    /// </summary>
    public class StyleSelectionArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data for the given style names.
        /// </summary>
        public StyleSelectionArgs(Collection<string> styleNames)
        {
            StyleNames = styleNames;
        }

        /// <summary>
        /// The selected style's name and its related style names.
        /// </summary>
        public Collection<string> StyleNames { get; }
    }
}
