using System.Xml.Serialization;

namespace StatementModel
{
    /// <summary>
    /// One cell of a statement row.
    /// </summary>
    public class Cell
    {
        /// <summary>
        /// The stored value, caption or formula (a formula starts with "=").
        /// </summary>
        [XmlText]
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// The text the grid shows.
        /// </summary>
        [XmlIgnore]
        public string DesignText { get; set; } = string.Empty;

        /// <summary>
        /// The name of the cell's style in the stylesheet.
        /// </summary>
        [XmlAttribute]
        public string StyleName { get; set; } = string.Empty;

        /// <summary>
        /// The formula held in Text; empty when Text is no formula.
        /// </summary>
        public string Formula
        {
            get { return Text != null && Text.StartsWith("=") ? Text : string.Empty; }
        }

        internal Cell Clone()
        {
            return (Cell) MemberwiseClone();
        }
    }
}
