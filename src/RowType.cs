namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// The row types the designer offers.
    /// </summary>
    public enum RowType
    {
        /// <summary>Not exactly one row selected.</summary>
        None,
        /// <summary>An empty row.</summary>
        Blank,
        /// <summary>A row of accounts.</summary>
        Account,
        /// <summary>The column headers.</summary>
        ColumnHeader,
        /// <summary>A group subtotal.</summary>
        GroupSubtotal,
        /// <summary>A group total.</summary>
        GroupTotal,
        /// <summary>A primary caption.</summary>
        PrimaryCaption,
        /// <summary>A secondary caption.</summary>
        SecondaryCaption,
        /// <summary>A subtotal.</summary>
        Subtotal,
        /// <summary>A total.</summary>
        Total
    }
}
