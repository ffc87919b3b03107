using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StatementModel;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// The list of a style set's style names, each drawn in its own style. Choosing a name
    /// raises <see cref="StyleSelectionChanged"/> with the names of the styles that change with it.
    /// </summary>
    public class AppearanceToolBox : UserControl
    {
        private readonly ListBox _styleList;
        private Dictionary<string, CellStyleInfo> _cellStyles = new Dictionary<string, CellStyleInfo>();
        private bool _selectingInCode;

        /// <summary>
        /// Creates the empty list.
        /// </summary>
        public AppearanceToolBox()
        {
            _styleList = new ListBox();
            _styleList.Dock = DockStyle.Fill;
            _styleList.BorderStyle = BorderStyle.None;
            _styleList.IntegralHeight = false;
            _styleList.DrawMode = DrawMode.OwnerDrawVariable;
            _styleList.MeasureItem += StyleList_MeasureItem;
            _styleList.DrawItem += StyleList_DrawItem;
            _styleList.SelectedIndexChanged += StyleList_SelectedIndexChanged;
            Controls.Add(_styleList);
        }

        /// <summary>
        /// Raised when the user chooses a style; the arguments hold its related style names.
        /// </summary>
        public event EventHandler<StyleSelectionArgs> StyleSelectionChanged;

        /// <summary>
        /// The styles to list, by name.
        /// </summary>
        public Dictionary<string, CellStyleInfo> CellStyles
        {
            get { return _cellStyles; }
            set
            {
                _cellStyles = value;
                UpdateView();
            }
        }

        /// <summary>
        /// Selects <paramref name="styleName"/> in the list without raising
        /// <see cref="StyleSelectionChanged"/>; a name not listed clears the selection.
        /// </summary>
        public void SelectStyle(string styleName)
        {
            _selectingInCode = true;
            _styleList.SelectedIndex = _styleList.Items.IndexOf(styleName);
            _selectingInCode = false;
        }

        /// <summary>
        /// Lists the names again and redraws them in their current styles, keeping the selection.
        /// </summary>
        public void UpdateView()
        {
            object selected = _styleList.SelectedItem;
            _selectingInCode = true;
            _styleList.BeginUpdate();
            _styleList.Items.Clear();
            foreach (string name in _cellStyles.Keys)
            {
                _styleList.Items.Add(name);
            }
            _styleList.SelectedIndex = selected == null ? -1 : _styleList.Items.IndexOf(selected);
            _styleList.EndUpdate();
            _selectingInCode = false;
        }

        private void StyleList_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = GetFont(e.Index).Height + 4;
        }

        private void StyleList_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }

            e.DrawBackground();
            Color styleColor = GetStyleInfo(e.Index).CellStyle.ForeColor;
            Color color = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                ? SystemColors.HighlightText
                : (styleColor.IsEmpty ? ForeColor : styleColor);
            TextRenderer.DrawText(e.Graphics, (string) _styleList.Items[e.Index], GetFont(e.Index), e.Bounds, color,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        private void StyleList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = _styleList.SelectedItem as string;
            if (!_selectingInCode && name != null && StyleSelectionChanged != null)
            {
                StyleSelectionChanged(this, new StyleSelectionArgs(Statement.GetRelatedStyles(name)));
            }
        }

        private CellStyleInfo GetStyleInfo(int index)
        {
            return _cellStyles[(string) _styleList.Items[index]];
        }

        private Font GetFont(int index)
        {
            Font font = index < 0 ? null : GetStyleInfo(index).CellStyle.Font;
            return font ?? Font;
        }
    }
}
