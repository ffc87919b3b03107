namespace StatementModel
{
    /// <summary>
    /// The accounting basis of a statement's amounts.
    /// </summary>
    public enum Basis
    {
        /// <summary>Income and expenses when earned or incurred.</summary>
        Accrual,

        /// <summary>Income and expenses when paid.</summary>
        Cash
    }
}
