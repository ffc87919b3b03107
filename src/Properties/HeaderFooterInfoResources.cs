namespace PrireTro.Properties
{
    /// <summary>
    /// Field codes of headers and footers.
    /// </summary>
    public static class HeaderFooterInfoResources
    {
        /// <summary>Field code of the company name.</summary>
        public static string CompanyNameFieldCode => "[CompanyName]";

        /// <summary>Field code of the statement type.</summary>
        public static string StatementTypeFieldCode => "[StatementType]";

        /// <summary>Field code of the basis.</summary>
        public static string BasisFieldCode => "[Basis]";

        /// <summary>Field code of the date prepared.</summary>
        public static string DatePreparedFieldCode => "[DatePrepared]";

        /// <summary>Format of the date prepared.</summary>
        public static string DatePreparedFieldDateFormat => "{0:d}";

        /// <summary>Field code of the page number.</summary>
        public static string PageNumberFieldCode => "[Page]";

        /// <summary>Page number shown in previews.</summary>
        public static string SamplePageNumber => "1";
    }
}
