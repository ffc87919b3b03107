using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// A panel with a gradient background, rounded corners and an optional border.
    /// </summary>
    public class RoundedPanel : Panel
    {
        /// <summary>
        /// Creates the panel; it repaints whenever it is resized.
        /// </summary>
        public RoundedPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The colour the gradient starts with.
        /// </summary>
        public Color BackgroundColor1 { get; set; } = Color.White;

        /// <summary>
        /// The colour the gradient ends with.
        /// </summary>
        public Color BackgroundColor2 { get; set; } = Color.White;

        /// <summary>
        /// The colour of the border.
        /// </summary>
        public Color BorderColor { get; set; } = Color.Gray;

        /// <summary>
        /// The width of the border in pixels; 0 draws the thinnest line.
        /// </summary>
        public int BorderWidth { get; set; } = 1;

        /// <summary>
        /// The corners that are rounded.
        /// </summary>
        public CornerModes CornerMode { get; set; } = CornerModes.All;

        /// <summary>
        /// The radius of the rounded corners in pixels.
        /// </summary>
        public int Curvature { get; set; } = 10;

        /// <summary>
        /// The direction of the gradient.
        /// </summary>
        public GradientMode GradientMode { get; set; } = GradientMode.Vertical;

        /// <summary>
        /// Whether the rounded border is drawn: <see cref="BorderStyle.None"/> draws none.
        /// </summary>
        public BorderStyle RoundedBorderStyle { get; set; } = BorderStyle.None;

        /// <summary>
        /// Paints the parent's background, then the gradient inside the rounded outline and the
        /// border along it.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (Width < 2 || Height < 2)
            {
                return;
            }

            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = CreateOutline(bounds))
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(bounds, BackgroundColor1, BackgroundColor2,
                    (LinearGradientMode) GradientMode))
                {
                    e.Graphics.FillPath(brush, path);
                }
                if (RoundedBorderStyle != BorderStyle.None)
                {
                    using (Pen pen = new Pen(BorderColor, BorderWidth))
                    {
                        e.Graphics.DrawPath(pen, path);
                    }
                }
            }
        }

        /// <summary>
        /// The outline of <paramref name="bounds"/> with the corners of <see cref="CornerMode"/>
        /// rounded by <see cref="Curvature"/>.
        /// </summary>
        private GraphicsPath CreateOutline(Rectangle bounds)
        {
            int diameter = Math.Min(2 * Math.Max(Curvature, 0), Math.Min(bounds.Width, bounds.Height));
            GraphicsPath path = new GraphicsPath();
            AddCorner(path, CornerModes.TopLeft, bounds.Left, bounds.Top, diameter, 180);
            AddCorner(path, CornerModes.TopRight, bounds.Right - diameter, bounds.Top, diameter, 270);
            AddCorner(path, CornerModes.BottomRight, bounds.Right - diameter, bounds.Bottom - diameter, diameter, 0);
            AddCorner(path, CornerModes.BottomLeft, bounds.Left, bounds.Bottom - diameter, diameter, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Adds one corner to the outline: a quarter arc in the square at (x, y) when the corner is
        /// rounded, else the square's outer corner point.
        /// </summary>
        private void AddCorner(GraphicsPath path, CornerModes corner, int x, int y, int diameter, float startAngle)
        {
            if ((CornerMode & corner) == corner && diameter > 0)
            {
                path.AddArc(x, y, diameter, diameter, startAngle, 90);
            }
            else
            {
                int cornerX = (corner == CornerModes.TopLeft || corner == CornerModes.BottomLeft) ? x : x + diameter;
                int cornerY = (corner == CornerModes.TopLeft || corner == CornerModes.TopRight) ? y : y + diameter;
                path.AddLine(cornerX, cornerY, cornerX, cornerY);
            }
        }
    }
}
