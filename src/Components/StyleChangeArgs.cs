using System;
using Quatalor.Common;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// Event data for a changed or newly selected style.
    /// </summary>
    public class StyleChangeArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data for a changed style; indent and double underline are not offered.
        /// </summary>
        public StyleChangeArgs(Style changedStyle)
            : this(changedStyle, false, false)
        {
        }

        /// <summary>
        /// Creates the event data for a selected style and the formatting it allows.
        /// </summary>
        public StyleChangeArgs(Style changedStyle, bool indentAllowed, bool doubleUnderlineAllowed)
        {
            ChangedStyle = changedStyle;
            IndentAllowed = indentAllowed;
            DoubleUnderlineAllowed = doubleUnderlineAllowed;
        }

        /// <summary>
        /// The style.
        /// </summary>
        public Style ChangedStyle { get; }

        /// <summary>
        /// Whether the style may be indented or outdented.
        /// </summary>
        public bool IndentAllowed { get; }

        /// <summary>
        /// Whether the style may take a double underline.
        /// </summary>
        public bool DoubleUnderlineAllowed { get; }
    }
}
