using StatementModel.Interfaces;

namespace StatementModel
{
    /// <summary>
    /// A statement's page header or footer.
    /// </summary>
    public class HeaderFooter : IHeaderFooter
    {
        /// <summary>
        /// Creates an empty header or footer.
        /// </summary>
        public HeaderFooter()
        {
        }

        internal HeaderFooter(IHeaderFooter other)
        {
            Left = other.Left;
            Center = other.Center;
            Right = other.Right;
        }

        /// <summary>
        /// The left text.
        /// </summary>
        public string Left { get; set; } = string.Empty;

        /// <summary>
        /// The center text; its lines are separated by "\n".
        /// </summary>
        public string Center { get; set; } = string.Empty;

        /// <summary>
        /// The right text.
        /// </summary>
        public string Right { get; set; } = string.Empty;
    }
}
