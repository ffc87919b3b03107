/*
 * Loads a saved statement or a template into the QuickStatements grid, then keeps the grid's
 * display, selection, drag feedback and menus in step with the statement model. LoadStatement and
 * LoadTemplate bind a DataTable to StatementGridView through _bindingSource, enable menu items by
 * statement kind, and connect the header and footer controls. The FillRow methods set each cell's
 * DesignText, the text put back into the grid after an edit, from its Text, using placeholder
 * messages or displayable formulas by column type. Grid handlers use grid row and column indices
 * directly as DisplayedStatement indices, so both must stay in the same order. Selection and menu
 * updates end by raising events with the counts and types they found.
 */
namespace PrireTro.StatementDesigner
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Data;
  using System.Diagnostics.CodeAnalysis;
  using System.Diagnostics.Contracts;
  using System.Drawing.Printing;
  using System.Drawing;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms.VisualStyles;
  using System.Windows.Forms;
  using Quatalor.Common;
  using PrireTro.Properties;
  using PrireTro.StatementDesigner.Components;
  using StatementModel;
  using StatementModel.Events;
  using DataSet = System.Data.DataSet;
  using DataTable = System.Data.DataTable;
  using Timer = System.Windows.Forms.Timer;

  /// <summary>
  /// The QuickStatements window.
  /// </summary>
  public partial class QswStatement : Form, IQswTemplate
  {
    /// <summary>
    /// Sets DesignText for every cell of an account row. The choice depends on the type of the
    /// column the cell sits in, and column types with no case here keep their existing DesignText.
    /// </summary>
    private void FillRowAccount(Row row)
    {
      // Cells are matched to columns by position, so row.Cells must hold at least as many cells as
      // DisplayedStatement has columns.
      for (int i = 0; i < DisplayedStatement.Columns.Count; i++)
      {
        Column column = DisplayedStatement.Columns[i];
        Cell cell = row.Cells[i];
        switch (column.ColumnType)
        {
          // These four budget and actual column types show the stored text unchanged.
          case ColumnType.BudgetYearToDatePrior:
          case ColumnType.BudgetYearToDateYearly:
          case ColumnType.BudgetActualActualYearly:
          case ColumnType.BudgetActualActualYearToDateYearly:
            cell.DesignText = cell.Text;
            break;
          // Every percent and variance column type passes its text through
          // CreateDisplayableFormula, so these five cases behave alike.
          case ColumnType.BudgetPercentOfBudget:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.VarianceBudgetActual:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.VariancePriorActual:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.YearlyVarianceBudgetActual:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.YearlyVariancePriorActual:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.AccountNames:
            // If Text is empty but a DesignText survives, that DesignText is copied back into
            // Text. This happens before the placeholder is applied, so a name that exists only as
            // display text is kept as real text; the placeholder of an earlier fill is not.
            if (string.IsNullOrEmpty(cell.Text) && !string.IsNullOrEmpty(cell.DesignText) && cell.DesignText != _addAccountMessage)
            {
              cell.Text = cell.DesignText;
            }

            // With the copy-back above, an account cell whose Text and DesignText are both empty,
            // or whose DesignText is only the placeholder, shows _addAccountMessage. Any other
            // cell shows its own text.
            cell.DesignText = string.IsNullOrEmpty(cell.Text) ? _addAccountMessage : cell.Text;
            break;
          case ColumnType.TimeSpanInformation:
            // A null Text becomes string.Empty, so this column never holds a null DesignText.
            cell.DesignText = string.IsNullOrEmpty(cell.Text) ? string.Empty : cell.Text;
            break;
        }
      }
    }

    /// <summary>
    /// Sets DesignText for a column-header row. Cells with text get a copy whose line breaks are
    /// normalised, and empty cells are touched only for the budget and variance column types
    /// listed.
    /// </summary>
    private void FillRowColumnHeader(Row row)
    {
      for (int i = 0; i < DisplayedStatement.Columns.Count; i++)
      {
        Column column = DisplayedStatement.Columns[i];
        Cell cell = row.Cells[i];
        if (string.IsNullOrEmpty(cell.Text))
        {
          // For the listed types, DesignText takes the empty or null Text as it is. Blank,
          // account-name and other column types keep whatever DesignText they had.
          switch (column.ColumnType)
          {
            case ColumnType.BudgetYearToDatePrior:
            case ColumnType.BudgetActualActualYearly:
            case ColumnType.BudgetActualActualYearToDateYearly:
              cell.DesignText = cell.Text;
              break;
            case ColumnType.YearlyVarianceBudgetActual:
            case ColumnType.YearlyVariancePriorActual:
            case ColumnType.VariancePriorActual:
              cell.DesignText = cell.Text;
              break;
            case ColumnType.VarianceBudgetActual:
              cell.DesignText = cell.Text;
              break;
            case ColumnType.BudgetYearToDateYearly:
            case ColumnType.BudgetPercentOfBudget:
              cell.DesignText = cell.Text;
              break;
          }
        }
        else
        {
          cell.DesignText = cell.Text;
          // Line breaks are normalised in two passes: every carriage return is dropped, then every
          // line feed becomes CR LF. "A\r\nB" and "A\nB" both end as "A\r\nB", and a lone "\r"
          // disappears.
          cell.DesignText = cell.DesignText.Replace("\r", "");
          cell.DesignText = cell.DesignText.Replace("\n", "\r\n");
        }
      }
    }

    /// <summary>
    /// Copies each cell's Text into DesignText for a plain text row, turning null into an empty
    /// string. No column type is treated specially.
    /// </summary>
    private void FillRowText(Row row)
    {
      for (int i = 0; i < DisplayedStatement.Columns.Count; i++)
      {
        Cell cell = row.Cells[i];
        cell.DesignText = !string.IsNullOrEmpty(cell.Text) ? cell.Text : string.Empty;
      }
    }

    /// <summary>
    /// Sets DesignText for a total row. All budget, percent and variance column types go through
    /// CreateDisplayableFormula, while the account-names column shows _enterDescriptionMessage when
    /// empty.
    /// </summary>
    private void FillRowTotal(Row row, string totalValue)
    {
      for (int i = 0; i < DisplayedStatement.Columns.Count; i++)
      {
        Column column = DisplayedStatement.Columns[i];
        Cell cell = row.Cells[i];
        switch (column.ColumnType)
        {
          case ColumnType.BudgetYearToDatePrior:
          case ColumnType.BudgetActualActualYearly:
          case ColumnType.BudgetActualActualYearToDateYearly:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.BudgetYearToDateYearly:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.BudgetPercentOfBudget:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.VarianceBudgetActual:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.VariancePriorActual:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.YearlyVarianceBudgetActual:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.YearlyVariancePriorActual:
            cell.DesignText = CreateDisplayableFormula(cell.Text);
            break;
          case ColumnType.AccountNames:
            // An empty caption shows the description prompt. Unlike FillRowAccount, this path does
            // not copy DesignText back into Text.
            cell.DesignText = string.IsNullOrEmpty(cell.Text) ? _enterDescriptionMessage : cell.Text;
            break;
        }
      }
    }

    /// <summary>
    /// A header row changes only its account-names cell, which shows _enterCaptionMessage while
    /// empty. All other cells keep their DesignText.
    /// </summary>
    private void FillRowHeader(Row row)
    {
      for (int i = 0; i < DisplayedStatement.Columns.Count; i++)
      {
        Column column = DisplayedStatement.Columns[i];
        Cell cell = row.Cells[i];
        if (column.ColumnType == ColumnType.AccountNames)
        {
          cell.DesignText = string.IsNullOrEmpty(cell.Text) ? _enterCaptionMessage : cell.Text;
        }
      }
    }

    /// <summary>
    /// Maps a statement type to the resource string for its template group. Any type not listed,
    /// including values added later to StatementTypes, falls into the "other statements" group.
    /// </summary>
    private string GetTemplateGroup(StatementTypes templateStatementType)
    {
      string templateGroup;
      switch (templateStatementType)
      {
        case StatementTypes.BalanceSheet:
          templateGroup = TemplateResources.TemplateGroupBalanceSheet;
          break;
        case StatementTypes.BudgetStatement:
          templateGroup = TemplateResources.TemplateGroupBudgetToActual;
          break;
        case StatementTypes.CashFlow:
          templateGroup = TemplateResources.TemplateGroupCashFlow;
          break;
        case StatementTypes.IncomeStatement:
          templateGroup = TemplateResources.TemplateGroupIncomeStatement;
          break;
        case StatementTypes.RetainedEarningsStatement:
          templateGroup = TemplateResources.TemplateGroupRetainedEarnings;
          break;
        default:
          templateGroup = TemplateResources.TemplateGroupOtherStatements;
          break;
      }

      return templateGroup;
    }

    /// <summary>
    /// Creates a statement file based on a selected template.
    /// </summary>
    private void LoadStatement()
    {
      // With no statement to show, the window is left unbound and unchanged.
      if (DisplayedStatement != null)
      {
        Text = DisplayedStatement.Name;

        // A trailing blank column is added at index -1 and tagged with _specialFillColumnName. It
        // becomes the last grid column, which is set to Fill below so the grid spans the window
        // width.
        Column fillColumn = _displayedStatement.InsertColumn(ColumnType.Blank, -1);
        fillColumn.Name = _specialFillColumnName;

        // Basis, date range and class filter are applied to the statement before it is added to
        // the book and recalculated, so the first calculation already reflects the window's
        // settings.
        DisplayedStatement.Basis = _statementBasis;
        DisplayedStatement.DateRange = _statementDateRange;
        DisplayedStatement.UpdateAllColumnsClass(_classFilter);
        _statementBook.AddStatement(DisplayedStatement);
        DisplayedStatement.Recalculate(1, true);

        // Each call adds one more subscription to RowRemoved on the same statement.
        DisplayedStatement.RowRemoved += Statement_RowRemoved;

        // The table is built after the fill column was inserted, so it includes that column as its
        // last one.
        _statementTable = new DataTable(DisplayedStatement.Name);
        CreateColumns(_statementTable, DisplayedStatement.Columns);
        CreateRows(_statementTable, DisplayedStatement.Rows);

        StatementGridView.AutoGenerateColumns = true;
        _bindingSource.DataSource = _statementTable;
        StatementGridView.DataSource = _bindingSource;

        // The last bound column is the fill column added above; Fill mode stretches it over the
        // width the other columns leave free.
        StatementGridView.Columns[_statementTable.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

        foreach (DataGridViewColumn statementColumn in StatementGridView.Columns)
        {
          // Sorting stays off because the handlers in this class read
          // DisplayedStatement.Rows[e.RowIndex] directly. A sorted grid would pair grid rows with
          // the wrong statement rows.
          statementColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

          // Header text is cleared so the DataTable column names are not shown as headers.
          statementColumn.HeaderText = string.Empty;
        }

        // Each menu entry exists as a pair and both items of a pair are set together.
        // Budget-to-actual statements enable the actual, budget and percent-of-budget items and
        // disable plain QuickBooks data; all other statements get the reverse.
        QuickBooksDataToolStripMenuItem.Enabled = QuickBooksDataToolStripMenuItem1.Enabled =
          !IsBudgetToActualStatement;
        QuickBooksDataActualToolStripMenuItem.Enabled = QuickBooksDataActualToolStripMenuItem1.Enabled =
          QuickBooksDataBudgetToolStripMenuItem.Enabled = QuickBooksDataBudgetToolStripMenuItem1.Enabled =
            PercentOfBudgetToolStripMenuItem.Enabled = PercentOfBudgetToolStripMenuItem1.Enabled =
              IsBudgetToActualStatement;

        // The account-names items are enabled only while the statement still reports that column
        // type as insertable. The handler subscribed below is the route by which that list can
        // change later.
        AccountNamesToolStripMenuItem.Enabled =
          AccountNamesToolStripMenuItem1.Enabled =
            DisplayedStatement.InsertableColumnTypes.Contains(ColumnType.AccountNames);

        DisplayedStatement.InsertableColumnListChanged += DisplayedStatement_InsertableColumnListChanged;

        // Each header or footer control receives both the statement and its own HeaderFooter
        // object.
        HeaderControl.Statement = DisplayedStatement;
        HeaderControl.HeaderFooter = DisplayedStatement.Header;
        FooterControl.Statement = DisplayedStatement;
        FooterControl.HeaderFooter = DisplayedStatement.Footer;

        SetExcelColumnHeaders();
      }
    }

    /// <summary>
    /// Loads a template file into the grid view and display it.
    /// </summary>
    private void LoadTemplate()
    {
      Template template;
      try
      {
        // Any failure from here on, in loading, table building or binding, is caught below. In
        // that case the window keeps whatever steps had completed before the exception.
        template = Template.Load(FilePath.GetTemplateFileLocation(_fileLocation), _templateType);
        // The window name is chosen in order: an existing _templateName, then the template's own
        // name, then the file name. A template with no name loaded from "Income.tpl" gets
        // "Income".
        if (string.IsNullOrEmpty(_templateName))
        {
          _templateName = !string.IsNullOrEmpty(template.Name) ? template.Name : Path.GetFileNameWithoutExtension(_fileLocation);
        }

        // The extension is stripped again here because _templateName may itself be a file name.
        Text = Path.GetFileNameWithoutExtension(_templateName);

        // The binding and menu code below read _statementTable and DisplayedStatement after
        // CreateTable returns, so both must be set when it finishes.
        CreateTable(template);

        StatementGridView.AutoGenerateColumns = true;
        _bindingSource.DataSource = _statementTable;
        StatementGridView.DataSource = _bindingSource;

        // As in LoadStatement, the last table column is stretched to fill the grid width.
        StatementGridView.Columns[_statementTable.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

        foreach (DataGridViewColumn statementColumn in StatementGridView.Columns)
        {
          statementColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

          statementColumn.HeaderText = string.Empty;
        }

        QuickBooksDataToolStripMenuItem.Enabled = QuickBooksDataToolStripMenuItem1.Enabled =
          !IsBudgetToActualStatement;
        QuickBooksDataActualToolStripMenuItem.Enabled = QuickBooksDataActualToolStripMenuItem1.Enabled =
          QuickBooksDataBudgetToolStripMenuItem.Enabled = QuickBooksDataBudgetToolStripMenuItem1.Enabled =
            PercentOfBudgetToolStripMenuItem.Enabled = PercentOfBudgetToolStripMenuItem1.Enabled =
              IsBudgetToActualStatement;

        AccountNamesToolStripMenuItem.Enabled =
          AccountNamesToolStripMenuItem1.Enabled =
            DisplayedStatement.InsertableColumnTypes.Contains(ColumnType.AccountNames);
        // As in LoadStatement, every successful load adds one more subscription.
        DisplayedStatement.InsertableColumnListChanged += DisplayedStatement_InsertableColumnListChanged;

        HeaderControl.Statement = DisplayedStatement;
        HeaderControl.HeaderFooter = DisplayedStatement.Header;
        FooterControl.Statement = DisplayedStatement;
        FooterControl.HeaderFooter = DisplayedStatement.Footer;

        SetExcelColumnHeaders();
      }
      catch (Exception exception)
      {
        // The message names _fileLocation rather than the template name. The full exception text
        // goes only to the log, and the user sees the formatted message.
        string errorMessage = string.Format(CultureInfo.CurrentCulture, StatementDesignerResources.MessageTemplateLoadFail, _fileLocation);
        QuatalorLogger.LogErrorMessage(errorMessage + ": " + exception.ToString());
        QswMessages.DisplayErrorMessage(errorMessage, StatementDesignerResources.CaptionError);
      }
    }

    /// <summary>
    /// Fire the event to notify the column selection has been changed.
    /// </summary>
    /// <param name="columnCount">
    /// Number of selected columns.
    /// </param>
    /// <param name="columnType">
    /// Column Type.
    /// </param>
    private void OnColumnSelectionChanged(int columnCount, ColumnUIType columnType)
    {
      if (_columnSelectionChanged != null)
      {
        // When no handler is attached, the method does nothing. The SelectedColumnArgs carry the
        // count and the UI column type that UpdateColumnMenu worked out.
        _columnSelectionChanged(this, new SelectedColumnArgs(columnCount, columnType));
      }
    }

    /// <summary>
    /// Fire the event to notify the row selection has been changed.
    /// </summary>
    /// <param name="accountCount">
    /// Number of accounts in the selected rows.
    /// </param>
    /// <param name="rowCount">
    /// Number of selected rows.
    /// </param>
    /// <param name="rowTypes">
    /// Collection of the selected row types.
    /// </param>
    private void OnRowSelectionChanged(int accountCount, int rowCount, RowType[] rowTypes)
    {
      if (_rowSelectionChanged != null)
      {
        // rowTypes holds each selected row type once, as UpdateRowMenu collects them, so its
        // length is not the number of selected rows.
        _rowSelectionChanged(this, new SelectedRowArgs(accountCount, rowCount, rowTypes));
      }
    }

    /// <summary>
    /// Fire the event to notify that the selection mode has changed.
    /// </summary>
    /// <param name="isFullRow">
    /// True if full rows are selected.
    /// </param>
    private void OnSelectionModeChanged(bool isFullRow)
    {
      if (_selectionModeChanged != null)
      {
        _selectionModeChanged(this, new SelectionModeArgs(isFullRow));
      }
    }

    /// <summary>
    /// Fire the change style event.
    /// </summary>
    /// <param name="changedStyle">
    /// The changed style.
    /// </param>
    private void OnStyleChanged(Style changedStyle)
    {
      if (_iswStyleChanged != null)
      {
        _iswStyleChanged(this, new StyleChangeArgs(changedStyle));
      }
    }

    /// <summary>
    /// Fire the event to notify that the style selection has changed.
    /// </summary>
    /// <param name="newStyle">
    /// The new style.
    /// </param>
    /// <param name="allowIndent">
    /// True if indenting is allowed.
    /// </param>
    /// <param name="allowDoubleUnderline">
    /// True if the new style allows double underlines.
    /// </param>
    private void OnStyleSelectionChanged(Style newStyle, bool allowIndent, bool allowDoubleUnderline)
    {
      if (_styleSelectionChanged != null)
      {
        _styleSelectionChanged(this, new StyleChangeArgs(newStyle, allowIndent, allowDoubleUnderline));
      }
    }

    /// <summary>
    /// Draws the drag indicator over a row after the grid paints it. The indicator is a border
    /// around the whole row while hovering, or a thin filled bar at the row's top edge in insert
    /// mode, plus a focus rectangle on the current row.
    /// </summary>
    private void RowSelectPostPaint(DataGridViewRowPostPaintEventArgs e)
    {
      int rowDragIndicatorLeft = StatementGridView.RowHeadersVisible ? StatementGridView.RowHeadersWidth : 0;
      // Insert mode uses the system drag height, a few pixels, so the bar marks the gap between
      // rows instead of covering the row.
      int rowDragIndicatorHeight = !_currentOverRowInsert ? e.RowBounds.Height : SystemInformation.DragSize.Height;
      // The width covers only the visible part of the columns. With 40-pixel row headers, 500
      // pixels of visible columns and a 100-pixel horizontal scroll, the rectangle starts at x 40
      // and is 401 wide.
      Rectangle fillRectangle = new Rectangle(
        rowDragIndicatorLeft,
        e.RowBounds.Top,
        StatementGridView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) - StatementGridView.HorizontalScrollingOffset + 1,
        rowDragIndicatorHeight);

      if (!_currentOverRowInsert)
      {
        ControlPaint.DrawBorder(e.Graphics, fillRectangle, _rowDragHighlight, ButtonBorderStyle.Solid);
      }
      else
      {
        // The brush is disposed after each paint because this runs for every repainted row during
        // a drag.
        using (SolidBrush rowFillHighlight = new SolidBrush(_rowDragHighlight))
        {
          e.Graphics.FillRectangle(rowFillHighlight, fillRectangle);
        }
      }

      // The focus rectangle is added only on the row that holds the current cell.
      if (StatementGridView.CurrentCellAddress.Y == e.RowIndex)
      {
        e.DrawFocus(fillRectangle, true);
      }
    }

    /// <summary>
    /// dragX is a screen coordinate, so the grid's location is converted to screen space first.
    /// Each call scrolls at most one column each way, so continuous scrolling relies on repeated
    /// drag events.
    /// </summary>
    private void ScrollColumnDrag(int dragX)
    {
      if (dragX <= PointToScreen(new Point(StatementGridView.Location.X, StatementGridView.Location.Y)).X + 40)
      {
        // Within 40 pixels of the grid's left edge, the grid scrolls one column left, stopping at
        // column 0. For a left edge at screen x 200, any dragX up to 240 scrolls.
        StatementGridView.FirstDisplayedScrollingColumnIndex -= StatementGridView.FirstDisplayedScrollingColumnIndex > 0 ? 1 : 0;
      }

      if (dragX >= PointToScreen(new Point(
        StatementGridView.Location.X + StatementGridView.Width,
        StatementGridView.Location.Y + StatementGridView.Height)).X - 10)
      {
        // Within 10 pixels of the right edge, the grid scrolls one column right. The right margin
        // is narrower than the left one.
        StatementGridView.FirstDisplayedScrollingColumnIndex += 1;
      }
    }

    /// <summary>
    /// Works like ScrollColumnDrag on the vertical axis, with a 40-pixel band at the top and a
    /// 15-pixel band at the bottom. Each call moves at most one row each way.
    /// </summary>
    private void ScrollRowDrag(int dragY)
    {
      if (dragY <= PointToScreen(new Point(StatementGridView.Location.X, StatementGridView.Location.Y)).Y + 40)
      {
        StatementGridView.FirstDisplayedScrollingRowIndex -= StatementGridView.FirstDisplayedScrollingRowIndex > 0 ? 1 : 0;
      }

      if (dragY >= PointToScreen(new Point(
        StatementGridView.Location.X + StatementGridView.Width,
        StatementGridView.Location.Y + StatementGridView.Height)).Y - 15)
      {
        StatementGridView.FirstDisplayedScrollingRowIndex += 1;
      }
    }

    /// <summary>
    /// Replaces the column selection with a single column. This runs only in full-column mode; in
    /// any other selection mode nothing happens.
    /// </summary>
    private void SelectOnlyOneColumn(DataGridViewColumn columnToSelect)
    {
      if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
      {
        if (StatementGridView.SelectedColumns != null)
        {
          foreach (DataGridViewColumn columnSelect in StatementGridView.SelectedColumns)
          {
            columnSelect.Selected = false;
          }
        }

        columnToSelect.Selected = true;
        // _currentSelectRow is -1 when no row position was kept. Otherwise the vertical scroll
        // goes back to that row, so selecting a column does not move the view up or down.
        if (_currentSelectRow > -1)
        {
          StatementGridView.FirstDisplayedScrollingRowIndex = _currentSelectRow;
        }
      }
    }

    /// <summary>
    /// Replaces the row selection with a single row, in full-row mode only. It moves the current
    /// cell to the row's first cell and restores the kept horizontal scroll position.
    /// </summary>
    private void SelectOnlyOneRow(DataGridViewRow rowToSelect)
    {
      if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
      {
        if (StatementGridView.SelectedRows != null)
        {
          foreach (DataGridViewRow rowSelect in StatementGridView.SelectedRows)
          {
            rowSelect.Selected = false;
          }
        }

        rowToSelect.Selected = true;
        if (StatementGridView.Columns.Count > 0)
        {
          // The current cell is moved only if columns exist, because Cells[0] needs at least one
          // column.
          StatementGridView.CurrentCell = rowToSelect.Cells[0];
        }

        if (_currentSelectColumn > -1)
        {
          StatementGridView.FirstDisplayedScrollingColumnIndex = _currentSelectColumn;
        }
      }
    }

    /// <summary>
    /// Decides the colour shown while dragging accounts. Account rows accept a drop, shown in
    /// Ivory. On any other row, a drop is accepted only in the insert band just below an account
    /// row, meaning the row's top edge lies within the drag rectangle centred on the pointer.
    /// Everything else is rejected, shown in Silver, with _currentOverRowIndex set to -1 and no insert.
    /// </summary>
    private Color SetAccountDragIndicators(Point dragPoint, DataGridView.HitTestInfo dragLocationInfo, Color overColor)
    {
      // The drag rectangle is centred on the pointer. With a 4 by 4 drag size at (100, 50) it
      // spans x 98 to 101 and y 48 to 51, so a row top at y 48 to 51 counts as the insert band.
      Size dragSize = SystemInformation.DragSize;
      Rectangle dragRectangle = new Rectangle(
        new Point(dragPoint.X - (dragSize.Width / 2), dragPoint.Y - (dragSize.Height / 2)), dragSize);
      // dragLocationInfo.RowIndex must be a valid statement row index. Callers are expected to
      // pass a hit on a grid row.
      if (DisplayedStatement.Rows[dragLocationInfo.RowIndex].RowType != StatementModel.RowType.Account)
      {
        _currentOverRowInsert = false;
        // Row 0 has no row above it, so it can never be an insert target here.
        if (dragLocationInfo.RowIndex > 0 &&
            DisplayedStatement.Rows[dragLocationInfo.RowIndex - 1].RowType == StatementModel.RowType.Account)
        {
          if (dragRectangle.Contains(dragPoint.X, dragLocationInfo.RowY))
          {
            overColor = Color.Ivory;
            // An accepted insert band leaves _currentOverRowIndex unchanged, so it still points at
            // the last account row hovered.
            _currentOverRowInsert = true;
          }
          else
          {
            overColor = Color.Silver;
            _currentOverRowIndex = -1;
          }
        }
        else
        {
          overColor = Color.Silver;
          _currentOverRowIndex = -1;
        }
      }
      else
      {
        // Over an account row, both a drop onto the row and an insert at its top edge are
        // possible. The insert flag tells the two apart.
        _currentOverRowIndex = dragLocationInfo.RowIndex;
        overColor = Color.Ivory;
        _currentOverRowInsert = dragRectangle.Contains(dragPoint.X, dragLocationInfo.RowY);
      }

      return overColor;
    }

    /// <summary>
    /// Highlights the row under the drag and restores the previous row's own back colour. Only one
    /// row carries the drag colour at a time.
    /// </summary>
    private void SetDragOverRowColors(DataGridViewRow row, Color overColor)
    {
      if (_previousOverRow != null)
      {
        // The saved colour is written back before the new row's colour is saved. When the same row
        // comes in twice, it saves its restored colour, not the highlight.
        _previousOverRow.DefaultCellStyle.BackColor = _previousOverRowColor;
      }

      _previousOverRow = row;
      _previousOverRowColor = row.DefaultCellStyle.BackColor;
      row.DefaultCellStyle.BackColor = overColor;
    }

    /// <summary>
    /// In full-column mode, enables column menu items from the selection and then reports it. In
    /// other modes no menu changes and no event is raised.
    /// </summary>
    private void UpdateColumnMenu()
    {
      if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
      {
        int columnsSelected = StatementGridView.SelectedColumns != null ?
          StatementGridView.SelectedColumns.Count : 0;
        ColumnUIType effectiveType = ColumnUIType.None;
        // With nothing selected, every column action is disabled and the event reports 0 and
        // ColumnUIType.None.
        if (columnsSelected == 0)
        {
          DeleteColumnToolStripMenuItem.Enabled = false;
          ChangeColumnTypeToolStripMenuItem.Enabled = false;
          FormatColumnHeaderToolStripMenuItem.Enabled = false;
          EditColumnDateRangeToolStripMenuItem.Enabled = false;
        }
        else if (columnsSelected == 1)
        {
          DeleteColumnToolStripMenuItem.Enabled = true;
          ChangeColumnTypeToolStripMenuItem.Enabled = true;
          DataGridViewColumn selectedColumn = StatementGridView.SelectedColumns[0];
          // The grid column index is used directly as the statement column index, so bound columns
          // must match DisplayedStatement.Columns one to one.
          int columnIndex = StatementGridView.Columns.IndexOf(selectedColumn);
          Column displayedColumn = DisplayedStatement.Columns[columnIndex];
          effectiveType = ConvertToUIColumnType(displayedColumn.ColumnType);
          // Header formatting and date-range editing apply only to data columns, meaning
          // QuickBooks data, actual and budget; blank, formula and name columns leave both off.
          FormatColumnHeaderToolStripMenuItem.Enabled =
            EditColumnDateRangeToolStripMenuItem.Enabled =
              effectiveType == ColumnUIType.QuickBooksData ||
              effectiveType == ColumnUIType.Actual ||
              effectiveType == ColumnUIType.Budget;
        }
        else
        {
          // Several columns can be deleted together, but type, header and date range changes need
          // exactly one column. The reported type then stays None.
          DeleteColumnToolStripMenuItem.Enabled = true;
          ChangeColumnTypeToolStripMenuItem.Enabled = false;
          FormatColumnHeaderToolStripMenuItem.Enabled = false;
          EditColumnDateRangeToolStripMenuItem.Enabled = false;
        }

        OnColumnSelectionChanged(columnsSelected, effectiveType);
      }
    }

    /// <summary>
    /// In full-row mode, enables row menu items from the selection, counts the accounts in the
    /// selected rows and reports the distinct row types. In other modes nothing happens.
    /// </summary>
    private void UpdateRowMenu()
    {
      if (StatementGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
      {
        int rowsSelected = StatementGridView.SelectedRows != null ? StatementGridView.SelectedRows.Count : 0;
        int accountsSelected = 0;
        List<RowType> selectedRowTypes = new List<RowType>();
        // With nothing selected, the event reports zero accounts, zero rows and an empty type
        // array.
        if (rowsSelected == 0)
        {
          RollupSelectedAccountsToolStripMenuItem.Enabled = false;
          SeparateAccountsToolStripMenuItem.Enabled = false;
          DeleteRowToolStripMenuItem.Enabled = false;
        }
        else if (rowsSelected == 1)
        {
          DeleteRowToolStripMenuItem.Enabled = true;
          RollupSelectedAccountsToolStripMenuItem.Enabled = false;
          DataGridViewRow selectedRow = StatementGridView.SelectedRows[0];
          int statementIndex = StatementGridView.Rows.IndexOf(selectedRow);
          RowType effectiveType = RowType.None;
          // A grid row with no matching statement row is counted with type None and no accounts.
          if (statementIndex >= 0 && DisplayedStatement.Rows.Count > statementIndex)
          {
            Row statementRow = DisplayedStatement.Rows[statementIndex];
            accountsSelected = statementRow.AccountNames != null ? statementRow.AccountNames.Count : 0;
            effectiveType = ConvertToUIRowType(statementRow.RowType);
            selectedRowTypes.Add(effectiveType);
          }

          // Separating needs a single account row that combines more than one account. A row
          // holding three accounts enables it; a row holding one does not.
          SeparateAccountsToolStripMenuItem.Enabled = effectiveType == RowType.Account && accountsSelected > 1;
        }
        else
        {
          DeleteRowToolStripMenuItem.Enabled = true;
          SeparateAccountsToolStripMenuItem.Enabled = false;
          foreach (DataGridViewRow selectedRow in StatementGridView.SelectedRows)
          {
            int statementIndex = StatementGridView.Rows.IndexOf(selectedRow);
            RowType effectiveType = RowType.None;
            if (statementIndex >= 0 && DisplayedStatement.Rows.Count > statementIndex)
            {
              Row statementRow = DisplayedStatement.Rows[statementIndex];
              // accountsSelected adds up the accounts across all selected rows.
              accountsSelected += statementRow.AccountNames != null ? statementRow.AccountNames.Count : 0;
              effectiveType = ConvertToUIRowType(statementRow.RowType);
            }

            // selectedRowTypes collects distinct types only, so a count of one means every selected
            // row shares the same type.
            if (!selectedRowTypes.Contains(effectiveType))
            {
              selectedRowTypes.Add(effectiveType);
            }
          }

          // Rolling up needs only account rows and more than one account in total. Two account
          // rows with one account each give 2 and enable it; an account row selected with a text
          // row does not.
          RollupSelectedAccountsToolStripMenuItem.Enabled = selectedRowTypes.Count == 1 &&
                                                            selectedRowTypes[0] == RowType.Account &&
                                                            accountsSelected > 1;
        }

        OnRowSelectionChanged(accountsSelected, rowsSelected, selectedRowTypes.ToArray());
      }
    }

    /// <summary>
    /// Replaces the stored style and its converted grid style under the same name. A style name
    /// that was never registered in _cellStyles is ignored.
    /// </summary>
    private void UpdateStyle(Style changedStyle)
    {
      if (_cellStyles.ContainsKey(changedStyle.Name))
      {
        CellStyleInfo cellStyleInfo = _cellStyles[changedStyle.Name];
        cellStyleInfo.IswStyle = changedStyle;
        cellStyleInfo.CellStyle = StyleUtils.ConvertStyle(cellStyleInfo.IswStyle);
      }
    }

    private void StatementGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      // A handler left by an editor cancelled without a change is detached, so writing the raw text
      // is no edit and the editor that opens next attaches it once.
      _statementTable.RowChanged -= StatementTable_RowChanged;
      // Grid indices outside the statement's rows or columns are skipped, so the grid cell keeps
      // the value it has.
      if (e.RowIndex > -1 && e.RowIndex < DisplayedStatement.Rows.Count &&
          e.ColumnIndex > -1 && e.ColumnIndex < DisplayedStatement.Columns.Count)
      {
        Cell statementCell = DisplayedStatement.Rows[e.RowIndex].Cells[e.ColumnIndex];
        _statementTable.Rows[e.RowIndex].ItemArray[e.ColumnIndex] = statementCell.Text;
        // The editor opens on the raw Text, not on the displayed DesignText, so placeholders and
        // displayable formulas are never edited directly.
        StatementGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = statementCell.Text;
      }
    }

    private void StatementGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex > -1 && e.RowIndex < DisplayedStatement.Rows.Count &&
          e.ColumnIndex > -1 && e.ColumnIndex < DisplayedStatement.Columns.Count)
      {
        Cell statementCell = DisplayedStatement.Rows[e.RowIndex].Cells[e.ColumnIndex];
        DataGridViewCell gridCell = StatementGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
        string newValue = gridCell.Value as string;
        // An edit that leaves the raw text unchanged puts DesignText back into the cell. A changed
        // value stays in the grid cell as typed.
        if (string.Equals(newValue, statementCell.Text, StringComparison.CurrentCulture))
        {
          gridCell.Value = statementCell.DesignText;
        }
      }
    }

    private void StatementGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // Header cells, with row or column index -1, have no statement cell and keep their default
      // style.
      if (e.RowIndex < 0 || e.ColumnIndex < 0)
      {
        return;
      }

      try
      {
        DataGridViewCell gridCell = StatementGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
        CellStyleInfo cellStyleInfo = null;
        // The null and range checks let formatting run for grid cells with no statement
        // counterpart; those cells keep the default style.
        if (_displayedStatement != null && e.RowIndex < _displayedStatement.Rows.Count && e.ColumnIndex < _displayedStatement.Columns.Count)
        {
          Cell statementCell = _displayedStatement.Rows[e.RowIndex].Cells[e.ColumnIndex];
          if (_cellStyles != null && _cellStyles.ContainsKey(statementCell.StyleName))
          {
            cellStyleInfo = _cellStyles[statementCell.StyleName];
          }
        }

        // Only font, fore colour, padding and alignment are copied. Back colour is left alone, so
        // the row colours set by SetDragOverRowColors still show.
        if (cellStyleInfo != null)
        {
          e.CellStyle.Font = cellStyleInfo.CellStyle.Font;
          e.CellStyle.ForeColor = cellStyleInfo.CellStyle.ForeColor;
          e.CellStyle.Padding = cellStyleInfo.CellStyle.Padding;
          e.CellStyle.Alignment = cellStyleInfo.CellStyle.Alignment;
        }
      }
      catch (Exception exception)
      {
        // An exception during formatting is logged and the cell keeps its default style, so
        // painting continues.
        QuatalorLogger.LogException(exception);
      }
    }

    /// <summary>
    /// Builds the tooltip for a statement cell from its account names or its raw text. Cells
    /// outside the statement get an empty tooltip.
    /// </summary>
    private void StatementGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
    {
      if (e.RowIndex > -1 && DisplayedStatement.Rows.Count > e.RowIndex &&
          e.ColumnIndex > -1 && DisplayedStatement.Columns.Count > e.ColumnIndex)
      {
        Cell statementCell = DisplayedStatement.Rows[e.RowIndex].Cells[e.ColumnIndex];
        // When the cell shows its own text and the row combines several accounts, the tooltip
        // lists each account on its own line. Accounts "Cash" and "Bank" give "Cash\r\nBank\r\n".
        if (DisplayedStatement.Rows[e.RowIndex].AccountNames.Count > 1 &&
            string.Equals(statementCell.Text, statementCell.DesignText, StringComparison.CurrentCultureIgnoreCase))
        {
          StringBuilder accountNames = new StringBuilder();
          foreach (string accountName in DisplayedStatement.Rows[e.RowIndex].AccountNames)
          {
            accountNames.AppendLine(accountName);
          }

          e.ToolTipText = accountNames.ToString();
        }
        else if (!string.Equals(statementCell.Text, statementCell.DesignText, StringComparison.CurrentCultureIgnoreCase))
        {
          e.ToolTipText = statementCell.Text;
        }
      }
      else
      {
        e.ToolTipText = string.Empty;
      }
    }

    private void StatementGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
    }

    /// <summary>
    /// The grid's data error is logged and not rethrown, so a failed value conversion does not
    /// interrupt the user.
    /// </summary>
    private void StatementGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
      QuatalorLogger.LogException(e.Exception);
      e.ThrowException = false;
    }
  }
}
