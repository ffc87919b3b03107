/*
 * Holds the designer window's shared state, which its other parts read and write. This covers the
 * statement book and displayed statement with their table and binding source, the template's
 * identity and change flags, and the basis, date range and stylesheet in use. It also holds the
 * current and last selected cell and a set of flags for which kind of drag is under way. The event
 * backing delegates, fixed heights, placeholder texts, preview style names and column-letter
 * constants are set once here and never reassigned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using PrireTro.StatementDesigner.Components;
using StatementModel;
using StatementModel.Properties;

namespace PrireTro.StatementDesigner
{
    /// <summary>
    /// The private state of the designer window.
    /// </summary>
    public partial class QswStatement
    {
        private StatementBook _statementBook;
        private string _templateFileName;
        private string _templateName;
        private bool _savedForReuse;
        private bool _hasChanged;
        private AccountCollection _accounts;
        private FilterNamesCollection _classFilter;
        private Dictionary<string, CellStyleInfo> _cellStyles;
        private Statement _displayedStatement;
        private bool _isStatementMode;
        private Basis _statementBasis;
        private DateRange _statementDateRange;
        private Stylesheet _styleSheet;
        private BindingSource _bindingSource;
        /// <summary>
        /// Starts as an empty string, not null, like _templateUniqueReference.
        /// </summary>
        private string _fileLocation = string.Empty;
        private StatementTypes _templateType;
        private string _templateUniqueReference = string.Empty;
        private int _lastRowSelected;
        private int _lastColumnSelected;
        private Panel _headerPanel;
        private Panel _footerPanel;
        private DataTable _statementTable;
        /// <summary>
        /// -1 stands for no selected column, and _currentSelectRow uses it the same way; grid
        /// indices start at 0, so -1 can never match a real column or row.
        /// </summary>
        private int _currentSelectColumn = -1;
        private int _currentSelectRow = -1;
        private bool _currentOverRowInsert;
        /// <summary>
        /// Separate flags for each thing being dragged, namely accounts, rows, row types, columns
        /// and column types.
        /// </summary>
        private bool _dragAccounts;
        private bool _dragRows;
        private bool _dragRowTypes;
        private bool _dragColumns;
        private bool _dragColumnTypes;
        private DataGridViewRow _previousOverRow;
        private Color _previousOverRowColor;

        // Backing delegates of the public events.
        private EventHandler<SelectedColumnArgs> _columnSelectionChanged;
        private EventHandler<StyleChangeArgs> _iswStyleChanged;
        private EventHandler<SelectedRowArgs> _rowSelectionChanged;
        private EventHandler<SelectionModeArgs> _selectionModeChanged;
        private EventHandler<StyleChangeArgs> _styleSelectionChanged;

        /// <summary>
        /// Readonly with initializers, so these heights are fixed for the life of the window.
        /// </summary>
        private readonly int _headerHeight = 80;
        private readonly int _footerHeight = 60;
        /// <summary>
        /// The designer tests show a column with this name kept last in the displayed statement,
        /// left out of the cleaned statement and put back by RestoreFillColumn.
        /// </summary>
        private readonly string _specialFillColumnName = "Fill";
        private readonly string _addAccountMessage = "Add accounts here";
        private readonly string _enterDescriptionMessage = "Enter a description";
        /// <summary>
        /// The tests expect this text in an emptied caption cell after an undo.
        /// </summary>
        private readonly string _enterCaptionMessage = "Enter a caption";

        // Styles of the header and footer preview lines.
        private readonly string _styleHeaderOne = StyleResources.StyleHeader1;
        private readonly string _styleHeaderTwo = StyleResources.StyleHeader2;
        private readonly string _styleHeaderThree = StyleResources.StyleHeader3;
        private readonly string _styleHeaderFour = StyleResources.StyleHeader4;
        private readonly string _styleFooter = StyleResources.StyleFooter1;
        private readonly string _styleHeaderFooterLeft = StyleResources.StyleHeaderFooterLeft;
        private readonly string _styleHeaderFooterRight = StyleResources.StyleHeaderFooterRight;

        // Excel-style column letters: 26 letters from 'A'.
        private readonly int _alphabetCount = 26;
        /// <summary>
        /// 'A' converts to the int 65, so adding a zero-based index from 0 to 25 gives 'A' to 'Z';
        /// for example, index 1 gives 66, which is 'B', matching the "=B3" references the tests
        /// write against grid column 1.
        /// </summary>
        private readonly int _intOfA = 'A';

        // Passed to FillRowTotal, which does not read them.
        private readonly string _groupTotalValue = null;
        private readonly string _groupSubtotalValue = null;
        private readonly string _subtotalValue = null;
        private readonly string _totalValue = null;
    }
}
