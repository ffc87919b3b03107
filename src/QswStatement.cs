/*
 * Hosts a statement or template layout in a grid, with a header and a footer control above and
 * below it. On load, the form builds either a statement view or a template view, depending on
 * IsStatementMode, and then wires the header and footer events. Formatting, combine and delete
 * actions apply the change first. If it succeeds, they push a command onto a private undo stack
 * that reverses it, and Undo pops and runs the most recent one. EnableInteractions and Preview
 * switch the grid between row or column editing, read-only use and a preview layout. In preview,
 * rebuilt header and footer grids replace the editing controls.
 */
#region References

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using PrireTro.StatementDesigner.Components;
using PrireTro.Properties;
using StatementModel;

#endregion

namespace PrireTro.StatementDesigner
{
    public partial class QswStatement : Form, IQswTemplate
    {
        public QswStatement()
        {
            // The designer-built controls must exist before any field that refers to them is used.
            // The fields reset here start the form with no book, no template name, and not saved
            // or changed.
            InitializeComponent();
            _statementBook = null;
            _templateFileName = string.Empty;
            _templateName = string.Empty;
            _savedForReuse = false;
            _hasChanged = false;
        }

        /// <summary>
        /// Gets or sets <see cref="AccountCollection"/>
        /// </summary>
        public AccountCollection Accounts
        {
            get { return _accounts; }
            // A null value is replaced with an empty collection, so once this is set, readers
            // never get null from the getter.
            set { _accounts = value ?? new AccountCollection(); }
        }

        /// <summary>
        /// Gets or sets the filter that should be used while getting data from datasource
        /// to generate this statement.
        /// </summary>
        public FilterNamesCollection ClassFilter
        {
            get { return _classFilter; }
            set { _classFilter = value; }
        }

        /// <summary>
        /// Resolves the style name from CurrentCellStyleName to its IswStyle through _cellStyles.
        /// It returns null when no style name applies, for example when nothing is selected.
        /// </summary>
        internal Style CurrentCellStyle
        {
            get
            {
                var currentCellStyleName = CurrentCellStyleName;
                if (String.IsNullOrEmpty(currentCellStyleName))
                    return null;

                return _cellStyles[currentCellStyleName].IswStyle;
            }
        }

        /// <summary>
        /// Gets the name of style of the cell that is currently being edited.
        /// 
        /// These values could be empty because...
        /// 1. Style name hasn't been set yet i.e. this currently being edited cell doesn't follow any Style.
        /// 2. There are no cells being edited currently. Nothing has been selected.
        /// </summary>
        internal string CurrentCellStyleName
        {
            get
            {
                var cellStyleName = String.Empty;

                // Header focus is checked before footer focus, and the grid is only asked when
                // neither has focus. So a focused header or footer always decides the style name.
                if (HeaderControl.HasFocus)
                {
                    cellStyleName = HeaderControl.CurrentStyleName;
                }
                else if (FooterControl.HasFocus)
                {
                    cellStyleName = FooterControl.CurrentStyleName;
                }
                else
                {
                    cellStyleName = GetCurrentCellStyleName();
                }

                return cellStyleName;
            }
        }

        /// <summary>
        /// Gets the UI column type of the selected column.
        /// </summary>
        public ColumnUIType CurrentColumnType
        {
            get
            {
                // A type is only reported when exactly one column is selected. With two selected
                // columns, or none, the result is ColumnUIType.None.
                if (StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count == 1)
                {
                    var selectedColumn = StatementGridView.SelectedColumns[0];

                    // The grid column's position is used directly as an index into the statement's
                    // columns, so grid order and statement column order are expected to match. The
                    // bounds check returns None instead of indexing past the statement's column
                    // count.
                    var index = StatementGridView.Columns.IndexOf(selectedColumn);
                    if (index >= 0 && _displayedStatement.Columns.Count > index)
                    {
                        var column = _displayedStatement.Columns[index];
                        return ConvertToUIColumnType(column.ColumnType);
                    }
                }

                return ColumnUIType.None;
            }
        }


        /// <summary>
        /// Gets the row type of the selected row.
        /// </summary>
        public RowType CurrentRowType
        {
            get
            {
                // This mirrors CurrentColumnType for rows: exactly one selected row is required,
                // and its grid position indexes the statement's rows.
                if (StatementGridView.SelectedRows != null && StatementGridView.SelectedRows.Count == 1)
                {
                    var selectedRow = StatementGridView.SelectedRows[0];

                    var index = StatementGridView.Rows.IndexOf(selectedRow);
                    if (index >= 0 && _displayedStatement.Rows.Count > index)
                    {
                        var row = _displayedStatement.Rows[index];
                        return ConvertToUIRowType(row.RowType);
                    }
                }

                return RowType.None;
            }
        }

        /// <summary>
        /// Gets or sets displayed <see cref="Statement"/>
        /// </summary>
        public Statement DisplayedStatement
        {
            get { return _displayedStatement; }
            set { _displayedStatement = value; }
        }

        /// <summary>
        /// Gets columns that can be inserted into this statement.
        /// </summary>
        public Collection<ColumnType> InsertableColumns
        {
            get
            {
                // When no statement is loaded, an empty collection is returned, so callers can
                // enumerate without a null check.
                if (_displayedStatement == null)
                    return new Collection<ColumnType>();

                return _displayedStatement.InsertableColumnTypes;
            }
        }

        /// <summary>
        /// Indicates whether the statement has Budget columns.
        /// </summary>
        public bool IsBudgetToActualStatement
        {
            get
            {
                if (_displayedStatement == null)
                    return false;

                // This is true only when the statement's StatementTypes equals BudgetToActual
                // exactly. It is false when no statement is loaded.
                return (_displayedStatement.StatementTypes == StatementTypes.BudgetToActual);
            }
        }

        /// <summary>
        /// Gets whether the selection on this Statement is row-based; OtherwiseCol based
        /// </summary>
        public bool IsRowSelectionMode
        {
            get { return StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect; }
        }

        /// <summary>
        /// Gets or sets whether this grid represents Custom Statement or Custom template. 
        /// </summary>
        public bool IsStatementMode
        {
            get { return _isStatementMode; }
            set { _isStatementMode = value; }
        }

        /// <summary>
        /// Gets or sets <see cref="Statement.SelectedBasis"/>
        /// </summary>
        public Basis StatementBasis
        {
            get { return _statementBasis; }
            set { _statementBasis = value; }
        }

        /// <summary>
        /// Gets or sets <see cref="StatementBook"/>
        /// </summary>
        public StatementBook StatementBook
        {
            get { return _statementBook; }
            set { _statementBook = value; }
        }

        /// <summary>
        /// Gets or sets <see cref="Statement.SelectedDateRange"/>
        /// </summary>
        public DateRange StatementDateRange
        {
            get { return _statementDateRange; }
            set { _statementDateRange = value; }
        }

        /// <summary>
        /// Gets or sets StyleSheet
        /// </summary>
        public Stylesheet StyleSheet
        {
            get { return _styleSheet; }
            set { _styleSheet = value; }
        }

        #region IQswTemplate

        /// <summary>
        /// Gets whether user is editing Template Header from this Statement
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsHeaderBeingEdited
        {
            get { return HeaderControl.HasFocus; }
        }

        /// <summary>
        /// Gets whether user is editing Template Footer from this Statement
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsFooterBeingEdited
        {
            get { return FooterControl.HasFocus; }
        }

        /// <summary>
        /// These three colours style the grid headers in EnableInteractions: the active header
        /// axis, the greyed-out axis, and the selected header cell.
        /// </summary>
        Color _gridHeaderBackColor = Color.FromArgb(231, 231, 231);
        Color _gridHeaderDisabledColor = Color.FromArgb(241, 241, 241);
        Color _gridHeaderSelectionBackColor = Color.FromArgb(160, 202, 236);

        /// <summary>
        /// The drag and hover trackers start at -1, a value that is not a valid grid row or column
        /// index.
        /// </summary>
        int _currentColumn = -1;
        int _currentColumnIndex = -1;
        int _currentOverRowIndex = -1;
        int _currentRow = -1;
        Rectangle _dragBox = Rectangle.Empty;
        int _previousColumnIndex = -1;
        Color _rowDragHighlight = Color.FromArgb(108, 187, 104);

        /// <summary>
        /// Column types listed for total rows. Every entry of _formulaColumns also appears here,
        /// and this list adds BudgetAmount, AmountP1 and AmountP2.
        /// </summary>
        ColumnType[] _totalRowColumns = new ColumnType[]
                                            {
                                                ColumnType.BudgetAmount, 
                                                ColumnType.AmountP1, 
                                                ColumnType.AmountP2, 
                                                ColumnType.ActiveVariance, 
                                                ColumnType.BudgetVariance, 
                                                ColumnType.None, 
                                                ColumnType.PercentOfBudget, 
                                                ColumnType.Percentage, 
                                                ColumnType.VariancePercentage
                                            };

        ColumnType[] _formulaColumns = new ColumnType[]
                                           {
                                               ColumnType.ActiveVariance, 
                                               ColumnType.BudgetVariance, 
                                               ColumnType.None, 
                                               ColumnType.PercentOfBudget, 
                                               ColumnType.Percentage,
                                               ColumnType.VariancePercentage
                                           };

        /// <summary>
        /// Holds one reversing command per successful edit. Undo takes them back in last-in,
        /// first-out order.
        /// </summary>
        private Stack<ICommand> _undoStack = new Stack<ICommand>();

        private void QswStatement_Load(object sender, EventArgs e)
        {
            // In the Windows Forms designer, no statement or template is loaded, so the design
            // surface stays empty.
            if (DesignMode)
                return;

            if (_isStatementMode == false)
            {
                InitializeTemplateDesign();
                return;
            }

            InitializeStatementDesign();
        }

        private void InitializeStatementDesign()
        {
            _bindingSource = new BindingSource();
            // Styles are loaded before the statement itself. The grid and the header and footer
            // widths are then set 30 pixels narrower than the form, which leaves a 15-pixel margin
            // on each side.
            LoadStyles();
            LoadStatement();

            //Location and size of the GridView should be set AFTER Loading the statement because it might overlap with the calculated layout.
            StatementGridView.Location = new Point(15, 15);
            StatementGridView.Size = new Size(Width - 30, Height - 30);

            HeaderControl.Size = new Size(Width - 30, _headerHeight);
            FooterControl.Size = new Size(Width - 30, _footerHeight);

            // The header and footer share one StyleSelectionChanged handler, so moving focus
            // between them is handled the same way.
            HeaderControl.ChildControlDragEnter += HeaderControl_ChildControlDragEnter;
            FooterControl.ChildControlDragEnter += FooterControl_ChildControlDragEnter;
            HeaderControl.StyleSelectionChanged += HeaderFooterControl_StyleSelectionChanged;
            FooterControl.StyleSelectionChanged += HeaderFooterControl_StyleSelectionChanged;
        }

        private void InitializeTemplateDesign()
        {
            // Without a file location, template loading is abandoned after logging and showing an
            // error. No binding source, styles or handlers are set up in that case.
            if (String.IsNullOrEmpty(_fileLocation))
            {
                QuatalorLogger.LogErrorMessage(StatementDesignerResources.MessageTemplateUnspecified);
                QswMessages.DisplayErrorMessage(StatementDesignerResources.MessageTemplateUnspecified, StatementDesignerResources.CaptionError);
                return;
            }

            // Apart from loading a template instead of a statement, this follows the same order
            // and layout as InitializeStatementDesign.
            _bindingSource = new BindingSource();
            LoadStyles();
            LoadTemplate();

            //Location and size of the GridView should be set AFTER Loading the statement because it might overlap with the calculated layout.
            StatementGridView.Location = new Point(15, 15);
            StatementGridView.Size = new Size(Width - 30, Height - 30);

            HeaderControl.Size = new Size(Width - 30, _headerHeight);
            FooterControl.Size = new Size(Width - 30, _footerHeight);

            HeaderControl.ChildControlDragEnter += HeaderControl_ChildControlDragEnter;
            FooterControl.ChildControlDragEnter += FooterControl_ChildControlDragEnter;
            HeaderControl.StyleSelectionChanged += HeaderFooterControl_StyleSelectionChanged;
            FooterControl.StyleSelectionChanged += HeaderFooterControl_StyleSelectionChanged;
        }

        public string FileLocation
        {
            get { return _fileLocation; }
            // Null is stored as an empty string. InitializeTemplateDesign's emptiness check
            // therefore treats null and empty the same way.
            set { _fileLocation = value ?? string.Empty; }
        }

        public bool HasChanged
        {
            get { return _hasChanged; }
        }

        public string PreviewFileName
        {
            // This form keeps no preview file: the getter always returns an empty string, and
            // assignments are ignored.
            get { return string.Empty; }
            set { }
        }

        public bool SavedForReuse
        {
            get { return _savedForReuse; }
        }

        public string TemplateFileName
        {
            get { return _templateFileName; }
            set { _templateFileName = value; }
        }

        public string TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }

        public StatementTypes TemplateType
        {
            get { return _templateType; }
            set { _templateType = value; }
        }

        public string TemplateUniqueReference
        {
            get { return _templateUniqueReference; }
            set { _templateUniqueReference = value ?? string.Empty; }
        }

        public void Parent_SelectionModeChanged(object sender, SelectionModeArgs e)
        {
            // Forwards the parent's row or column choice to ChangeSelectionMode.
            ChangeSelectionMode(e.IsFullRow);
        }

        public void Parent_StyleChanged(object sender, StyleChangeArgs e)
        {
            UpdateStyle(e.ChangedStyle);
        }

        public void EnableInteractions(bool isEnabled, bool isRowMode)
        {
            // Before the mode changes, the current cell's row (in row mode) or column (in column
            // mode) is remembered. The other index keeps its earlier value. Both are used below to
            // restore the current cell.
            if (StatementGridView.CurrentCell != null)
            {
                if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                {
                    _lastRowSelected = StatementGridView.CurrentCell.RowIndex;
                }
                else
                {
                    _lastColumnSelected = StatementGridView.CurrentCell.ColumnIndex;
                }
            }

            if (isEnabled == false)
            {
                // When disabled, the grid is cleared and made read-only, and mouse-move tracking
                // is detached.
                StatementGridView.ClearSelection();
                StatementGridView.ReadOnly = true;
                StatementGridView.MouseMove -= StatementGridView_MouseMove;
            }
            else
            {
                StatementGridView.ReadOnly = false;
                // The handler is removed before it is added, so enabling twice still leaves only
                // one subscription.
                StatementGridView.MouseMove -= StatementGridView_MouseMove;
                StatementGridView.MouseMove += StatementGridView_MouseMove;

                if (isRowMode == true)
                {
                    StatementGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    // The current cell is placed at the remembered row and column, and then the
                    // whole row is selected.
                    StatementGridView.CurrentCell = StatementGridView.Rows[_lastRowSelected].Cells[_lastColumnSelected];
                    StatementGridView.Rows[_lastRowSelected].Selected = true;

                    // In row mode the row headers get the active colours, while the column headers
                    // are greyed with grey text to show they are not selectable.
                    StatementGridView.RowHeadersDefaultCellStyle.BackColor = _gridHeaderBackColor;
                    StatementGridView.RowHeadersDefaultCellStyle.SelectionBackColor = _gridHeaderSelectionBackColor;

                    StatementGridView.ColumnHeadersDefaultCellStyle.BackColor = StatementGridView.ColumnHeadersDefaultCellStyle.SelectionBackColor = _gridHeaderDisabledColor;

                    StatementGridView.ColumnHeadersDefaultCellStyle.ForeColor = StatementGridView.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.Gray;
                }
                else
                {
                    // Column mode is the mirror image: the remembered column is selected and
                    // highlighted, and the row headers are greyed out.
                    StatementGridView.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                    StatementGridView.CurrentCell = StatementGridView.Rows[_lastRowSelected].Cells[_lastColumnSelected];
                    StatementGridView.Columns[_lastColumnSelected].Selected = true;

                    StatementGridView.ColumnHeadersDefaultCellStyle.BackColor = _gridHeaderBackColor;
                    StatementGridView.ColumnHeadersDefaultCellStyle.SelectionBackColor = _gridHeaderSelectionBackColor;

                    StatementGridView.ColumnHeadersDefaultCellStyle.ForeColor = StatementGridView.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.Black;

                    StatementGridView.RowHeadersDefaultCellStyle.BackColor = StatementGridView.RowHeadersDefaultCellStyle.SelectionBackColor = _gridHeaderDisabledColor;
                }
            }
        }

        public void Preview(bool isVisible)
        {
            if (isVisible)
            {
                // New read-only grids are built from the statement's Header and Footer data each
                // time preview is turned on. They take the place of the editable HeaderControl and
                // FooterControl.
                _headerPanel = CreateNewGridView(CreateHeaderFooterDataTable(_displayedStatement.Header, "header"), true);
                _footerPanel = CreateNewGridView(CreateHeaderFooterDataTable(_displayedStatement.Footer, "footer"), false);

                _headerPanel.Dock = DockStyle.Top;
                _footerPanel.Dock = DockStyle.Bottom;

                StatementPanel.Controls.Remove(HeaderControl);
                StatementPanel.Controls.Remove(FooterControl);

                StatementPanel.Controls.Add(_headerPanel);
                StatementPanel.Controls.Add(_footerPanel);
                // The statement grid fills the space between the docked header and footer grids,
                // and the panel scrolls when the combined content is taller.
                StatementGridView.Dock = DockStyle.Fill;
                StatementPanel.AutoScroll = true;

                // The context menus are cleared so that editing commands are not offered while
                // previewing; leaving preview gives them back.
                StatementGridView.ContextMenuStrip = StatementPanel.ContextMenuStrip = null;
            }
            else
            {
                // Leaving preview only does anything when both preview grids exist, which means
                // Preview(true) ran first.
                if (_headerPanel != null && _footerPanel != null)
                {
                    // The grid takes the preview header's top-left position and is stretched down
                    // to the panel's bottom. This happens before the preview grids are removed and
                    // disposed.
                    StatementGridView.Location = _headerPanel.Location;
                    StatementGridView.Dock = DockStyle.None;
                    StatementGridView.Size = new Size(StatementGridView.Size.Width,
                                                        StatementPanel.Height - StatementGridView.Location.Y);

                    StatementPanel.Controls.Remove(_headerPanel);
                    StatementPanel.Controls.Remove(_footerPanel);
                    _headerPanel.Dispose();
                    _footerPanel.Dispose();

                    StatementPanel.Controls.Add(HeaderControl);
                    StatementPanel.Controls.Add(FooterControl);
                    StatementGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    StatementPanel.AutoScroll = false;
                    // The context menus of the selection mode are offered again.
                    StatementGridView.ContextMenuStrip = StatementPanel.ContextMenuStrip =
                        StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? QswRowContextMenuStrip : QswColumnContextMenuStrip;
                }
            }
        }

        public bool SaveTemplate(string location, bool saveForReuse)
        {
            // A template without a name cannot be saved. An error is shown and false is returned.
            if (String.IsNullOrEmpty(_templateName))
            {
                QswMessages.DisplayErrorMessage("Template has no name", "ERROR");
                return false;
            }

            string templateFileName;
            if (saveForReuse)
            {
                // For reuse, the file name is built from the template name with the template
                // extension, and registered with the custom template list under a group derived
                // from the statement type. Only when that registration succeeds is the name put
                // under the custom template folder and SavedForReuse set to true.
                var accessor = new CustomTemplateFileAccess();
                templateFileName = TemplateHelper.GetCustomTemplateFileName(_templateName);
                templateFileName = Path.ChangeExtension(templateFileName, FileTypeHelper.GetFileTypeExtension(FileTypeHelper.FileType.QuatalorTemplate));
                string group = GetTemplateGroup(_displayedStatement.StatementTypes);

                if (accessor.AddTemplate(group, templateFileName, _templateName, String.Empty, _displayedStatement.StatementTypes))
                {
                    templateFileName = Path.Combine(FilePath.CustomTemplateFolderLocation(false), templateFileName);
                    _savedForReuse = true;
                }
                else
                {
                    QswMessages.DisplayErrorMessage("Unable to save template " + _templateName, "ERROR");
                    return false;
                }
            }
            else
            {
                // Otherwise the same file name is built, and placed under the caller's location
                // instead.
                templateFileName = TemplateHelper.GetCustomTemplateFileName(_templateName);
                templateFileName = Path.ChangeExtension(templateFileName, FileTypeHelper.GetFileTypeExtension(FileTypeHelper.FileType.QuatalorTemplate));
                templateFileName = Path.Combine(location, templateFileName);
            }

            // The final path is kept before the file is written, so TemplateFileName shows where
            // this save went.
            _templateFileName = templateFileName;
            CreateAndSaveTemplate(templateFileName);

            return true;
        }

        public void Undo()
        {
            // When the stack is empty, this does nothing. A null entry is popped and discarded
            // without running.
            if (_undoStack.Count > 0)
            {
                ICommand command = _undoStack.Pop();
                if (command != null)
                    command.Execute();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Fires when user changed selection from a column to another.
        /// </summary>
        public event EventHandler<SelectedColumnArgs> ColumnSelectionChanged
        {
            add { _columnSelectionChanged += value; }
            remove { _columnSelectionChanged -= value; }
        }

        public event EventHandler<StyleChangeArgs> IswStyleChanged
        {
            add { _iswStyleChanged += value; }
            remove { _iswStyleChanged -= value; }
        }

        /// <summary>
        /// Fires when user changed selection from a row to another.
        /// </summary>
        public event EventHandler<SelectedRowArgs> RowSelectionChanged
        {
            add { _rowSelectionChanged += value; }
            remove { _rowSelectionChanged -= value; }
        }

        /// <summary>
        /// Fires when user changed Selection mode between Column and Row.
        /// </summary>
        public event EventHandler<SelectionModeArgs> SelectionModeChanged
        {
            add { _selectionModeChanged += value; }
            remove { _selectionModeChanged -= value; }
        }

        /// <summary>
        /// Fired when the user moves out of one IswStyle and into another or between the statement and header/footer
        /// </summary>
        public event EventHandler<StyleChangeArgs> StyleSelectionChanged
        {
            add { _styleSelectionChanged += value; }
            remove { _styleSelectionChanged -= value; }
        }

        #endregion

        #region Implementation

        public void BoldStyle(string styleName)
        {
            // The command is only recorded when BoldStyleCommand reports success. Undo runs
            // BoldStyleCommand again with the same style name.
            if (BoldStyleCommand(styleName))
            {
                Command<QswStatement> command = new Command<QswStatement>(this, l => l.BoldStyleCommand(styleName));
                _undoStack.Push(command);
            }
        }

        public void ChangeFont(string styleName, string fontName)
        {
            // ChangeFontCommand returns the font that was replaced. A null or empty result means
            // nothing is recorded, and otherwise undo restores that font name.
            string previousFontName = ChangeFontCommand(styleName, fontName);
            if (!string.IsNullOrEmpty(previousFontName))
            {
                Command<QswStatement> command = new Command<QswStatement>(this, l => l.ChangeFontCommand(styleName, previousFontName));
                _undoStack.Push(command);
            }
        }

        public void ChangeFontSize(string styleName, string fontSize)
        {
            double newSize;

            // Text that does not parse as a number is ignored. For example, "12" becomes 12.0,
            // while "12pt" returns here without any change.
            if (!double.TryParse(fontSize, out newSize))
                return;

            var previousFontSize = ChangeFontSizeCommand(styleName, newSize);
            // A previous size of zero or less means no change was made, so no undo is pushed.
            // Otherwise undo re-applies the earlier size.
            if (previousFontSize > 0)
            {
                Command<QswStatement> command = new Command<QswStatement>(this, l => l.ChangeFontSizeCommand(styleName, previousFontSize));
                _undoStack.Push(command);
            }
        }

        public void ClearColumnHeaders()
        {
            // Only the header captions are blanked: the columns and their data stay in place.
            for (int i = 0; i < StatementGridView.Columns.Count; i++)
            {
                StatementGridView.Columns[i].HeaderText = string.Empty;
            }
        }

        /// <summary>
        /// Combines multiple selected Account rows.
        /// </summary>
        public void CombineSelectedAccounts()
        {
            var dragInfos = CollectSelectedRows();
            // At least two rows must be selected. The first selected row decides the action, and
            // it must be an account row.
            if (dragInfos.Length > 1)
            {
                var rowIndex = dragInfos[0].ItemIndex;
                var row = _displayedStatement.Rows[rowIndex];

                //Current row HAS to be AccountRow
                if (row is AccountRow)
                {
                    var indices = CollectSelectedRows(dragInfos);
                    if (indices.Length > 0)
                    {
                        // CombineAccounts returns -1 when nothing was combined. Otherwise it
                        // returns the index of the combined row, which the undo command passes to
                        // SeparateAccounts.
                        int index = CombineAccounts(indices);
                        if (index != -1)
                        {
                            Command<QswStatement> command = new Command<QswStatement>(this, l => l.SeparateAccounts(index));
                            _undoStack.Push(command);

                            _hasChanged = true;
                        }
                    }
                }
            }
        }

        public void DeleteColumn()
        {
            if (StatementGridView.SelectedColumns != null && StatementGridView.SelectedColumns.Count > 0)
            {
                var indexList = new List<int>();

                for (int i = 0; i < StatementGridView.SelectedColumns.Count; i++)
                {
                    // The column named _specialFillColumnName is skipped without regard to case,
                    // so it is never deleted. If it is the only selected column, nothing happens.
                    var col = _displayedStatement.Columns.GetColumnAt(StatementGridView.SelectedColumns[i].Index);
                    if (String.Equals(col.Name, _specialFillColumnName, StringComparison.CurrentCultureIgnoreCase) == false)
                    {
                        indexList.Add(StatementGridView.SelectedColumns[i].Index);
                    }
                }

                if (indexList.Count > 0)
                {
                    // Indices are sorted ascending, because grid selection order is not
                    // positional. For example, selecting columns 3 and then 1 gives [1, 3].
                    indexList.Sort();

                    var deletedColumns = new ColumnCollection();
                    foreach (int index in indexList)
                    {
                        // The column objects are captured before DeleteColumns runs. This way undo
                        // can give RestoreColumn the same columns together with their original
                        // sorted positions.
                        deletedColumns.Add(_displayedStatement.Columns[index]);
                    }

                    DeleteColumns(indexList.ToArray());
                    var command = new Command<QswStatement>(this, l => l.RestoreColumn(deletedColumns, indexList.ToArray()));
                    _undoStack.Push(command);
                }
            }
        }

        #endregion
    }
}
