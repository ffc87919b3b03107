using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quatalor.Common.QBAccess;

namespace StatementModel
{
    /// <summary>
    /// The design of a statement, stored as an XML template file (".qst"): its columns, its rows
    /// (account rows list their accounts, or expand to the accounts of their types and number
    /// range), its header and its footer.
    /// </summary>
    [XmlRoot("Template")]
    public class Template
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Template));

        /// <summary>
        /// The template's name.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// The kind of statement the template makes.
        /// </summary>
        [XmlAttribute("StatementType")]
        public StatementTypes StatementTypes { get; set; }

        /// <summary>
        /// The columns.
        /// </summary>
        public ColumnCollection Columns { get; set; } = new ColumnCollection();

        /// <summary>
        /// The rows; each holds one cell per column.
        /// </summary>
        [XmlArrayItem("Row", typeof(Row))]
        [XmlArrayItem("AccountRow", typeof(AccountRow))]
        public RowCollection Rows { get; set; } = new RowCollection();

        /// <summary>
        /// The page header.
        /// </summary>
        public HeaderFooter Header { get; set; } = new HeaderFooter();

        /// <summary>
        /// The page footer.
        /// </summary>
        public HeaderFooter Footer { get; set; } = new HeaderFooter();

        /// <summary>
        /// Reads the template file at <paramref name="path"/>, opened as a statement of type
        /// <paramref name="type"/>.
        /// </summary>
        public static Template Load(string path, StatementTypes type)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                Template template = (Template) Serializer.Deserialize(stream);
                template.StatementTypes = type;
                return template;
            }
        }

        /// <summary>
        /// Writes the template to <paramref name="path"/>.
        /// </summary>
        internal void Save(string path)
        {
            using (FileStream stream = File.Create(path))
            {
                Serializer.Serialize(stream, this);
            }
        }

        /// <summary>
        /// Builds the company's statement: the template's columns and rows, where an account row
        /// keeps the listed accounts that exist in <paramref name="accounts"/>, and an
        /// auto-expanding account row also takes every account of its types and number range that
        /// no row lists, one row per account described by the account's full name.
        /// </summary>
        public Statement GenerateStatement(AccountCollection accounts, StatementBook book)
        {
            Statement statement = new Statement();
            statement.Name = Name;
            statement.StatementTypes = StatementTypes;
            statement.Accounts = accounts;
            statement.StatementBook = book;
            statement.Header = new HeaderFooter(Header);
            statement.Footer = new HeaderFooter(Footer);
            foreach (Column column in Columns)
            {
                statement.Columns.Add(column.Clone());
            }

            List<Row> addedRows = new List<Row>();
            HashSet<string> placed = new HashSet<string>(Rows.SelectMany(row => row.AccountNames).Where(accounts.Contains));
            foreach (Row templateRow in Rows)
            {
                Row row = templateRow.Clone();
                row.AccountNames = new Collection<string>(row.AccountNames.Where(accounts.Contains).Distinct().ToList());
                AccountRow accountRow = row as AccountRow;
                List<Account> expansion = accountRow != null && accountRow.AutoExpand
                    ? accounts.Where(account => accountRow.Covers(account) && placed.Add(account.FullName)).ToList()
                    : new List<Account>();
                bool takesExpansion = row.AccountNames.Count == 0 && expansion.Count > 0;
                if (takesExpansion)
                {
                    row.AccountNames.Add(expansion[0].FullName);
                    expansion.RemoveAt(0);
                }
                statement.AddGeneratedRow(row, takesExpansion);

                foreach (Account account in expansion)
                {
                    Row expandedRow = templateRow.Clone();
                    expandedRow.Name = null;
                    expandedRow.AccountNames = new Collection<string> { account.FullName };
                    statement.AddGeneratedRow(expandedRow, true);
                    addedRows.Add(expandedRow);
                }
            }

            statement.CompleteGeneration(addedRows);
            return statement;
        }
    }
}
