using Quatalor.Common;

namespace StatementModel
{
    /// <summary>
    /// The company whose statements the book holds.
    /// </summary>
    public class ClientInfo
    {
        /// <summary>
        /// The company's name.
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// The first month of the company's fiscal year.
        /// </summary>
        public Month FirstMonthFiscalYear { get; set; } = Month.January;
    }
}
