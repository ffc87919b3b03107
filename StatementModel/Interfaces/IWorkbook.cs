using Quatalor.Common;

namespace StatementModel.Interfaces
{
    /// <summary>
    /// A book of statements that takes a stylesheet.
    /// </summary>
    public interface IWorkbook
    {
        /// <summary>
        /// Makes the stylesheet the book's stylesheet.
        /// </summary>
        void ApplyStylesheet(Stylesheet stylesheet);
    }
}
