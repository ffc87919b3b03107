namespace StatementModel
{
    /// <summary>
    /// The kinds of formula the statement writes and accepts.
    /// </summary>
    public enum FormulaType
    {
        /// <summary>Not a formula the statement understands.</summary>
        None,

        /// <summary>A total of cells of one column: "=SUM(C3:C8)" or "=C5+C9-C12".</summary>
        Total,

        /// <summary>The difference of two cells of one row: "=C4-D4".</summary>
        Variance,

        /// <summary>One cell as a percentage of another: "=ROUND(C4/D4*100,2)".</summary>
        Percent
    }
}
