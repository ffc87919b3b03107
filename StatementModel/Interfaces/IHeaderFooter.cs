namespace StatementModel.Interfaces
{
    /// <summary>
    /// The texts of a page header or footer; they may hold field codes such as [CompanyName].
    /// </summary>
    public interface IHeaderFooter
    {
        /// <summary>
        /// The left text.
        /// </summary>
        string Left { get; set; }

        /// <summary>
        /// The center text; its lines are separated by "\n".
        /// </summary>
        string Center { get; set; }

        /// <summary>
        /// The right text.
        /// </summary>
        string Right { get; set; }
    }
}
