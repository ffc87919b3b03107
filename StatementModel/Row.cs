using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace StatementModel
{
    /// <summary>
    /// One row of a statement: its type and one cell per column.
    /// </summary>
    public class Row
    {
        /// <summary>
        /// Creates a plain text row.
        /// </summary>
        public Row()
        {
            Cells = new Collection<Cell>();
            AccountNames = new Collection<string>();
        }

        internal Row(RowType rowType) : this()
        {
            RowType = OriginalRowType = rowType;
        }

        /// <summary>
        /// The row's name, unique within its statement (e.g. "R7").
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// The row's type.
        /// </summary>
        [XmlAttribute]
        public RowType RowType { get; set; }

        /// <summary>
        /// The type the row was created with.
        /// </summary>
        [XmlAttribute]
        public RowType OriginalRowType { get; set; }

        /// <summary>
        /// The row's label, e.g. the full name of its account; the description column shows it.
        /// </summary>
        [XmlAttribute]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Whether the row's account amounts are shown with the opposite sign.
        /// </summary>
        [XmlAttribute]
        public bool ReverseSign { get; set; }

        /// <summary>
        /// The cells, one per column of the statement.
        /// </summary>
        [XmlArrayItem("Cell")]
        public Collection<Cell> Cells { get; private set; }

        /// <summary>
        /// The full names of the accounts the row shows.
        /// </summary>
        [XmlArrayItem("Account")]
        public Collection<string> AccountNames { get; set; }

        /// <summary>
        /// The texts the grid shows, one per cell.
        /// </summary>
        public string[] ConvertCellTextsToArray()
        {
            return Cells.Select(cell => cell.DesignText).ToArray();
        }

        /// <summary>
        /// A copy of the row with its own cells and account names.
        /// </summary>
        internal virtual Row Clone()
        {
            Row copy = (Row) MemberwiseClone();
            copy.Cells = new Collection<Cell>(Cells.Select(cell => cell.Clone()).ToList());
            copy.AccountNames = new Collection<string>(AccountNames.ToList());
            return copy;
        }
    }
}
