using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Excel;

namespace Quatalor.Common
{
    /// <summary>
    /// Underline styles of a style's font.
    /// </summary>
    public enum IswUnderlineStyle
    {
        /// <summary>No underline.</summary>
        xlUnderlineStyleNone,

        /// <summary>Single underline.</summary>
        xlUnderlineStyleSingle,

        /// <summary>Double underline.</summary>
        xlDouble,

        /// <summary>Single accounting underline.</summary>
        iswUnderlineStyleAccounting,

        /// <summary>Double accounting underline.</summary>
        iswUnderlineStyleDoubleAccounting,

        /// <summary>The single accounting underline under the name the grid uses.</summary>
        AccountingSingle = iswUnderlineStyleAccounting
    }

    /// <summary>
    /// The centred horizontal alignments that the designer tells apart.
    /// </summary>
    public static class IswAlignments
    {
        /// <summary>Centred in the cell.</summary>
        public const XlHAlign CENTER = XlHAlign.xlHAlignCenter;

        /// <summary>Centred across the selected cells.</summary>
        public const XlHAlign CENTERACROSSSELECTION = XlHAlign.xlHAlignCenterAcrossSelection;
    }

    /// <summary>
    /// The font of a style.
    /// </summary>
    public class IswFont
    {
        /// <summary>Font family name.</summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>Size in points.</summary>
        [XmlAttribute]
        public double Size { get; set; }

        /// <summary>Whether the font is bold.</summary>
        [XmlAttribute]
        public bool Bold { get; set; }

        /// <summary>Whether the font is italic.</summary>
        [XmlAttribute]
        public bool Italic { get; set; }

        /// <summary>The underline style.</summary>
        [XmlAttribute]
        public IswUnderlineStyle UnderlineIswStyle { get; set; }
    }

    /// <summary>
    /// A named cell style: font, indent level and horizontal alignment.
    /// </summary>
    public class Style
    {
        /// <summary>The style's name.</summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>The style's font.</summary>
        public IswFont Font { get; set; }

        /// <summary>Number of indent steps from the left.</summary>
        [XmlAttribute]
        public int IndentLevel { get; set; }

        /// <summary>The horizontal alignment.</summary>
        [XmlAttribute]
        public XlHAlign HorizontalIswAlignment { get; set; }
    }

    /// <summary>
    /// A named set of styles, kept in an XML file.
    /// </summary>
    public class Stylesheet
    {
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(Stylesheet));

        /// <summary>The stylesheet's name.</summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>The styles of the sheet.</summary>
        [XmlElement("Style")]
        public List<Style> Styles { get; set; } = new List<Style>();

        /// <summary>
        /// Where the sheet lives: either its file or the folder that holds it (then the file is
        /// <see cref="Name"/> with the stylesheet extension).
        /// </summary>
        [XmlIgnore]
        public string Path { get; set; }

        /// <summary>
        /// The sheet's file; empty when <see cref="Path"/> is not set.
        /// </summary>
        [XmlIgnore]
        public string FullPath
        {
            get
            {
                if (string.IsNullOrEmpty(Path))
                {
                    return string.Empty;
                }

                string extension = FileTypeHelper.GetFileTypeExtension(FileTypeHelper.FileType.Stylesheet);
                if (string.Equals(System.IO.Path.GetExtension(Path), extension, StringComparison.OrdinalIgnoreCase))
                {
                    return Path;
                }

                return System.IO.Path.Combine(Path, System.IO.Path.ChangeExtension(Name, extension));
            }
        }

        /// <summary>
        /// Writes the sheet as XML to <paramref name="fileName"/> (creating its folder) and makes
        /// that file the sheet's <see cref="Path"/>.
        /// </summary>
        public void Save(string fileName)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName)));
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                _serializer.Serialize(writer, this, namespaces);
            }

            Path = fileName;
        }

        /// <summary>
        /// Reads a sheet saved by <see cref="Save"/>; null when the file is missing or unreadable.
        /// </summary>
        public static Stylesheet Load(string fileName)
        {
            try
            {
                using (StreamReader reader = new StreamReader(fileName))
                {
                    Stylesheet sheet = (Stylesheet)_serializer.Deserialize(reader);
                    sheet.Path = fileName;
                    return sheet;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException)
            {
                QuatalorLogger.LogException(ex);
                return null;
            }
        }
    }

    /// <summary>
    /// Conversions of styles for the grids, and the stylesheet files of a folder.
    /// </summary>
    public static class StyleUtils
    {
        /// <summary>Left padding in pixels per indent level.</summary>
        private const int IndentPixels = 10;

        /// <summary>
        /// A grid cell style with the style's font, a left padding that grows with its indent
        /// level, and its horizontal alignment.
        /// </summary>
        public static DataGridViewCellStyle ConvertStyle(Style style)
        {
            FontStyle fontStyle = FontStyle.Regular;
            if (style.Font.Bold)
            {
                fontStyle |= FontStyle.Bold;
            }
            if (style.Font.Italic)
            {
                fontStyle |= FontStyle.Italic;
            }
            if (style.Font.UnderlineIswStyle != IswUnderlineStyle.xlUnderlineStyleNone)
            {
                fontStyle |= FontStyle.Underline;
            }

            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Font = new Font(style.Font.Name, (float)style.Font.Size, fontStyle);
            cellStyle.ForeColor = Color.Black;
            cellStyle.Padding = new Padding(style.IndentLevel * IndentPixels, 0, 0, 0);
            switch (style.HorizontalIswAlignment)
            {
                case XlHAlign.xlHAlignCenter:
                case XlHAlign.xlHAlignCenterAcrossSelection:
                    cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    break;
                case XlHAlign.xlHAlignRight:
                    cellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    break;
                default:
                    cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    break;
            }

            return cellStyle;
        }

        /// <summary>
        /// The stylesheet files of a folder, by name; none when the folder does not exist.
        /// </summary>
        public static FileInfo[] GetStylesheetsFileInfo(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return new FileInfo[0];
            }

            string extension = FileTypeHelper.GetFileTypeExtension(FileTypeHelper.FileType.Stylesheet);
            FileInfo[] files = Array.FindAll(new DirectoryInfo(folder).GetFiles(),
                file => string.Equals(file.Extension, extension, StringComparison.OrdinalIgnoreCase));
            Array.Sort(files, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            return files;
        }
    }
}
