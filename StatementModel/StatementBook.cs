using System.Collections.ObjectModel;
using Quatalor.Common;
using StatementModel.Interfaces;

namespace StatementModel
{
    /// <summary>
    /// A company's statements and the stylesheet they are shown with.
    /// </summary>
    public class StatementBook : IWorkbook
    {
        /// <summary>
        /// The stylesheet of the book's statements.
        /// </summary>
        public Stylesheet Stylesheet { get; set; }

        /// <summary>
        /// The company.
        /// </summary>
        public ClientInfo ClientInfo { get; set; }

        /// <summary>
        /// The book's statements.
        /// </summary>
        public Collection<Statement> Statements { get; } = new Collection<Statement>();

        /// <summary>
        /// Adds the statement to the book.
        /// </summary>
        public void AddStatement(Statement statement)
        {
            Statements.Add(statement);
            statement.StatementBook = this;
        }

        /// <summary>
        /// Makes the stylesheet the book's stylesheet.
        /// </summary>
        public void ApplyStylesheet(Stylesheet stylesheet)
        {
            Stylesheet = stylesheet;
        }
    }
}
