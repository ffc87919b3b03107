using System;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// The corners of a <see cref="RoundedPanel"/> that are rounded.
    /// </summary>
    [Flags]
    public enum CornerModes
    {
        /// <summary>No corner is rounded.</summary>
        None = 0,

        /// <summary>The top left corner.</summary>
        TopLeft = 1,

        /// <summary>The top right corner.</summary>
        TopRight = 2,

        /// <summary>The bottom left corner.</summary>
        BottomLeft = 4,

        /// <summary>The bottom right corner.</summary>
        BottomRight = 8,

        /// <summary>All four corners.</summary>
        All = TopLeft | TopRight | BottomLeft | BottomRight
    }
}
