using System.Collections.Generic;
using System.Xml.Serialization;
using Quatalor.Common.QBAccess;

namespace StatementModel
{
    /// <summary>
    /// One column of a statement.
    /// </summary>
    public class Column
    {
        /// <summary>
        /// The cells a removal took from each row, given back when the column is inserted again.
        /// </summary>
        internal Dictionary<Row, Cell> RemovedCells = new Dictionary<Row, Cell>();

        /// <summary>
        /// What the column holds.
        /// </summary>
        [XmlAttribute]
        public ColumnType ColumnType { get; set; }

        /// <summary>
        /// The column's name, unique within its statement.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// The column's period relative to the statement's date range.
        /// </summary>
        public DateInfo DateInfo { get; set; } = new DateInfo();

        /// <summary>
        /// The column heading's format: a text with header field codes.
        /// </summary>
        public string DateDisplayFormat { get; set; } = string.Empty;

        /// <summary>
        /// The name of the row the column's formulas take as second operand; empty for none.
        /// </summary>
        [XmlAttribute]
        public string Operand2Name { get; set; } = string.Empty;

        /// <summary>
        /// The class filter of the column's amounts.
        /// </summary>
        internal FilterNamesCollection ClassFilter { get; set; }

        internal Column Clone()
        {
            Column copy = (Column) MemberwiseClone();
            copy.RemovedCells = new Dictionary<Row, Cell>();
            copy.DateInfo = DateInfo == null ? null : new DateInfo(DateInfo);
            return copy;
        }
    }
}
