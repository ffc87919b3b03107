namespace PrireTro.Properties
{
    /// <summary>
    /// Names of the template groups.
    /// </summary>
    public static class TemplateResources
    {
        /// <summary>Group of balance sheets.</summary>
        public static string TemplateGroupBalanceSheet => "Balance Sheet";

        /// <summary>Group of budget-to-actual statements.</summary>
        public static string TemplateGroupBudgetToActual => "Budget to Actual";

        /// <summary>Group of cash flow statements.</summary>
        public static string TemplateGroupCashFlow => "Cash Flow";

        /// <summary>Group of income statements.</summary>
        public static string TemplateGroupIncomeStatement => "Income Statement";

        /// <summary>Group of the other statements.</summary>
        public static string TemplateGroupOtherStatements => "Other Statements";

        /// <summary>Group of retained earnings statements.</summary>
        public static string TemplateGroupRetainedEarnings => "Retained Earnings";
    }
}
