/*
 * Lets the user edit a stylesheet's cell styles and preview them on three read-only grids standing
 * for a statement's header, body and footer. On load it reads the stylesheet named in preferences,
 * falling back to the shipped default, builds _cellStyles from its styles, fills the style-set
 * menu and binds fixed sample rows whose three cells each name a style. Grid cell formatting and
 * row heights are drawn from _cellStyles on each repaint, so every edit changes the model style,
 * rebuilds its grid style and invalidates the grids. A cell click or a pick in StyleToolBox sets
 * _selectedStyleName, which the toolbar commands act on, each pushing its inverse onto an undo
 * stack. ApplySettings writes the sheet to the user's stylesheet folder and records it as the
 * default.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quatalor.Common;
using PrireTro.Properties;
using StatementModel;
using StatementModel.Interfaces;
using StatementModel.Properties;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace PrireTro.StatementDesigner.Components
{
	public partial class AppearanceControl : ParentPreferenceControl
	{
		#region Constants

		/// <summary>
		/// Preferred first entry of the font box; InitializeFontInfo selects the first installed
		/// family instead when this one is absent.
		/// </summary>
		private static readonly string _defaultFont = "Arial";
		/// <summary>
		/// Fallback used when no preference is stored or a load fails; LoadStyleSheet stops
		/// retrying once this file itself fails to load.
		/// </summary>
		private static readonly string _defaultStylesheetFileName = Path.Combine(FilePath.DefaultStyleSheetFolder, PreferenceInfo.DefaultStylesheetFileName);
		/// <summary>
		/// Preference key, under the version section, holding the path of the stylesheet to load;
		/// SaveStyleSheet rewrites it after each save.
		/// </summary>
		private static readonly string _defaultStylesheetFileNameKey = PreferenceInfo.DefaultStylesheetFileNameKey;
		private static readonly string UIPrefsStatementFolderLocationKey = PreferenceInfo.UIPrefsRootFolderLocationKey;
		private static readonly string UIPrefsTemplateFolderLocationKey = PreferenceInfo.UIPrefsTemplateFolderLocationKey;
		#endregion

		#region Data Members

		/// <summary>
		/// Sample rows for the body grid; each item names the text and the style for its left,
		/// center and right cells.
		/// </summary>
		private Collection<StyleBindingData> _bodyBindingData;
		/// <summary>
		/// Highlight behind selected preview cells; it is swapped for transparent when a grid has
		/// nothing selected.
		/// </summary>
		private Color _selectionColor = Color.FromArgb(160, 202, 236);
		/// <summary>
		/// Style the toolbar commands act on; empty until a cell or tool box entry is chosen, and
		/// every command ignores an empty name.
		/// </summary>
		private string _selectedStyleName = string.Empty;
		/// <summary>
		/// Maps each style name to its model style (IswStyle) and the grid style built from it;
		/// null until LoadStyles runs, and the same instance is handed to StyleToolBox, so both see
		/// each edit.
		/// </summary>
		private Dictionary<string, CellStyleInfo> _cellStyles = null;
		private Collection<StyleBindingData> _footerBindingData;
		private Collection<StyleBindingData> _headerBindingData;
		private Stylesheet _styleSheet;
		/// <summary>
		/// Full path of the last set saved through "Save as New Style Set"; stays empty if none was
		/// saved.
		/// </summary>
		private string _styleSheetName = string.Empty;
		/// <summary>
		/// Set while the tool box drives the grid selection, so the SelectionChanged handlers
		/// neither echo the choice back to the tool box nor clear the other grids' highlights.
		/// </summary>
		private bool _suppressSelectionChangedEvent;
		/// <summary>
		/// Inverse operations of the edits made since the current style set was loaded; cleared
		/// when another set is switched to.
		/// </summary>
		private Stack<ICommand> _undoStack = new Stack<ICommand>();
		/// <summary>
		/// Optional target that receives the stylesheet after each save in ApplySettings.
		/// </summary>
		private IWorkbook _workbook;
		#endregion

		#region Properties

		public string StyleSheetName
		{
			get { return _styleSheetName; }
		}

		/// <summary>
		/// Set by the host for the saved sheet to be applied to it; null skips that step.
		/// </summary>
		public IWorkbook Workbook
		{
			get { return _workbook; }
			set { _workbook = value; }
		}

		#endregion

		#region Constructor

		public AppearanceControl()
		{
			InitializeComponent();
			_suppressSelectionChangedEvent = false;
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Runs the whole setup when the control loads; the later steps run only if a stylesheet
		/// loads, so on failure the grids stay unbound and _cellStyles stays null.
		/// </summary>
		private void AppearanceControl_Load(object sender, EventArgs e)
		{
			// In the designer there is no stylesheet or preference store to read, so nothing is
			// loaded.
			if (this.DesignMode)
				return;

			// Fonts are listed first so the combo boxes hold their initial selections before their
			// change handlers are attached.
			InitializeFontInfo();

			if (LoadStyleSheet(this.FindStyleSheetLocation(), false) == true)
			{
				// Styles must be in _cellStyles before the preview rows are bound, since cell
				// formatting and row heights look them up by name.
				LoadStyles();
				LoadStylesheets();
				
				InitializeStylePreview();			
				// Sizing follows binding because the heights depend on the rows and their fonts.
				AdjustGridSizes();

				StyleToolBox.CellStyles = _cellStyles; 
				// Subscribed last, so picks from the tool box only arrive once the grids are
				// bound.
				StyleToolBox.StyleSelectionChanged += new EventHandler<StyleSelectionArgs>(StyleToolBox_StyleSelectionChanged);
				
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Binds the body grid to fixed sample rows mixing labels, amounts and percents, with blank
		/// default-style rows as spacers; row order is display order.
		/// </summary>
		private void InitializeBodyStylePreview()
		{
			_bodyBindingData = new Collection<StyleBindingData>();

			_bodyBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleDefault, PrireTro.Properties.FormattingResources.StyleSampleColumnHeader, StyleResources.StyleColumnHeader, PrireTro.Properties.FormattingResources.StyleSampleColumnHeader, StyleResources.StyleColumnHeader));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleGroupHeaderLabel, StyleResources.StyleAccountGroupLabel, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleNormal, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleAccount4Label, StyleResources.StyleAccountSubGroupLabel, PrireTro.Properties.FormattingResources.StyleSampleAccountAmountDollar, StyleResources.StyleAmountsC, PrireTro.Properties.FormattingResources.StyleSampleAccountPercent, StyleResources.StylePercent));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleAccount4Label, StyleResources.StyleAccountSubGroupLabel, PrireTro.Properties.FormattingResources.StyleSampleAccountAmountNegativeUnderline, StyleResources.StyleAmountsU, PrireTro.Properties.FormattingResources.StyleSampleAccountPercentNegativeUnderline, StyleResources.StylePercentU));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleTotal4Label, StyleResources.StyleGroupSubTotalLabel, PrireTro.Properties.FormattingResources.StyleSampleTotal4Amount, StyleResources.StyleGroupSubTotalAmounts, PrireTro.Properties.FormattingResources.StyleSampleTotal4Percent, StyleResources.StyleGroupSubTotalPercent));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleAccountLabel, StyleResources.StyleAccountLabel, PrireTro.Properties.FormattingResources.StyleSampleAccountAmountUnderline, StyleResources.StyleAmountsU, PrireTro.Properties.FormattingResources.StyleSampleAccountPercentUnderline, StyleResources.StylePercentU));

			_bodyBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleTotal3Label, StyleResources.StyleGroupTotalLabel, PrireTro.Properties.FormattingResources.StyleSampleTotal3Amount, StyleResources.StyleGroupTotalAmounts, PrireTro.Properties.FormattingResources.StyleSampleTotal3Percent, StyleResources.StyleGroupTotalPercent));
			_bodyBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleGroupHeaderLabel, StyleResources.StyleAccountGroupLabel, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleAccountLabel, StyleResources.StyleAccountLabel, PrireTro.Properties.FormattingResources.StyleSampleAccountAmount, StyleResources.StyleAmounts, PrireTro.Properties.FormattingResources.StyleSampleAccountPercent8, StyleResources.StylePercent));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleAccountLabel, StyleResources.StyleAccountLabel, PrireTro.Properties.FormattingResources.StyleSampleAccountAmountUnderline2, StyleResources.StyleAmountsU, PrireTro.Properties.FormattingResources.StyleSampleAccountPercent4, StyleResources.StylePercentU));

			_bodyBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleTotal3Label, StyleResources.StyleGroupTotalLabel, PrireTro.Properties.FormattingResources.StyleSampleTotal3AmountUnderline, StyleResources.StyleGroupTotalAmountsU, PrireTro.Properties.FormattingResources.StyleSampleTotal3Percent12, StyleResources.StyleGroupTotalPercentU));
			_bodyBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleTotal2Label, StyleResources.StyleSubtotalLabel, PrireTro.Properties.FormattingResources.StyleSampleTotal2AmountUnderline, StyleResources.StyleSubtotalAmountsU, PrireTro.Properties.FormattingResources.StyleSampleTotal2Percent, StyleResources.StyleSubtotalPercentU));

			_bodyBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));
			_bodyBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleTotal1Label, StyleResources.StyleTotalLabel, PrireTro.Properties.FormattingResources.StyleSampleTotal1AmountDollar, StyleResources.StyleTotalAmountsDU, PrireTro.Properties.FormattingResources.StyleSampleTotal1Percent, StyleResources.StyleTotalPercent));

			// Columns come from the designer, bound through DataPropertyName to the left, center
			// and right text, so none are generated from the item's other properties.
			BodyGridView.AutoGenerateColumns = false;
			BodyGridView.DataSource = _bodyBindingData;
		}

		/// <summary>
		/// Binds one footer row whose center cell uses the first footer style and whose side cells
		/// use the shared header/footer left and right styles.
		/// </summary>
		private void InitializeFooterStylePreview()
		{
			_footerBindingData = new Collection<StyleBindingData>();

			_footerBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleLeftFooter, StyleResources.StyleHeaderFooterLeft, PrireTro.Properties.FormattingResources.StyleSampleCenterFooter, StyleResources.StyleFooter1, PrireTro.Properties.FormattingResources.StyleSampleRightFooter, StyleResources.StyleHeaderFooterRight));

			FooterGridView.AutoGenerateColumns = false;
			FooterGridView.DataSource = _footerBindingData;
		}

		/// <summary>
		/// Header rows for levels 1 to 4 show each level in the center between shared side styles,
		/// then a spacer, a section header row using one style in all three cells, and a final
		/// spacer.
		/// </summary>
		private void InitializeHeaderStylePreview()
		{
			_headerBindingData = new Collection<StyleBindingData>();

			_headerBindingData.Add(new StyleBindingData(PrireTro.Properties.FormattingResources.StyleSampleLeftHeader, StyleResources.StyleHeaderFooterLeft, PrireTro.Properties.FormattingResources.StyleSampleHeader1, StyleResources.StyleHeader1, PrireTro.Properties.FormattingResources.StyleSampleRightHeader, StyleResources.StyleHeaderFooterRight));
			_headerBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleHeaderFooterLeft, PrireTro.Properties.FormattingResources.StyleSampleHeader2, StyleResources.StyleHeader2, string.Empty, StyleResources.StyleHeaderFooterRight));
			_headerBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleHeaderFooterLeft, PrireTro.Properties.FormattingResources.StyleSampleHeader3, StyleResources.StyleHeader3, string.Empty, StyleResources.StyleHeaderFooterRight));
			_headerBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleHeaderFooterLeft, PrireTro.Properties.FormattingResources.StyleSampleHeader4, StyleResources.StyleHeader4, string.Empty, StyleResources.StyleHeaderFooterRight));
			_headerBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));
			_headerBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleSectionHeader, PrireTro.Properties.FormattingResources.StyleSampleSectionHeader, StyleResources.StyleSectionHeader, string.Empty, StyleResources.StyleSectionHeader));
			_headerBindingData.Add(new StyleBindingData(string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault, string.Empty, StyleResources.StyleDefault));

			HeaderGridView.AutoGenerateColumns = false;
			HeaderGridView.DataSource = _headerBindingData;
		}

		/// <summary>
		/// Order matches the top-to-bottom layout; all three grids must be bound before
		/// AdjustGridSizes runs.
		/// </summary>
		private void InitializeStylePreview()
		{
			InitializeHeaderStylePreview();
			InitializeBodyStylePreview();
			InitializeFooterStylePreview();
		}

		/// <summary>
		/// Fills the font box with every installed family, then selects the default font and the
		/// first size ("8") without changing any style.
		/// </summary>
		private void InitializeFontInfo()
		{
			foreach(FontFamily family in FontFamily.Families)
			{
				FontFormattingToolStripComboBox.Items.Add(family.Name);
			}

			if (FontFormattingToolStripComboBox.Items.Contains(_defaultFont))
			{
				FontFormattingToolStripComboBox.SelectedItem = _defaultFont;
			}
			else
				FontFormattingToolStripComboBox.SelectedIndex = 0;
			
			FontSizeFormattingToolStripComboBox.SelectedIndex = 0;
			// Attached after the initial selections, so setting them does not run ChangeFont or
			// ChangeFontSize.
			FontFormattingToolStripComboBox.SelectedIndexChanged +=new EventHandler(FontFormattingToolStripComboBox_SelectedIndexChanged);
			FontSizeFormattingToolStripComboBox.SelectedIndexChanged += new EventHandler(FontSizeFormattingToolStripComboBox_SelectedIndexChanged);
		}

		/// <summary>
		/// Commits this preferences page; returns true only when the save completed.
		/// </summary>
		public override bool ApplySettings()
		{
			// Errors from saving are logged and not rethrown; the method then returns false.
			bool saved = true;			
			try
			{
				SaveStyleSheet();
			}
			catch(Exception ex)
			{
				QuatalorLogger.LogException(ex);
				saved = false;
			}

			return saved;
		}

		/// <summary>
		/// Saves the edited sheet and makes it the default for later loads; a sheet with no path,
		/// or one under the shipped default folder, is redirected to the user's stylesheet folder
		/// so the save lands there.
		/// </summary>
		private void SaveStyleSheet()
		{
			//find the current default stylesheet and overwrite it's contents
			if (string.IsNullOrEmpty(_styleSheet.FullPath) || _styleSheet.FullPath.StartsWith(FilePath.DefaultStyleSheetFolder))
			{
				_styleSheet.Path = FilePath.MyStylesheets;
				// Name receives the full path built from the current name, e.g. "Corporate" gives
				// Corporate with the stylesheet extension inside the user's folder.
				_styleSheet.Name = CreateDefaultStylesheetPath(_styleSheet.Name);
			}

			AcceptModifiedStyles();
			_styleSheet.Save(_styleSheet.FullPath); //not showing dialog, so this is a File>Save command
			// Recording the path means the next FindStyleSheetLocation, and so the next load,
			// opens this file.
			Preferences.WriteString(Preferences.VersionSection, _defaultStylesheetFileNameKey, _styleSheet.FullPath);

			if (_workbook != null)
			{
				// A workbook set on this control picks up the saved styles through this call.
				_workbook.ApplyStylesheet(_styleSheet);
			}
		}

		private void AcceptModifiedStyles()
		{
			foreach(Style style in _styleSheet.Styles)
			{
				if (_cellStyles.ContainsKey(style.Name))
				{
					Style modifiedStyle = _cellStyles[style.Name].IswStyle;
				}
			}
		}

		/// <summary>
		/// Resizes each grid to its rows, then moves the body up under the header, e.g. a header at
		/// Y=6 with height 130 puts the body at Y=126; the footer keeps its bottom anchor from the
		/// designer.
		/// </summary>
		public void AdjustGridSizes()
		{
			HeaderGridView.AdjustHeightByRows();
			BodyGridView.AdjustHeightByRows();
			FooterGridView.AdjustHeightByRows();

			//try to position the body that compensates for the overlap of the gridview row heights
			BodyGridView.Location = new Point(BodyGridView.Location.X, HeaderGridView.Location.Y + HeaderGridView.Height-10);
		}

		/// <summary>
		/// Toggles bold on the style and its related styles; the toggle is its own inverse, so the
		/// undo entry runs the same command again.
		/// </summary>
		public void BoldStyle(string styleName)
		{
			if (BoldStyleCommand(styleName))
			{
				// Undo entries call the private command directly, not this method, so undoing
				// pushes no new entry.
				Command<AppearanceControl> command = new Command<AppearanceControl>(this,
					delegate(AppearanceControl sender)
					{
						sender.BoldStyleCommand(styleName);
					});
				_undoStack.Push(command);
			}
		}

		/// <summary>
		/// Applies a font by name and records the previous one for undo; an empty font name, as
		/// when nothing is selected, changes nothing.
		/// </summary>
		public void ChangeFont(string styleName, string newFont)
		{
			if (!string.IsNullOrEmpty(newFont))
			{
				// The returned font is that of the last related style found, so undo sets every
				// related style to that one font; empty means no style matched and no entry is
				// pushed.
				string prevFont = ChangeFontCommand(styleName, newFont);
				if (!string.IsNullOrEmpty(prevFont))
				{
					//set undo stack
					Command<AppearanceControl> command = new Command<AppearanceControl>(this,
						delegate(AppearanceControl sender)
						{
							sender.ChangeFontCommand(styleName, prevFont);
						});
					_undoStack.Push(command);
				}
			}
		}

		/// <summary>
		/// Parses the picked size text; text that is not a number, or a null item, returns without
		/// change.
		/// </summary>
		public void ChangeFontSize(string styleName, string fontSize)
		{
			double currentFontSize;

			if (!double.TryParse(fontSize, out currentFontSize))
				return;

			double prevFontSize = ChangeFontSizeCommand(styleName, currentFontSize);
			
			// A previous size of 0 means no related style was in _cellStyles, so nothing changed
			// and no undo entry is needed.
			if (prevFontSize > 0)
			{
				//set up undo/stack
				Command<AppearanceControl> command = new Command<AppearanceControl>(this,
					delegate(AppearanceControl sender)
					{
						sender.ChangeFontSizeCommand(styleName, prevFontSize);
					});
				_undoStack.Push(command);
			}
		}

		/// <summary>
		/// Raises the indent one level and pushes an outdent as its undo, e.g. level 1 becomes 2
		/// and undo brings it back to 1.
		/// </summary>
		public void IndentStyle(string styleName)
		{
			if (IndentStyleCommand(styleName))
			{
				//set up undo/stack
				Command<AppearanceControl> command = new Command<AppearanceControl>(this,
					delegate(AppearanceControl sender)
					{
						sender.OutdentCellCommand(styleName);
					});
				_undoStack.Push(command);
			}
		}

		/// <summary>
		/// Toggles italic like BoldStyle; running the toggle again undoes it.
		/// </summary>
		public void ItalicStyle(string styleName)
		{
			if (ItalicStyleCommand(styleName))
			{
				//set up undo/stack
				Command<AppearanceControl> command = new Command<AppearanceControl>(this,
					delegate(AppearanceControl sender)
					{
						sender.ItalicStyleCommand(styleName);
					});
				_undoStack.Push(command);
			}
		}

		/// <summary>
		/// Lowers the indent and pushes an indent as its undo, but only when some related style was
		/// above level 0, so an outdent at level 0 leaves nothing to undo.
		/// </summary>
		public void OutdentStyle(string styleName)
		{
			if (OutdentCellCommand(styleName))
			{
				//set up undo/stack
				Command<AppearanceControl> command = new Command<AppearanceControl>(this,
					delegate(AppearanceControl sender)
					{
						sender.IndentStyleCommand(styleName);
					});
				_undoStack.Push(command);
			}
		}

		/// <summary>
		/// Reverts the most recent edit; with an empty stack a click does nothing.
		/// </summary>
		public void Undo()
		{
			if (_undoStack.Count > 0)
			{
				ICommand undoCommand = _undoStack.Pop();
				if (undoCommand != null)
				{
					// Runs the stored inverse against the current _cellStyles, which also
					// refreshes the grids through UpdateView.
					undoCommand.Execute();
					// The toolbar shows the selected style as it now is, as a click on its cell does,
					// while that style is in the style set shown.
					if (_cellStyles.ContainsKey(_selectedStyleName))
						UpdateStyleControls(_cellStyles[_selectedStyleName].IswStyle, IndentFormattingToolStripButton.Enabled);
				}
			}
		}

		/// <summary>
		/// Toggles bold on each related style found in _cellStyles and rebuilds its grid style;
		/// returns true for any non-empty name, even if none matched.
		/// </summary>
		private bool BoldStyleCommand(string styleName)
		{
			bool success = false;
			
			if (!string.IsNullOrEmpty(styleName))
			{
				// The chosen name is widened to its related style names, so one click edits all of
				// them; names absent from the current set are skipped.
				Collection<string> styleNames = Statement.GetRelatedStyles(styleName);
				foreach(string name in styleNames)
				{
					if (_cellStyles.ContainsKey(name))
					{

						CellStyleInfo cellStyleInfo = _cellStyles[name];
						//toggles state between bolded and not bolded
						cellStyleInfo.IswStyle.Font.Bold = !cellStyleInfo.IswStyle.Font.Bold;
						// The grid style is derived from the model style, so it must be rebuilt
						// after each model change or the preview keeps the old look.
						cellStyleInfo.CellStyle = StyleUtils.ConvertStyle(cellStyleInfo.IswStyle);
					}
				}

				// Invalidating makes the grids rerun cell formatting and row heights with the new
				// styles.
				UpdateView();
				success = true;
			}

			return success;
		}

		/// <summary>
		/// Sets the font on each related style and returns the font the last of them had; empty
		/// when either argument is empty or no style matched.
		/// </summary>
		private string ChangeFontCommand(string styleName, string fontName)
		{
			string prevFont = string.Empty;
			if (!string.IsNullOrEmpty(styleName) && !string.IsNullOrEmpty(fontName))
			{
				Collection<string> styleNames = Statement.GetRelatedStyles(styleName);
				foreach (string name in styleNames)
				{
					if (_cellStyles.ContainsKey(name))
					{
						CellStyleInfo cellStyleInfo = _cellStyles[name];
						prevFont = cellStyleInfo.IswStyle.Font.Name;
						cellStyleInfo.IswStyle.Font.Name = fontName;
						cellStyleInfo.CellStyle = StyleUtils.ConvertStyle(cellStyleInfo.IswStyle);
					}
				}

				UpdateView();
			}

			return prevFont;
		}

		/// <summary>
		/// Sets the size on each related style and returns the last previous size, or 0 when
		/// nothing matched.
		/// </summary>
		private double ChangeFontSizeCommand(string styleName, double fontSize)
		{
			double oldFontSize = 0;
			if (!string.IsNullOrEmpty(styleName))
			{
				Collection<string> styleNames = Statement.GetRelatedStyles(styleName);
				foreach(string name in styleNames)
				{
					if (_cellStyles.ContainsKey(name))
					{
						CellStyleInfo cellStyleInfo = _cellStyles[name];
						oldFontSize = cellStyleInfo.IswStyle.Font.Size;
						cellStyleInfo.IswStyle.Font.Size = fontSize;
						cellStyleInfo.CellStyle = StyleUtils.ConvertStyle(cellStyleInfo.IswStyle);
					}
				}
				UpdateView();
			}
			return oldFontSize;
		}

		/// <summary>
		/// Reads the stored default stylesheet path, giving the shipped default file when no value
		/// is stored.
		/// </summary>
		private string FindStyleSheetLocation()
		{
			return Preferences.ReadString(Preferences.VersionSection, _defaultStylesheetFileNameKey, _defaultStylesheetFileName, true);
		}

		/// <summary>
		/// Builds a path in the user's stylesheet folder, replacing any extension with the
		/// stylesheet one, e.g. "Report.v2" becomes Report with that extension, since the text
		/// after the last dot is treated as an extension.
		/// </summary>
		private string CreateDefaultStylesheetPath(string defaultName)
		{
			//if no statement template name available, use this
			if (string.IsNullOrEmpty(defaultName))
				defaultName = "Global Preferences Default";

			string dir = FilePath.MyStylesheets;
			string fileName = Path.ChangeExtension(defaultName, FileTypeHelper.GetFileTypeExtension(FileTypeHelper.FileType.Stylesheet));

			return Path.Combine(dir, fileName);
		}

		/// <summary>
		/// Copies font, color, padding and alignment from the style named for this cell's column;
		/// back color is left alone, so the transparent designer style stays.
		/// </summary>
		private void FormatGridCells(TransparentGridView gridView, DataGridViewCellFormattingEventArgs formatArgs)
		{
			// Returns early for header cells, whose indexes are -1.
			if (formatArgs.RowIndex < 0 || formatArgs.RowIndex > gridView.Rows.Count ||
				formatArgs.ColumnIndex < 0 || formatArgs.ColumnIndex > gridView.Columns.Count)
			{
				return;
			}

			try
			{
				DataGridViewCell cell = gridView.Rows[formatArgs.RowIndex].Cells[formatArgs.ColumnIndex];
				
				StyleBindingData bindingData = gridView.Rows[formatArgs.RowIndex].DataBoundItem as StyleBindingData;
				
				CellStyleInfo cellStyleInfo = null; 

				if (bindingData != null)
				{
					string lookupStyleName = bindingData.LeftStyleName;
					
					// Column 0 keeps the left style name; 1 and 2 switch to center and right,
					// matching the designer column order.
					if (formatArgs.ColumnIndex == 1)
					{
						lookupStyleName = bindingData.CenterStyleName;
					}
					else if (formatArgs.ColumnIndex == 2)
					{
						lookupStyleName = bindingData.RightStyleName;
					}

					// A name missing from the current style set leaves the cell with the grid's
					// default style.
					if (_cellStyles.ContainsKey(lookupStyleName))
					{
						cellStyleInfo = _cellStyles[lookupStyleName];
					}
				}

				if (cellStyleInfo != null)
				{
					formatArgs.CellStyle.Font = cellStyleInfo.CellStyle.Font;
					formatArgs.CellStyle.ForeColor = cellStyleInfo.CellStyle.ForeColor;
					formatArgs.CellStyle.Padding = cellStyleInfo.CellStyle.Padding;
					formatArgs.CellStyle.Alignment = cellStyleInfo.CellStyle.Alignment;
				}
			}
			catch(Exception ex)
			{
				// An exception is logged and the cell keeps whatever style it already had.
				QuatalorLogger.LogException(ex);
			}
		}

		/// <summary>
		/// Sets a row's height from the tallest font among its three cell styles plus 3 pixels,
		/// e.g. fonts 13, 18 and 13 pixels high give 21.
		/// </summary>
		private void FormatRowHeight(TransparentGridView gridView, DataGridViewRowHeightInfoNeededEventArgs formatArgs)
		{
			if (formatArgs.RowIndex < 0 || formatArgs.RowIndex > gridView.Rows.Count)
			{
				return;
			}

			StyleBindingData bindingData = gridView.Rows[formatArgs.RowIndex].DataBoundItem as StyleBindingData;
			CellStyleInfo cellStyleInfo = null;

			if (bindingData != null)
			{
				string leftStyleName = bindingData.LeftStyleName;
				string centerStyleName = bindingData.CenterStyleName;
				string rightStyleName = bindingData.RightStyleName;

				try
				{
					// The indexer throws for a name not in the set; the catch logs it and the row
					// keeps its current height.
					CellStyleInfo leftStyleInfo = _cellStyles[leftStyleName];
					CellStyleInfo centerStyleInfo = _cellStyles[centerStyleName];
					CellStyleInfo rightStyleInfo = _cellStyles[rightStyleName];

					//get the maximum "cell height"
					cellStyleInfo = leftStyleInfo.CellStyle.Font.Height > rightStyleInfo.CellStyle.Font.Height ? leftStyleInfo : rightStyleInfo;
					// Takes the larger of left and right first, then compares the center against
					// that winner.
					cellStyleInfo = centerStyleInfo.CellStyle.Font.Height > cellStyleInfo.CellStyle.Font.Height ? centerStyleInfo : cellStyleInfo;
				}
				catch(Exception ex)
				{
					QuatalorLogger.LogException(ex);
				}
			}
			
			if (cellStyleInfo != null)
			{
				formatArgs.Height = cellStyleInfo.CellStyle.Font.Height + 3;
			}
		}

		/// <summary>
		/// Raises the indent level of each related style by one; no upper limit is applied here.
		/// </summary>
		private bool IndentStyleCommand(string styleName)
		{
			bool success = false;

			if (!string.IsNullOrEmpty(styleName))
			{
				Collection<string> styleNames = Statement.GetRelatedStyles(styleName);
				foreach (string name in styleNames)
				{
					if (_cellStyles.ContainsKey(name))
					{
						CellStyleInfo cellStyleInfo = _cellStyles[name];
						cellStyleInfo.IswStyle.IndentLevel += 1;
						cellStyleInfo.CellStyle = StyleUtils.ConvertStyle(cellStyleInfo.IswStyle);
					}
				}

				UpdateView();
				success = true;
			}

			return success;
		}

		/// <summary>
		/// Toggles italic on each related style, mirroring BoldStyleCommand.
		/// </summary>
		private bool ItalicStyleCommand(string styleName)
		{
			bool success = false;

			if (!string.IsNullOrEmpty(styleName))
			{
				Collection<string> styleNames = Statement.GetRelatedStyles(styleName);
				foreach (string name in styleNames)
				{
					if (_cellStyles.ContainsKey(name))
					{
						CellStyleInfo cellStyleInfo = _cellStyles[name];
						//toggle italics
						cellStyleInfo.IswStyle.Font.Italic = !cellStyleInfo.IswStyle.Font.Italic;
						cellStyleInfo.CellStyle = StyleUtils.ConvertStyle(cellStyleInfo.IswStyle);
					}
				}

				UpdateView();
				success = true;
			}

			return success;
		}

		/// <summary>
		/// Rebuilds _cellStyles from the loaded sheet; the first style with a given name wins and
		/// later duplicates are skipped, and with no sheet the map stays empty.
		/// </summary>
		private void LoadStyles()
		{
			// A new instance replaces the old one, so holders of the old map, such as
			// StyleToolBox, must be handed this one again.
			_cellStyles = new Dictionary<string, CellStyleInfo>();
			if (_styleSheet != null)
			{
				foreach (Style style in _styleSheet.Styles)
				{					
					if (!_cellStyles.ContainsKey(style.Name))
					{
						DataGridViewCellStyle cellStyle = StyleUtils.ConvertStyle(style);

						_cellStyles.Add(style.Name, new CellStyleInfo(style, cellStyle));
					}
				}
			}
		}

		/// <summary>
		/// Loads fileName into _styleSheet, falling back to the stored location and then the
		/// shipped default; unless forced, an already loaded sheet is kept and true is returned.
		/// </summary>
		private bool LoadStyleSheet(string fileName, bool forceReload)
		{
			bool success = false;

			if (_styleSheet == null || forceReload)
			{
				// A missing file is replaced by the preference path, or by the default when no
				// preference is stored.
				if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
				{
					string fileLocation = FindStyleSheetLocation();
					QuatalorLogger.LogMessage("Unable to locate Appearance 'fileName'. Using default stylesheet.");				
					fileName = !string.IsNullOrEmpty(fileLocation) ? fileLocation : _defaultStylesheetFileName;
				}

				bool loop = true;
				
				// At most two attempts: the requested file, then the default; if the default
				// fails, an error is shown and false returned with _styleSheet null.
				while (loop)
				{
					if (!string.IsNullOrEmpty(fileName))
					{
						_styleSheet = Stylesheet.Load(fileName);
					}

					if (_styleSheet == null)
					{
						if (!fileName.Equals(_defaultStylesheetFileName))
						{
							QuatalorLogger.LogMessage("Unable to load Appearance 'fileName'. Using default stylesheet.");							
							fileName = _defaultStylesheetFileName;
						}
						else
						{
							QswMessages.DisplayErrorMessage(StatementDesignerResources.MissingStylesheetError, StatementDesignerResources.MissingStylesheetCaption);
							QuatalorLogger.LogMessage("Unable to load default stylesheet.");
							loop = false;
						}
					}
					else
					{
						loop = false;
						success = true;
					}
				}
			}
			else
				success = true;

			return success;
		}

		/// <summary>
		/// Fills the style-set menu with the user's sheets, a separator, then the shipped sheets,
		/// each item named by its file name without extension.
		/// </summary>
		private void LoadStylesheets()
		{			
			FileInfo[] userFiles = StyleUtils.GetStylesheetsFileInfo(FilePath.MyStylesheets);
			FileInfo[] defaultFiles = StyleUtils.GetStylesheetsFileInfo(FilePath.DefaultStyleSheetFolder);

			foreach (FileInfo file in userFiles)
			{
				string name = Path.GetFileNameWithoutExtension(file.Name);
				CreateMenuItem(file, name);
			}

			SwitchStyleSetToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());

			foreach (FileInfo file in defaultFiles)
			{
				string name = Path.GetFileNameWithoutExtension(file.Name);
				CreateMenuItem(file, name);
			}
		}

		/// <summary>
		/// Appends a checkable item carrying the file in Tag, which StyleSheetMenuItem_Click reads
		/// back, and returns it so callers can move it.
		/// </summary>
		private ToolStripMenuItem CreateMenuItem(FileInfo file, string fileName)
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem(fileName);
			menuItem.Tag = file;
			menuItem.CheckOnClick = true;
			menuItem.Click += new EventHandler(StyleSheetMenuItem_Click);
			SwitchStyleSetToolStripMenuItem.DropDownItems.Add(menuItem);
			return menuItem;
		}

		/// <summary>
		/// Switches to the clicked style set by forcing a reload, rebuilding the styles, handing
		/// the new map to the tool box and refreshing; on a failed load the styles and undo history
		/// stay as they were.
		/// </summary>
		private void StyleSheetMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem != null)
			{
				FileInfo fileInfo = menuItem.Tag as FileInfo;
				if (fileInfo != null)
				{
					if (LoadStyleSheet(fileInfo.FullName, true))
					{
						LoadStyles();
						// Stacked entries refer to styles by name, so if kept they would act on
						// the newly loaded set.
						_undoStack.Clear();
						StyleToolBox.CellStyles = _cellStyles;
						UpdateView();
						//update other menu item status
						foreach (ToolStripItem item in SwitchStyleSetToolStripMenuItem.DropDownItems)
						{
							// Every other item is unchecked so only the clicked one stays checked;
							// separators are passed over by the type test.
							if (item is ToolStripMenuItem && !item.Equals(menuItem))
							{
								ToolStripMenuItem menuItemToUncheck = (item as ToolStripMenuItem);
								menuItemToUncheck.Click -= StyleSheetMenuItem_Click;
								menuItemToUncheck.Checked = false;
								menuItemToUncheck.Click += StyleSheetMenuItem_Click;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Lowers each related style's indent by one, never below 0; returns true only if some
		/// style was above 0, e.g. levels 0 and 2 become 0 and 1 and return true.
		/// </summary>
		private bool OutdentCellCommand(string styleName)
		{
			bool success = false;

			if (!string.IsNullOrEmpty(styleName))
			{
				Collection<string> styleNames = Statement.GetRelatedStyles(styleName);
				foreach (string name in styleNames)
				{
					if (_cellStyles.ContainsKey(name))
					{
						CellStyleInfo cellStyleInfo = _cellStyles[name];
						//remove indentation if indent level  > 0
						success |= cellStyleInfo.IswStyle.IndentLevel > 0;
						cellStyleInfo.IswStyle.IndentLevel = cellStyleInfo.IswStyle.IndentLevel > 0 ? cellStyleInfo.IswStyle.IndentLevel - 1 : cellStyleInfo.IswStyle.IndentLevel;
						cellStyleInfo.CellStyle = StyleUtils.ConvertStyle(cellStyleInfo.IswStyle);
					}
				}

				UpdateView();
			}
			return success;
		}

		/// <summary>
		/// Highlights the grid's selected cells and, for exactly one selected cell, makes its style
		/// current, tells the tool box and updates the toolbar; returns true only in that
		/// single-cell case.
		/// </summary>
		private bool SelectCells(TransparentGridView gridView)
		{
			bool success = false;
			if (gridView.SelectedCells != null && gridView.SelectedCells.Count > 0)
			{
				// The highlight is set on all three default styles so every row shows it whichever
				// one applies.
				gridView.DefaultCellStyle.SelectionBackColor = gridView.AlternatingRowsDefaultCellStyle.SelectionBackColor = gridView.RowsDefaultCellStyle.SelectionBackColor = _selectionColor;
				//select the first cell to get its style
				if (gridView.SelectedCells.Count == 1)
				{
					DataGridViewRow row = gridView.SelectedCells[0].OwningRow;
					StyleBindingData bindingData = row.DataBoundItem as StyleBindingData;
					string lookupStyleName = bindingData.LeftStyleName;

					// Cell identity picks the column as in FormatGridCells: second cell center,
					// third right, otherwise left.
					if (row.Cells[1] == gridView.SelectedCells[0])
					{
						lookupStyleName = bindingData.CenterStyleName;
					}
					else if (row.Cells[2] == gridView.SelectedCells[0])
					{
						lookupStyleName = bindingData.RightStyleName;
					}

					_selectedStyleName = lookupStyleName;

					// When the tool box drove the selection it already shows the style, so it is
					// not told again.
					if (!_suppressSelectionChangedEvent)
					{
						StyleToolBox.SelectStyle(lookupStyleName);
					}
					CellStyleInfo cellStyleInfo = _cellStyles[lookupStyleName];

					// Indent buttons are enabled only for left or center horizontal alignment.
					bool allowIndent = cellStyleInfo.IswStyle.HorizontalIswAlignment == Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter || cellStyleInfo.IswStyle.HorizontalIswAlignment == Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;

					UpdateStyleControls(cellStyleInfo.IswStyle, allowIndent);

					success = true;
				}
			}
			else
			{
				// With nothing selected the highlight is made transparent instead of showing a
				// selection color.
				gridView.DefaultCellStyle.SelectionBackColor = gridView.AlternatingRowsDefaultCellStyle.SelectionBackColor = gridView.RowsDefaultCellStyle.SelectionBackColor = Color.Transparent;
			}

			return success;
		}

		/// <summary>
		/// Selects each cell whose style is in styleNames; run on all three grids, so one tool box
		/// pick can highlight cells in each.
		/// </summary>
		private void SelectStyleCells(DataGridView gridView, Collection<string> styleNames)
		{
			// Clearing and selecting cells raise SelectionChanged, which is why the caller
			// suppresses the handlers' side effects first.
			gridView.ClearSelection();

			bool selectionMade = false;
			foreach (DataGridViewRow row in gridView.Rows)
			{
				StyleBindingData bindingData = row.DataBoundItem as StyleBindingData;
				if (styleNames.Contains(bindingData.LeftStyleName))
				{	
					row.Cells[0].Selected = true;	
					selectionMade = true;
				}
				if (styleNames.Contains(bindingData.CenterStyleName))
				{
					row.Cells[1].Selected = true;	
					selectionMade = true;
				}
				if (styleNames.Contains(bindingData.RightStyleName))
				{
					row.Cells[2].Selected = true;	
					selectionMade = true;
				}
			}

			//set the color of the grid's selected cells - only if we selected something
			gridView.DefaultCellStyle.SelectionBackColor = selectionMade ? _selectionColor : Color.Transparent;
		}

		/// <summary>
		/// Makes the toolbar show a style: indent buttons, font, size, bold and italic; null leaves
		/// the toolbar as it is.
		/// </summary>
		private void UpdateStyleControls(Style selectedStyle, bool allowIndent)
		{
			if (selectedStyle != null)
			{
				//enable the indent and outdent buttons only if the horizontal alignment is 
				//center or left
				OutdentFormattingToolStripButton.Enabled =
				IndentFormattingToolStripButton.Enabled = allowIndent;

				//update controls; a font that is not installed leaves the font box without a selection
				string selectedFontSize = selectedStyle.Font.Size.ToString();
				// The change handler is detached while the box is set from code, so showing a
				// style does not apply it back and push an undo entry; the Equals test skips the
				// work when it is already shown.
				if (!Equals(FontFormattingToolStripComboBox.SelectedItem, selectedStyle.Font.Name))
				{
					FontFormattingToolStripComboBox.SelectedIndexChanged -= FontFormattingToolStripComboBox_SelectedIndexChanged;
					FontFormattingToolStripComboBox.SelectedItem = selectedStyle.Font.Name;
					FontFormattingToolStripComboBox.SelectedIndexChanged += FontFormattingToolStripComboBox_SelectedIndexChanged;
				}
				// Size text comes from Size.ToString(), so 10 matches the list item "10" while
				// 10.5 gives "10.5", which the list does not hold.
				if (!Equals(FontSizeFormattingToolStripComboBox.SelectedItem, selectedFontSize))
				{
					FontSizeFormattingToolStripComboBox.SelectedIndexChanged -= FontSizeFormattingToolStripComboBox_SelectedIndexChanged;
					FontSizeFormattingToolStripComboBox.SelectedItem = selectedFontSize;
					FontSizeFormattingToolStripComboBox.SelectedIndexChanged += FontSizeFormattingToolStripComboBox_SelectedIndexChanged;
				}

				// Both buttons use CheckOnClick, so their state is reset here to the style's
				// instead of keeping the last click.
				BoldFormattingToolStripButton.Checked = selectedStyle.Font.Bold;
				ItalicFormattingToolStripButton.Checked = selectedStyle.Font.Italic;
			}
		}

		/// <summary>
		/// Repaints the grids, which reruns formatting from _cellStyles, resizes them to the new
		/// row heights and refreshes the tool box.
		/// </summary>
		private void UpdateView()
		{
			HeaderGridView.Invalidate();
			BodyGridView.Invalidate();
			FooterGridView.Invalidate();

			AdjustGridSizes();

			StyleToolBox.UpdateView();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Each grid routes its formatting and row-height events to the shared helpers, passing
		/// itself.
		/// </summary>
		private void BodyGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			FormatGridCells(BodyGridView, e);
		}

		private void BodyGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
		{
			FormatRowHeight(BodyGridView, e);
		}

		/// <summary>
		/// Only a single-cell pick made by the user clears the other grids' highlights, so one grid
		/// shows a selection at a time.
		/// </summary>
		private void BodyGridView_SelectionChanged(object sender, EventArgs e)
		{
			if (SelectCells(BodyGridView) && !_suppressSelectionChangedEvent)
			{
				//deselect other cells
				FooterGridView.DefaultCellStyle.SelectionBackColor = FooterGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor = FooterGridView.RowsDefaultCellStyle.SelectionBackColor = Color.Transparent;
				HeaderGridView.DefaultCellStyle.SelectionBackColor = HeaderGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor = HeaderGridView.RowsDefaultCellStyle.SelectionBackColor = Color.Transparent;
			}
		}
		private void BoldFormattingToolStripButton_Click(object sender, EventArgs e)
		{
			BoldStyle(_selectedStyleName);
		}

		private void FontFormattingToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The cast yields null when nothing is selected, and ChangeFont then does nothing.
			string fontName = FontFormattingToolStripComboBox.SelectedItem as string;
			ChangeFont(_selectedStyleName, fontName);
		}

		private void FontSizeFormattingToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Size items are the designer's strings; ChangeFontSize parses them.
			string fontSize = FontSizeFormattingToolStripComboBox.SelectedItem as string;
			ChangeFontSize(_selectedStyleName, fontSize);
		}

		private void FooterGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			FormatGridCells(FooterGridView, e);
		}

		private void FooterGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
		{
			FormatRowHeight(FooterGridView, e);
		}

		private void FooterGridView_SelectionChanged(object sender, EventArgs e)
		{
			// As in the body handler, a single-cell pick here clears the body and header
			// highlights.
			if (SelectCells(FooterGridView) && !_suppressSelectionChangedEvent)
			{
				//deselect other cells
				BodyGridView.DefaultCellStyle.SelectionBackColor = BodyGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor = BodyGridView.RowsDefaultCellStyle.SelectionBackColor = Color.Transparent;
				HeaderGridView.DefaultCellStyle.SelectionBackColor = HeaderGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor = HeaderGridView.RowsDefaultCellStyle.SelectionBackColor = Color.Transparent;
			}
		}

		private void HeaderGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			FormatGridCells(HeaderGridView, e);
		}

		private void HeaderGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
		{
			FormatRowHeight(HeaderGridView, e);
		}

		private void HeaderGridView_SelectionChanged(object sender, EventArgs e)
		{
			// As in the body handler, a single-cell pick here clears the body and footer
			// highlights.
			if (SelectCells(HeaderGridView) && !_suppressSelectionChangedEvent)
			{
				//deselect other cells
				BodyGridView.DefaultCellStyle.SelectionBackColor = BodyGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor = BodyGridView.RowsDefaultCellStyle.SelectionBackColor = Color.Transparent;
				FooterGridView.DefaultCellStyle.SelectionBackColor = FooterGridView.AlternatingRowsDefaultCellStyle.SelectionBackColor = FooterGridView.RowsDefaultCellStyle.SelectionBackColor = Color.Transparent;
			}
		}

		private void IndentFormattingToolStripButton_Click(object sender, EventArgs e)
		{
			IndentStyle(_selectedStyleName);
		}

		private void ItalicFormattingToolStripButton_Click(object sender, EventArgs e)
		{
			ItalicStyle(_selectedStyleName);
		}

		private void OutdentFormattingToolStripButton_Click(object sender, EventArgs e)
		{
			OutdentStyle(_selectedStyleName);
		}

		/// <summary>
		/// Saves the current sheet under a name the user enters, in the user's stylesheet folder
		/// with the stylesheet extension, asking before overwriting an existing file.
		/// </summary>
		private void SaveAsNewStyleSetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (SaveStyleSetDialog dialog = new SaveStyleSetDialog())
			{
				DialogResult result = dialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					// Invalid file name characters are removed and the rest trimmed; a name left
					// empty cancels the save.
					string fileName = FilePath.RemoveInvalidCharsFromFileName(dialog.StyleSetName).Trim();
					if (!string.IsNullOrEmpty(fileName))
					{
						//file extension might get removed - we have to make sure that it gets added ourselves					
						string path = Path.Combine(FilePath.MyStylesheets,fileName);
						path = Path.ChangeExtension(path,FileTypeHelper.GetFileTypeExtension(FileTypeHelper.FileType.Stylesheet));
						bool exists = File.Exists(path);
						if (exists)
						{
							// Any answer other than Yes returns before anything is saved.
							DialogResult overwriteResult = OpsManager.Show(PrireTro.Properties.MessageBoxText.StyleSheetOkayToOverwrite,PrireTro.Properties.MessageBoxText.StyleSheetAlreadyExistsCaption, 
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button1,
								0);
							if (overwriteResult != DialogResult.Yes)
								return;
						}
						_styleSheet.Path = path;
						_styleSheet.Save(path);
						_styleSheetName = path; //used by new reports wizard
						// No menu item is added for an overwritten file; only a newly created file
						// gets one.
						if (exists)
							return;
						string name = Path.GetFileNameWithoutExtension(path);
						FileInfo info = new FileInfo(path);
						// CreateMenuItem appends the item, so it is removed and reinserted at the
						// top of the list.
						ToolStripMenuItem item = CreateMenuItem(info, name);
						SwitchStyleSetToolStripMenuItem.DropDownItems.Remove(item);
						SwitchStyleSetToolStripMenuItem.DropDownItems.Insert(0, item);
					}
				}
			}
		}

		/// <summary>
		/// Mirrors a tool box pick in the grids by selecting matching cells in all three, then
		/// makes the first name current; StyleNames must hold at least one name present in
		/// _cellStyles.
		/// </summary>
		void StyleToolBox_StyleSelectionChanged(object sender, StyleSelectionArgs e)
		{
			// Set before and cleared after the three calls, so a selection spanning grids is not
			// undone by one handler clearing the others.
			_suppressSelectionChangedEvent = true;
			SelectStyleCells(HeaderGridView, e.StyleNames);
			SelectStyleCells(BodyGridView, e.StyleNames);
			SelectStyleCells(FooterGridView, e.StyleNames);
			_suppressSelectionChangedEvent = false;
			_selectedStyleName = e.StyleNames[0];
			// The toolbar shows the chosen style, as a click on its cell does (SelectCells).
			Style style = _cellStyles[_selectedStyleName].IswStyle;
			UpdateStyleControls(style, style.HorizontalIswAlignment == Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter || style.HorizontalIswAlignment == Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft);
		}

		private void UndoFormattingToolStripButton_Click(object sender, EventArgs e)
		{
			Undo();
		}

		#endregion
		#region Debug
		
		private void BodyGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
		}

		#endregion
	}
}
