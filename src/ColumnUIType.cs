namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// The column types the designer offers.
    /// </summary>
    public enum ColumnUIType
    {
        /// <summary>Not exactly one column selected.</summary>
        None,
        /// <summary>An empty column.</summary>
        Blank,
        /// <summary>The account names (description) column.</summary>
        Description,
        /// <summary>The account numbers.</summary>
        AccountNumber,
        /// <summary>Actual amounts.</summary>
        Actual,
        /// <summary>Budget amounts.</summary>
        Budget,
        /// <summary>Actual as a percentage of budget.</summary>
        BudgetPercentage,
        /// <summary>The grand total.</summary>
        GrandTotal,
        /// <summary>Percentage of the whole.</summary>
        PercentOfTheWhole,
        /// <summary>Amounts from the accounting data.</summary>
        QuickBooksData,
        /// <summary>The summary total.</summary>
        SummaryTotal,
        /// <summary>The variance.</summary>
        Variance,
        /// <summary>The variance as a percentage.</summary>
        VariancePercentage
    }
}
