namespace PrireTro.Properties
{
    /// <summary>
    /// Preview samples of the appearance page.
    /// </summary>
    public static class FormattingResources
    {
        /// <summary>Sample: column header.</summary>
        public static string StyleSampleColumnHeader => "Jan - Dec";

        /// <summary>Sample: group header label.</summary>
        public static string StyleSampleGroupHeaderLabel => "Income";

        /// <summary>Sample: normal text.</summary>
        public static string StyleSampleNormal => "Normal";

        /// <summary>Sample: account subgroup label.</summary>
        public static string StyleSampleAccount4Label => "Sales";

        /// <summary>Sample: account amount with currency sign.</summary>
        public static string StyleSampleAccountAmountDollar => "$ 1,234.00";

        /// <summary>Sample: account percent.</summary>
        public static string StyleSampleAccountPercent => "12.5%";

        /// <summary>Sample: negative underlined account amount.</summary>
        public static string StyleSampleAccountAmountNegativeUnderline => "(250.00)";

        /// <summary>Sample: negative underlined account percent.</summary>
        public static string StyleSampleAccountPercentNegativeUnderline => "(2.5%)";

        /// <summary>Sample: group subtotal label.</summary>
        public static string StyleSampleTotal4Label => "Total Sales";

        /// <summary>Sample: group subtotal amount.</summary>
        public static string StyleSampleTotal4Amount => "984.00";

        /// <summary>Sample: group subtotal percent.</summary>
        public static string StyleSampleTotal4Percent => "10.0%";

        /// <summary>Sample: account label.</summary>
        public static string StyleSampleAccountLabel => "Revenue";

        /// <summary>Sample: underlined account amount.</summary>
        public static string StyleSampleAccountAmountUnderline => "500.00";

        /// <summary>Sample: underlined account percent.</summary>
        public static string StyleSampleAccountPercentUnderline => "5.1%";

        /// <summary>Sample: group total label.</summary>
        public static string StyleSampleTotal3Label => "Total Income";

        /// <summary>Sample: group total amount.</summary>
        public static string StyleSampleTotal3Amount => "1,484.00";

        /// <summary>Sample: group total percent.</summary>
        public static string StyleSampleTotal3Percent => "15.1%";

        /// <summary>Sample: account amount.</summary>
        public static string StyleSampleAccountAmount => "1,234.00";

        /// <summary>Sample: second account percent.</summary>
        public static string StyleSampleAccountPercent8 => "8.0%";

        /// <summary>Sample: second underlined account amount.</summary>
        public static string StyleSampleAccountAmountUnderline2 => "616.00";

        /// <summary>Sample: third account percent.</summary>
        public static string StyleSampleAccountPercent4 => "4.0%";

        /// <summary>Sample: underlined group total amount.</summary>
        public static string StyleSampleTotal3AmountUnderline => "1,850.00";

        /// <summary>Sample: underlined group total percent.</summary>
        public static string StyleSampleTotal3Percent12 => "12.0%";

        /// <summary>Sample: subtotal label.</summary>
        public static string StyleSampleTotal2Label => "Gross Profit";

        /// <summary>Sample: underlined subtotal amount.</summary>
        public static string StyleSampleTotal2AmountUnderline => "3,334.00";

        /// <summary>Sample: subtotal percent.</summary>
        public static string StyleSampleTotal2Percent => "27.1%";

        /// <summary>Sample: total label.</summary>
        public static string StyleSampleTotal1Label => "Net Income";

        /// <summary>Sample: total amount with currency sign.</summary>
        public static string StyleSampleTotal1AmountDollar => "$ 3,334.00";

        /// <summary>Sample: total percent.</summary>
        public static string StyleSampleTotal1Percent => "100.0%";

        /// <summary>Sample: left header.</summary>
        public static string StyleSampleLeftHeader => "10:30 AM";

        /// <summary>Sample: first header line.</summary>
        public static string StyleSampleHeader1 => "Company Name";

        /// <summary>Sample: second header line.</summary>
        public static string StyleSampleHeader2 => "Income Statement";

        /// <summary>Sample: third header line.</summary>
        public static string StyleSampleHeader3 => "Accrual Basis";

        /// <summary>Sample: fourth header line.</summary>
        public static string StyleSampleHeader4 => "January through December";

        /// <summary>Sample: right header.</summary>
        public static string StyleSampleRightHeader => "Page 1";

        /// <summary>Sample: section header.</summary>
        public static string StyleSampleSectionHeader => "Section Header";

        /// <summary>Sample: left footer.</summary>
        public static string StyleSampleLeftFooter => "01/31/2025";

        /// <summary>Sample: center footer.</summary>
        public static string StyleSampleCenterFooter => "Confidential";

        /// <summary>Sample: right footer.</summary>
        public static string StyleSampleRightFooter => "Page 1";
    }
}
