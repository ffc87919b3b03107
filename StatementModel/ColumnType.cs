using System.Xml.Serialization;

namespace StatementModel
{
    /// <summary>
    /// What a statement column holds.
    /// </summary>
    public enum ColumnType
    {
        /// <summary>An empty column; also the fill column that widens the grid.</summary>
        Blank,

        /// <summary>The description column: captions, account names and total labels.</summary>
        Description,

        /// <summary>The description column under its other name.</summary>
        [XmlIgnore]
        AccountNames = Description,

        /// <summary>The accounts' numbers.</summary>
        AccountNumber,

        /// <summary>The accounts' actual balances.</summary>
        Actual,

        /// <summary>The accounts' budget figures.</summary>
        Budget,

        /// <summary>Actual as a percentage of budget.</summary>
        BudgetPercentage,

        /// <summary>The total across the amount columns of a row.</summary>
        GrandTotal,

        /// <summary>A row's amount as a percentage of the whole.</summary>
        PercentOfTheWhole,

        /// <summary>The balances as the accounting program reports them.</summary>
        QuickBooksData,

        /// <summary>A summary total of the amount columns.</summary>
        SummaryTotal,

        /// <summary>The difference between two amount columns.</summary>
        Variance,

        /// <summary>The difference between two amount columns as a percentage.</summary>
        VariancePercentage,

        /// <summary>Budget for the year to date of the prior year.</summary>
        BudgetYearToDatePrior,

        /// <summary>Budget for the year to date and the whole year.</summary>
        BudgetYearToDateYearly,

        /// <summary>Budget, actual and actual for the year.</summary>
        BudgetActualActualYearly,

        /// <summary>Budget, actual and actual for the year to date and the year.</summary>
        BudgetActualActualYearToDateYearly,

        /// <summary>Actual as a percentage of budget, as a formula.</summary>
        BudgetPercentOfBudget,

        /// <summary>Budget minus actual, as a formula.</summary>
        VarianceBudgetActual,

        /// <summary>Prior period minus actual, as a formula.</summary>
        VariancePriorActual,

        /// <summary>Yearly budget minus actual, as a formula.</summary>
        YearlyVarianceBudgetActual,

        /// <summary>Yearly prior minus actual, as a formula.</summary>
        YearlyVariancePriorActual,

        /// <summary>The period a row covers, as text.</summary>
        TimeSpanInformation,

        /// <summary>Declared for the window's unused column lists only.</summary>
        None,

        /// <summary>Declared for the window's unused column lists only.</summary>
        BudgetAmount,

        /// <summary>Declared for the window's unused column lists only.</summary>
        AmountP1,

        /// <summary>Declared for the window's unused column lists only.</summary>
        AmountP2,

        /// <summary>Declared for the window's unused column lists only.</summary>
        ActiveVariance,

        /// <summary>Declared for the window's unused column lists only.</summary>
        BudgetVariance,

        /// <summary>Declared for the window's unused column lists only.</summary>
        PercentOfBudget,

        /// <summary>Declared for the window's unused column lists only.</summary>
        Percentage
    }
}
