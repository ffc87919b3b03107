using System.Xml.Serialization;

namespace StatementModel
{
    /// <summary>
    /// The kinds of financial statement.
    /// </summary>
    public enum StatementTypes
    {
        /// <summary>Income and expenses of a period.</summary>
        IncomeStatement,

        /// <summary>Assets, liabilities and equity at a date.</summary>
        BalanceSheet,

        /// <summary>Actual amounts against the budget.</summary>
        BudgetToActual,

        /// <summary>The budget-to-actual statement under its other name.</summary>
        [XmlIgnore]
        BudgetStatement = BudgetToActual,

        /// <summary>Cash coming in and going out.</summary>
        CashFlow,

        /// <summary>The changes in retained earnings.</summary>
        RetainedEarningsStatement
    }
}
