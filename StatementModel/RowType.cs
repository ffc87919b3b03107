namespace StatementModel
{
    /// <summary>
    /// What a statement row holds.
    /// </summary>
    public enum RowType
    {
        /// <summary>Plain text, or an empty line.</summary>
        NonText,

        /// <summary>The column headings.</summary>
        ColumnHeader,

        /// <summary>A top-level caption.</summary>
        PrimaryCaption,

        /// <summary>A caption below a primary caption.</summary>
        SecondaryCaption,

        /// <summary>One or more accounts and their amounts.</summary>
        Account,

        /// <summary>The subtotal of a group.</summary>
        GroupSubtotal,

        /// <summary>The total of a group.</summary>
        GroupTotal,

        /// <summary>A subtotal.</summary>
        Subtotal,

        /// <summary>The statement's total.</summary>
        Total
    }
}
