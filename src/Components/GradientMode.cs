namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// The direction of a <see cref="RoundedPanel"/>'s background gradient, from its first to its
    /// second colour.
    /// </summary>
    public enum GradientMode
    {
        /// <summary>From left to right.</summary>
        Horizontal,

        /// <summary>From top to bottom.</summary>
        Vertical,

        /// <summary>From the top left to the bottom right.</summary>
        ForwardDiagonal,

        /// <summary>From the top right to the bottom left.</summary>
        BackwardDiagonal
    }
}
