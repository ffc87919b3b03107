using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quatalor.Common;
using StatementModel;
using StatementModel.Interfaces;

namespace PrireTro.StatementDesigner.Components
{
    /// <summary>
    /// The editor of a statement's header or footer: a left, a center and a right text box side
    /// by side, showing the texts of <see cref="HeaderFooter"/> and writing every edit back to it.
    /// Each line of a box is shown in the style of its line number (the last style serves the
    /// lines beyond); only the center box has several lines. Field codes dragged onto a box are
    /// inserted where they are dropped.
    /// </summary>
    public class HeaderFooterControl : UserControl
    {
        private static readonly Color _dragMarkColor = Color.Ivory;

        private readonly RichTextBox _leftBox;
        private readonly RichTextBox _centerBox;
        private readonly RichTextBox _rightBox;
        private IHeaderFooter _headerFooter;
        private List<Style> _leftLineStyles = new List<Style>();
        private List<Style> _centerLineStyles = new List<Style>();
        private List<Style> _rightLineStyles = new List<Style>();
        private Style _selectedStyle;
        private bool _updating;

        /// <summary>
        /// Creates the editor with three empty boxes.
        /// </summary>
        public HeaderFooterControl()
        {
            _leftBox = CreateBox(false);
            _centerBox = CreateBox(true);
            _rightBox = CreateBox(false);
            Controls.AddRange(new Control[] { _leftBox, _centerBox, _rightBox });
        }

        /// <summary>
        /// Raised when a field code is dragged onto one of the boxes.
        /// </summary>
        public event EventHandler ChildControlDragEnter;

        /// <summary>
        /// Raised when the style of the focused line changes: on entering a box and when the
        /// caret moves to a line of another style.
        /// </summary>
        public event EventHandler<StyleChangeArgs> StyleSelectionChanged;

        /// <summary>
        /// The header or footer edited; setting it shows its texts.
        /// </summary>
        public IHeaderFooter HeaderFooter
        {
            get { return _headerFooter; }
            set
            {
                _headerFooter = value;
                ShowText(_leftBox, value.Left);
                ShowText(_centerBox, value.Center);
                ShowText(_rightBox, value.Right);
            }
        }

        /// <summary>
        /// The statement whose header or footer is edited.
        /// </summary>
        public Statement Statement { get; set; }

        /// <summary>
        /// The styles of the left box's lines.
        /// </summary>
        public List<Style> LeftLineStyles
        {
            get { return _leftLineStyles; }
            set
            {
                _leftLineStyles = value;
                ApplyLineStyles(_leftBox);
            }
        }

        /// <summary>
        /// The styles of the center box's lines, by line number.
        /// </summary>
        public List<Style> CenterLineStyles
        {
            get { return _centerLineStyles; }
            set
            {
                _centerLineStyles = value;
                ApplyLineStyles(_centerBox);
            }
        }

        /// <summary>
        /// The styles of the right box's lines.
        /// </summary>
        public List<Style> RightLineStyles
        {
            get { return _rightLineStyles; }
            set
            {
                _rightLineStyles = value;
                ApplyLineStyles(_rightBox);
            }
        }

        /// <summary>
        /// Whether one of the boxes has the focus.
        /// </summary>
        public bool HasFocus
        {
            get { return FocusedBox != null; }
        }

        /// <summary>
        /// The style name of the line holding the caret in the focused box; empty when no box has
        /// the focus.
        /// </summary>
        public string CurrentStyleName
        {
            get
            {
                Style style = GetCaretLineStyle(FocusedBox);
                return style == null ? string.Empty : style.Name;
            }
        }

        private RichTextBox FocusedBox
        {
            get
            {
                if (_leftBox.Focused)
                {
                    return _leftBox;
                }
                if (_centerBox.Focused)
                {
                    return _centerBox;
                }
                return _rightBox.Focused ? _rightBox : null;
            }
        }

        /// <summary>
        /// Replaces the focused box's selection with <paramref name="fieldCode"/>.
        /// </summary>
        public void InsertFieldCodeAtSelection(string fieldCode)
        {
            FocusedBox.SelectedText = fieldCode;
        }

        /// <summary>
        /// Deletes the focused box's selected text.
        /// </summary>
        public void DeleteSelection()
        {
            FocusedBox.SelectedText = string.Empty;
        }

        /// <summary>
        /// Moves the focused box's selected text to the clipboard.
        /// </summary>
        public void CutSelectionToClipboard()
        {
            FocusedBox.Cut();
        }

        /// <summary>
        /// Copies the focused box's selected text to the clipboard.
        /// </summary>
        public void CopySelectionToClipboard()
        {
            FocusedBox.Copy();
        }

        /// <summary>
        /// Replaces the focused box's selection with the clipboard's text, without its formatting.
        /// </summary>
        public void PasteSelectionFromClipboard()
        {
            FocusedBox.SelectedText = Clipboard.GetText();
        }

        /// <summary>
        /// Whether text is selected in the focused box.
        /// </summary>
        public bool IsTextSelected()
        {
            return FocusedBox.SelectionLength > 0;
        }

        /// <summary>
        /// Whether the clipboard holds text to paste.
        /// </summary>
        public bool IsPasteAvailable()
        {
            return Clipboard.ContainsText();
        }

        /// <summary>
        /// Clears the mark that shows a box being dragged over.
        /// </summary>
        public void ChildControlDragLeave(EventArgs e)
        {
            _leftBox.BackColor = _centerBox.BackColor = _rightBox.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Lays the boxes out side by side: a quarter, a half and a quarter of the width.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int sideWidth = ClientSize.Width / 4;
            int height = ClientSize.Height;
            _leftBox.SetBounds(0, 0, sideWidth, height);
            _centerBox.SetBounds(sideWidth, 0, ClientSize.Width - 2 * sideWidth, height);
            _rightBox.SetBounds(ClientSize.Width - sideWidth, 0, sideWidth, height);
        }

        private RichTextBox CreateBox(bool multiline)
        {
            RichTextBox box = new RichTextBox();
            box.Multiline = multiline;
            box.DetectUrls = false;
            box.BorderStyle = BorderStyle.FixedSingle;
            box.ScrollBars = RichTextBoxScrollBars.None;
            box.AllowDrop = true;
            box.TextChanged += Box_TextChanged;
            box.Enter += Box_Enter;
            box.SelectionChanged += Box_CaretMoved;
            box.Leave += Box_Leave;
            box.DragEnter += Box_DragEnter;
            box.DragOver += Box_DragOver;
            box.DragLeave += Box_DragLeave;
            box.DragDrop += Box_DragDrop;
            return box;
        }

        private List<Style> GetLineStyles(RichTextBox box)
        {
            if (box == _leftBox)
            {
                return _leftLineStyles;
            }
            return box == _centerBox ? _centerLineStyles : _rightLineStyles;
        }

        /// <summary>
        /// The style of <paramref name="box"/>'s caret line; null for no box or a box without
        /// styles.
        /// </summary>
        private Style GetCaretLineStyle(RichTextBox box)
        {
            if (box == null || GetLineStyles(box).Count == 0)
            {
                return null;
            }
            return GetStyleOfLine(box, box.GetLineFromCharIndex(box.SelectionStart));
        }

        private Style GetStyleOfLine(RichTextBox box, int line)
        {
            List<Style> styles = GetLineStyles(box);
            return styles[Math.Min(line, styles.Count - 1)];
        }

        private void ShowText(RichTextBox box, string text)
        {
            _updating = true;
            box.Text = text;
            _updating = false;
            ApplyLineStyles(box);
        }

        /// <summary>
        /// Gives every line of <paramref name="box"/> the font and alignment of its style, keeping
        /// the selection.
        /// </summary>
        private void ApplyLineStyles(RichTextBox box)
        {
            if (GetLineStyles(box).Count == 0)
            {
                return;
            }

            _updating = true;
            int selectionStart = box.SelectionStart;
            int selectionLength = box.SelectionLength;
            string[] lines = box.Text.Split('\n');
            int lineStart = 0;
            for (int line = 0; line < lines.Length; line++)
            {
                DataGridViewCellStyle cellStyle = StyleUtils.ConvertStyle(GetStyleOfLine(box, line));
                box.Select(lineStart, lines[line].Length);
                box.SelectionFont = cellStyle.Font;
                box.SelectionAlignment = ToHorizontalAlignment(cellStyle.Alignment);
                lineStart += lines[line].Length + 1;
            }
            box.Select(selectionStart, selectionLength);
            _updating = false;
        }

        private static HorizontalAlignment ToHorizontalAlignment(DataGridViewContentAlignment alignment)
        {
            const DataGridViewContentAlignment center = DataGridViewContentAlignment.TopCenter
                | DataGridViewContentAlignment.MiddleCenter | DataGridViewContentAlignment.BottomCenter;
            const DataGridViewContentAlignment right = DataGridViewContentAlignment.TopRight
                | DataGridViewContentAlignment.MiddleRight | DataGridViewContentAlignment.BottomRight;
            if ((alignment & center) != 0)
            {
                return HorizontalAlignment.Center;
            }
            return (alignment & right) != 0 ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }

        /// <summary>
        /// Raises <see cref="StyleSelectionChanged"/> when the style of <paramref name="box"/>'s
        /// caret line differs from the one last raised.
        /// </summary>
        private void RaiseStyleSelectionIfChanged(RichTextBox box)
        {
            Style style = GetCaretLineStyle(box);
            if (style != null && style != _selectedStyle)
            {
                _selectedStyle = style;
                if (StyleSelectionChanged != null)
                {
                    StyleSelectionChanged(this, new StyleChangeArgs(style, false, false));
                }
            }
        }

        private void Box_TextChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }

            RichTextBox box = (RichTextBox) sender;
            string text = box.Text.Replace("\r\n", "\n").Replace('\r', '\n');
            if (box == _leftBox)
            {
                _headerFooter.Left = text;
            }
            else if (box == _centerBox)
            {
                _headerFooter.Center = text;
            }
            else
            {
                _headerFooter.Right = text;
            }
            ApplyLineStyles(box);
            Box_CaretMoved(box, e);
        }

        private void Box_Enter(object sender, EventArgs e)
        {
            RaiseStyleSelectionIfChanged((RichTextBox) sender);
        }

        private void Box_CaretMoved(object sender, EventArgs e)
        {
            // Only the focused box's caret counts; a drag moves the caret of a box without focus.
            RichTextBox box = (RichTextBox) sender;
            if (!_updating && box.Focused)
            {
                RaiseStyleSelectionIfChanged(box);
            }
        }

        private void Box_Leave(object sender, EventArgs e)
        {
            // Entering a box again raises the style of its line anew, as another control may have
            // shown another style meanwhile.
            _selectedStyle = null;
        }

        private void Box_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(string)))
            {
                e.Effect = DragDropEffects.Copy;
                ((Control) sender).BackColor = _dragMarkColor;
                if (ChildControlDragEnter != null)
                {
                    ChildControlDragEnter(this, EventArgs.Empty);
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void Box_DragOver(object sender, DragEventArgs e)
        {
            if (e.Effect == DragDropEffects.Copy)
            {
                RichTextBox box = (RichTextBox) sender;
                box.Select(GetDropIndex(box, box.PointToClient(new Point(e.X, e.Y))), 0);
            }
        }

        private void Box_DragLeave(object sender, EventArgs e)
        {
            ChildControlDragLeave(e);
        }

        private void Box_DragDrop(object sender, DragEventArgs e)
        {
            RichTextBox box = (RichTextBox) sender;
            ChildControlDragLeave(e);
            box.Focus();
            box.Select(GetDropIndex(box, box.PointToClient(new Point(e.X, e.Y))), 0);
            box.SelectedText = (string) e.Data.GetData(typeof(string));
        }

        /// <summary>
        /// The text position nearest to <paramref name="point"/>: past the last character when the
        /// point lies right of it.
        /// </summary>
        private static int GetDropIndex(RichTextBox box, Point point)
        {
            int index = box.GetCharIndexFromPosition(point);
            if (index == box.TextLength - 1 && point.X > box.GetPositionFromCharIndex(index).X)
            {
                index = box.TextLength;
            }
            return index;
        }
    }
}
