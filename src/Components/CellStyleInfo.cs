using System.Windows.Forms;
using Quatalor.Common;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// A stylesheet style together with the grid cell style converted from it.
    /// </summary>
    public class CellStyleInfo
    {
        /// <summary>
        /// Creates the pair of a style and its cell style.
        /// </summary>
        public CellStyleInfo(Style iswStyle, DataGridViewCellStyle cellStyle)
        {
            IswStyle = iswStyle;
            CellStyle = cellStyle;
        }

        /// <summary>
        /// The stylesheet style.
        /// </summary>
        public Style IswStyle { get; set; }

        /// <summary>
        /// The cell style the grids paint with; rebuilt whenever <see cref="IswStyle"/> changes.
        /// </summary>
        public DataGridViewCellStyle CellStyle { get; set; }
    }
}
