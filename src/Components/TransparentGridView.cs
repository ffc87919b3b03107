using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// A grid that shows its parent's background under its cells, so that cells with a
    /// transparent back colour show e.g. the gradient of a <see cref="RoundedPanel"/>.
    /// </summary>
    public class TransparentGridView : DataGridView
    {
        /// <summary>
        /// Creates the grid and adds it to <paramref name="container"/>, which disposes it.
        /// </summary>
        public TransparentGridView(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Sizes the grid to the height of its visible rows plus the column headers when they are
        /// shown, so that it neither scrolls nor shows empty space below the rows.
        /// </summary>
        public void AdjustHeightByRows()
        {
            int height = Rows.GetRowsHeight(DataGridViewElementStates.Visible);
            if (ColumnHeadersVisible)
            {
                height += ColumnHeadersHeight;
            }
            Height = height + (Height - ClientSize.Height);
        }

        /// <summary>
        /// Leaves the cells' backgrounds to <see cref="OnCellPainting"/>, so that a row is not
        /// filled before its cells are painted.
        /// </summary>
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            base.OnRowPrePaint(e);
            e.PaintParts &= ~DataGridViewPaintParts.Background;
        }

        /// <summary>
        /// Fills a cell with its back colour (its selection colour when selected) unless that
        /// colour is transparent, so that the background painted before shows through; then
        /// paints the cell's other parts.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled || e.RowIndex < 0)
            {
                return;
            }

            bool selected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
            Color backColor = selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor;
            if (backColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(backColor))
                {
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                }
            }
            e.Paint(e.ClipBounds, e.PaintParts & ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground));
            e.Handled = true;
        }

        /// <summary>
        /// Paints the parent's background instead of the grid's background colour.
        /// </summary>
        protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
        {
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(-Left, -Top);
            Rectangle parentClip = clipBounds;
            parentClip.Offset(Left, Top);
            using (PaintEventArgs args = new PaintEventArgs(graphics, parentClip))
            {
                InvokePaintBackground(Parent, args);
                InvokePaint(Parent, args);
            }
            graphics.Restore(state);
        }
    }
}
