namespace StatementModel.Properties
{
    /// <summary>
    /// The style names that statements use; each names a style of the default stylesheet.
    /// </summary>
    public static class StyleResources
    {
        /// <summary>The style of the label of a primary caption.</summary>
        public static string StyleAccountGroupLabel => "AccountGroupLabel";

        /// <summary>The style of the label of an account row.</summary>
        public static string StyleAccountLabel => "AccountLabel";

        /// <summary>The style of the label of a secondary caption.</summary>
        public static string StyleAccountSubGroupLabel => "AccountSubGroupLabel";

        /// <summary>The style of the amounts of an account row.</summary>
        public static string StyleAmounts => "Amounts";

        /// <summary>The style of the amounts of an account row, cash variant.</summary>
        public static string StyleAmountsC => "AmountsC";

        /// <summary>The style of the amounts of an account row, underlined.</summary>
        public static string StyleAmountsU => "AmountsU";

        /// <summary>The style of the column headings.</summary>
        public static string StyleColumnHeader => "ColumnHeader";

        /// <summary>The style of cells without a particular style.</summary>
        public static string StyleDefault => "Default";

        /// <summary>The style of the first center line of the footer.</summary>
        public static string StyleFooter1 => "Footer1";

        /// <summary>The style of the second center line of the footer.</summary>
        public static string StyleFooter2 => "Footer2";

        /// <summary>The style of the third center line of the footer.</summary>
        public static string StyleFooter3 => "Footer3";

        /// <summary>The style of the amounts of a group subtotal.</summary>
        public static string StyleGroupSubTotalAmounts => "GroupSubTotalAmounts";

        /// <summary>The style of the label of a group subtotal.</summary>
        public static string StyleGroupSubTotalLabel => "GroupSubTotalLabel";

        /// <summary>The style of the percentages of a group subtotal.</summary>
        public static string StyleGroupSubTotalPercent => "GroupSubTotalPercent";

        /// <summary>The style of the amounts of a group total.</summary>
        public static string StyleGroupTotalAmounts => "GroupTotalAmounts";

        /// <summary>The style of the amounts of a group total, underlined.</summary>
        public static string StyleGroupTotalAmountsU => "GroupTotalAmountsU";

        /// <summary>The style of the label of a group total.</summary>
        public static string StyleGroupTotalLabel => "GroupTotalLabel";

        /// <summary>The style of the percentages of a group total.</summary>
        public static string StyleGroupTotalPercent => "GroupTotalPercent";

        /// <summary>The style of the percentages of a group total, underlined.</summary>
        public static string StyleGroupTotalPercentU => "GroupTotalPercentU";

        /// <summary>The style of the first center line of the header.</summary>
        public static string StyleHeader1 => "Header1";

        /// <summary>The style of the second center line of the header.</summary>
        public static string StyleHeader2 => "Header2";

        /// <summary>The style of the third center line of the header.</summary>
        public static string StyleHeader3 => "Header3";

        /// <summary>The style of the fourth and further center lines of the header.</summary>
        public static string StyleHeader4 => "Header4";

        /// <summary>The style of the left text of the header and footer.</summary>
        public static string StyleHeaderFooterLeft => "HeaderFooterLeft";

        /// <summary>The style of the right text of the header and footer.</summary>
        public static string StyleHeaderFooterRight => "HeaderFooterRight";

        /// <summary>The style of the percentages of an account row.</summary>
        public static string StylePercent => "Percent";

        /// <summary>The style of the percentages of an account row, underlined.</summary>
        public static string StylePercentU => "PercentU";

        /// <summary>The style of a section heading.</summary>
        public static string StyleSectionHeader => "SectionHeader";

        /// <summary>The style of the amounts of a subtotal.</summary>
        public static string StyleSubtotalAmounts => "SubtotalAmounts";

        /// <summary>The style of the amounts of a subtotal, underlined.</summary>
        public static string StyleSubtotalAmountsU => "SubtotalAmountsU";

        /// <summary>The style of the label of a subtotal.</summary>
        public static string StyleSubtotalLabel => "SubtotalLabel";

        /// <summary>The style of the percentages of a subtotal.</summary>
        public static string StyleSubtotalPercent => "SubtotalPercent";

        /// <summary>The style of the percentages of a subtotal, underlined.</summary>
        public static string StyleSubtotalPercentU => "SubtotalPercentU";

        /// <summary>The style of the amounts of the total.</summary>
        public static string StyleTotalAmounts => "TotalAmounts";

        /// <summary>The style of the amounts of the total, double underlined.</summary>
        public static string StyleTotalAmountsDU => "TotalAmountsDU";

        /// <summary>The style of the label of the total.</summary>
        public static string StyleTotalLabel => "TotalLabel";

        /// <summary>The style of the percentages of the total.</summary>
        public static string StyleTotalPercent => "TotalPercent";
    }
}
