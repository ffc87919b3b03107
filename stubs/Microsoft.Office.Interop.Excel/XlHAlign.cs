// Stand-in for the spreadsheet program's interop assembly (Microsoft.Office.Interop.Excel), which
// NuGet does not serve here. It holds only the enum members that this program uses; the values are
// its own.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Horizontal alignment of a cell.
    /// </summary>
    public enum XlHAlign
    {
        /// <summary>Aligned left.</summary>
        xlHAlignLeft = 1,

        /// <summary>Centred in the cell.</summary>
        xlHAlignCenter = 2,

        /// <summary>Centred across the selected cells.</summary>
        xlHAlignCenterAcrossSelection = 3,

        /// <summary>Aligned right.</summary>
        xlHAlignRight = 4
    }
}
