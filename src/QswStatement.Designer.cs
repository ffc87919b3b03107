namespace PrireTro.StatementDesigner
{
	partial class QswStatement
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the components of the window.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.StatementPanel = new System.Windows.Forms.Panel();
			this.StatementGridView = new System.Windows.Forms.DataGridView();
			this.HeaderControl = new PrireTro.StatementDesigner.Components.HeaderFooterControl();
			this.FooterControl = new PrireTro.StatementDesigner.Components.HeaderFooterControl();
			this.QswRowContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.QswColumnContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.InsertRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AccountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.BlankToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ColumnHeaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.GroupSubtotalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.GroupTotalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PrimaryCaptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SecondaryCaptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SubtotalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TotalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RenameAccountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RollupSelectedAccountsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SeparateAccountsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.InsertColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AccountNamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AccountNumbersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.BlankToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.GrandTotalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PercentOfBudgetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.PercentOfTheWholeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.QuickBooksDataActualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.QuickBooksDataBudgetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.QuickBooksDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SummaryTotalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.VarianceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.VarianceWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ChangeColumnTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AccountNamesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.AccountNumbersToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.BlankToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.GrandTotalToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.PercentOfBudgetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.PercentOfTheWholeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.QuickBooksDataActualToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.QuickBooksDataBudgetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.QuickBooksDataToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.SummaryTotalToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.VarianceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.VarianceWToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FormatColumnHeaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.EditColumnDateRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.StatementPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.StatementGridView)).BeginInit();
			this.QswRowContextMenuStrip.SuspendLayout();
			this.QswColumnContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// StatementPanel
			// 
			this.StatementPanel.ContextMenuStrip = this.QswRowContextMenuStrip;
			this.StatementPanel.Controls.Add(this.HeaderControl);
			this.StatementPanel.Controls.Add(this.FooterControl);
			this.StatementPanel.Controls.Add(this.StatementGridView);
			this.StatementPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.StatementPanel.Location = new System.Drawing.Point(0, 0);
			this.StatementPanel.Name = "StatementPanel";
			this.StatementPanel.Size = new System.Drawing.Size(884, 561);
			this.StatementPanel.TabIndex = 0;
			// 
			// StatementGridView
			// 
			this.StatementGridView.AllowDrop = true;
			this.StatementGridView.AllowUserToAddRows = false;
			this.StatementGridView.AllowUserToDeleteRows = false;
			this.StatementGridView.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
			this.StatementGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.StatementGridView.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
			this.StatementGridView.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.Gray;
			this.StatementGridView.ColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
			this.StatementGridView.ColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.Color.Gray;
			this.StatementGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.StatementGridView.ContextMenuStrip = this.QswRowContextMenuStrip;
			this.StatementGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.StatementGridView.EnableHeadersVisualStyles = false;
			this.StatementGridView.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(239)))), ((int)(((byte)(240)))));
			this.StatementGridView.Location = new System.Drawing.Point(0, 0);
			this.StatementGridView.Name = "StatementGridView";
			this.StatementGridView.RowHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
			this.StatementGridView.RowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(202)))), ((int)(((byte)(236)))));
			this.StatementGridView.RowsDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(202)))), ((int)(((byte)(236)))));
			this.StatementGridView.RowsDefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
			this.StatementGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.StatementGridView.Size = new System.Drawing.Size(884, 561);
			this.StatementGridView.TabIndex = 0;
			this.StatementGridView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.StatementGridView_CellBeginEdit);
			this.StatementGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.StatementGridView_CellEndEdit);
			this.StatementGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.StatementGridView_CellFormatting);
			this.StatementGridView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.StatementGridView_CellToolTipTextNeeded);
			this.StatementGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.StatementGridView_ColumnHeaderMouseClick);
			this.StatementGridView.CurrentCellChanged += new System.EventHandler(this.StatementGridView_CurrentCellChanged);
			this.StatementGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.StatementGridView_DataError);
			this.StatementGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.StatementGridView_EditingControlShowing);
			this.StatementGridView.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.StatementGridView_RowHeaderMouseClick);
			this.StatementGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.StatementGridView_RowPostPaint);
			this.StatementGridView.Scroll += new System.Windows.Forms.ScrollEventHandler(this.StatementGridView_Scroll);
			this.StatementGridView.SelectionChanged += new System.EventHandler(this.StatementGridView_SelectionChanged);
			this.StatementGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this.StatementGridView_DragDrop);
			this.StatementGridView.DragEnter += new System.Windows.Forms.DragEventHandler(this.StatementGridView_DragEnter);
			this.StatementGridView.DragLeave += new System.EventHandler(this.StatementGridView_DragLeave);
			this.StatementGridView.DragOver += new System.Windows.Forms.DragEventHandler(this.StatementGridView_DragOver);
			this.StatementGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StatementGridView_MouseDown);
			this.StatementGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StatementGridView_MouseUp);
			// 
			// HeaderControl
			// 
			this.HeaderControl.Location = new System.Drawing.Point(0, 0);
			this.HeaderControl.Name = "HeaderControl";
			this.HeaderControl.Size = new System.Drawing.Size(884, 80);
			this.HeaderControl.TabIndex = 1;
			this.HeaderControl.Visible = false;
			// 
			// FooterControl
			// 
			this.FooterControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.FooterControl.Location = new System.Drawing.Point(0, 481);
			this.FooterControl.Name = "FooterControl";
			this.FooterControl.Size = new System.Drawing.Size(884, 80);
			this.FooterControl.TabIndex = 2;
			this.FooterControl.Visible = false;
			// 
			// QswRowContextMenuStrip
			// 
			this.QswRowContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.InsertRowToolStripMenuItem,
				this.DeleteRowToolStripMenuItem,
				this.RenameAccountToolStripMenuItem,
				this.RollupSelectedAccountsToolStripMenuItem,
				this.SeparateAccountsToolStripMenuItem});
			this.QswRowContextMenuStrip.Name = "QswRowContextMenuStrip";
			this.QswRowContextMenuStrip.Size = new System.Drawing.Size(211, 114);
			// 
			// InsertRowToolStripMenuItem
			// 
			this.InsertRowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.AccountToolStripMenuItem,
				this.BlankToolStripMenuItem,
				this.ColumnHeaderToolStripMenuItem,
				this.GroupSubtotalToolStripMenuItem,
				this.GroupTotalToolStripMenuItem,
				this.PrimaryCaptionToolStripMenuItem,
				this.SecondaryCaptionToolStripMenuItem,
				this.SubtotalToolStripMenuItem,
				this.TotalToolStripMenuItem});
			this.InsertRowToolStripMenuItem.Name = "InsertRowToolStripMenuItem";
			this.InsertRowToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.InsertRowToolStripMenuItem.Text = "Insert Row";
			// 
			// DeleteRowToolStripMenuItem
			// 
			this.DeleteRowToolStripMenuItem.Name = "DeleteRowToolStripMenuItem";
			this.DeleteRowToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.DeleteRowToolStripMenuItem.Text = "Delete Row";
			this.DeleteRowToolStripMenuItem.Click += new System.EventHandler(this.DeleteRowToolStripMenuItem_Click);
			// 
			// RenameAccountToolStripMenuItem
			// 
			this.RenameAccountToolStripMenuItem.Name = "RenameAccountToolStripMenuItem";
			this.RenameAccountToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.RenameAccountToolStripMenuItem.Text = "Rename Account";
			this.RenameAccountToolStripMenuItem.Click += new System.EventHandler(this.RenameAccountToolStripMenuItem_Click);
			// 
			// RollupSelectedAccountsToolStripMenuItem
			// 
			this.RollupSelectedAccountsToolStripMenuItem.Name = "RollupSelectedAccountsToolStripMenuItem";
			this.RollupSelectedAccountsToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.RollupSelectedAccountsToolStripMenuItem.Text = "Rollup Selected Accounts";
			this.RollupSelectedAccountsToolStripMenuItem.Click += new System.EventHandler(this.CombineSelectedAccountsToolStripMenuItem_Click);
			// 
			// SeparateAccountsToolStripMenuItem
			// 
			this.SeparateAccountsToolStripMenuItem.Name = "SeparateAccountsToolStripMenuItem";
			this.SeparateAccountsToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.SeparateAccountsToolStripMenuItem.Text = "Separate Accounts";
			this.SeparateAccountsToolStripMenuItem.Click += new System.EventHandler(this.SeparateAccountsToolStripMenuItem_Click);
			// 
			// AccountToolStripMenuItem
			// 
			this.AccountToolStripMenuItem.Name = "AccountToolStripMenuItem";
			this.AccountToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.AccountToolStripMenuItem.Text = "Account";
			this.AccountToolStripMenuItem.Click += new System.EventHandler(this.AccountToolStripMenuItem_Click);
			// 
			// BlankToolStripMenuItem
			// 
			this.BlankToolStripMenuItem.Name = "BlankToolStripMenuItem";
			this.BlankToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.BlankToolStripMenuItem.Text = "Blank";
			this.BlankToolStripMenuItem.Click += new System.EventHandler(this.BlankToolStripMenuItem_Click);
			// 
			// ColumnHeaderToolStripMenuItem
			// 
			this.ColumnHeaderToolStripMenuItem.Name = "ColumnHeaderToolStripMenuItem";
			this.ColumnHeaderToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.ColumnHeaderToolStripMenuItem.Text = "Column Header";
			this.ColumnHeaderToolStripMenuItem.Click += new System.EventHandler(this.ColumnHeaderToolStripMenuItem_Click);
			// 
			// GroupSubtotalToolStripMenuItem
			// 
			this.GroupSubtotalToolStripMenuItem.Name = "GroupSubtotalToolStripMenuItem";
			this.GroupSubtotalToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.GroupSubtotalToolStripMenuItem.Text = "Group Subtotal";
			this.GroupSubtotalToolStripMenuItem.Click += new System.EventHandler(this.GroupSubtotalToolStripMenuItem_Click);
			// 
			// GroupTotalToolStripMenuItem
			// 
			this.GroupTotalToolStripMenuItem.Name = "GroupTotalToolStripMenuItem";
			this.GroupTotalToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.GroupTotalToolStripMenuItem.Text = "Group Total";
			this.GroupTotalToolStripMenuItem.Click += new System.EventHandler(this.GroupTotalToolStripMenuItem_Click);
			// 
			// PrimaryCaptionToolStripMenuItem
			// 
			this.PrimaryCaptionToolStripMenuItem.Name = "PrimaryCaptionToolStripMenuItem";
			this.PrimaryCaptionToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.PrimaryCaptionToolStripMenuItem.Text = "Primary Caption";
			this.PrimaryCaptionToolStripMenuItem.Click += new System.EventHandler(this.PrimaryCaptionToolStripMenuItem_Click);
			// 
			// SecondaryCaptionToolStripMenuItem
			// 
			this.SecondaryCaptionToolStripMenuItem.Name = "SecondaryCaptionToolStripMenuItem";
			this.SecondaryCaptionToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.SecondaryCaptionToolStripMenuItem.Text = "Secondary Caption";
			this.SecondaryCaptionToolStripMenuItem.Click += new System.EventHandler(this.SecondaryCaptionToolStripMenuItem_Click);
			// 
			// SubtotalToolStripMenuItem
			// 
			this.SubtotalToolStripMenuItem.Name = "SubtotalToolStripMenuItem";
			this.SubtotalToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.SubtotalToolStripMenuItem.Text = "Subtotal";
			this.SubtotalToolStripMenuItem.Click += new System.EventHandler(this.SubtotalToolStripMenuItem_Click);
			// 
			// TotalToolStripMenuItem
			// 
			this.TotalToolStripMenuItem.Name = "TotalToolStripMenuItem";
			this.TotalToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.TotalToolStripMenuItem.Text = "Total";
			this.TotalToolStripMenuItem.Click += new System.EventHandler(this.TotalToolStripMenuItem_Click);
			// 
			// QswColumnContextMenuStrip
			// 
			this.QswColumnContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.InsertColumnToolStripMenuItem,
				this.ChangeColumnTypeToolStripMenuItem,
				this.DeleteColumnToolStripMenuItem,
				this.FormatColumnHeaderToolStripMenuItem,
				this.EditColumnDateRangeToolStripMenuItem});
			this.QswColumnContextMenuStrip.Name = "QswColumnContextMenuStrip";
			this.QswColumnContextMenuStrip.Size = new System.Drawing.Size(211, 114);
			// 
			// InsertColumnToolStripMenuItem
			// 
			this.InsertColumnToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.AccountNamesToolStripMenuItem,
				this.AccountNumbersToolStripMenuItem,
				this.BlankToolStripMenuItem1,
				this.GrandTotalToolStripMenuItem,
				this.PercentOfBudgetToolStripMenuItem,
				this.PercentOfTheWholeToolStripMenuItem,
				this.QuickBooksDataActualToolStripMenuItem,
				this.QuickBooksDataBudgetToolStripMenuItem,
				this.QuickBooksDataToolStripMenuItem,
				this.SummaryTotalToolStripMenuItem,
				this.VarianceToolStripMenuItem,
				this.VarianceWToolStripMenuItem});
			this.InsertColumnToolStripMenuItem.Name = "InsertColumnToolStripMenuItem";
			this.InsertColumnToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.InsertColumnToolStripMenuItem.Text = "Insert Column";
			// 
			// ChangeColumnTypeToolStripMenuItem
			// 
			this.ChangeColumnTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.AccountNamesToolStripMenuItem1,
				this.AccountNumbersToolStripMenuItem1,
				this.BlankToolStripMenuItem2,
				this.GrandTotalToolStripMenuItem1,
				this.PercentOfBudgetToolStripMenuItem1,
				this.PercentOfTheWholeToolStripMenuItem1,
				this.QuickBooksDataActualToolStripMenuItem1,
				this.QuickBooksDataBudgetToolStripMenuItem1,
				this.QuickBooksDataToolStripMenuItem1,
				this.SummaryTotalToolStripMenuItem1,
				this.VarianceToolStripMenuItem1,
				this.VarianceWToolStripMenuItem1});
			this.ChangeColumnTypeToolStripMenuItem.Name = "ChangeColumnTypeToolStripMenuItem";
			this.ChangeColumnTypeToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.ChangeColumnTypeToolStripMenuItem.Text = "Change Column Type";
			// 
			// DeleteColumnToolStripMenuItem
			// 
			this.DeleteColumnToolStripMenuItem.Name = "DeleteColumnToolStripMenuItem";
			this.DeleteColumnToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.DeleteColumnToolStripMenuItem.Text = "Delete Column";
			this.DeleteColumnToolStripMenuItem.Click += new System.EventHandler(this.DeleteColumnToolStripMenuItem_Click);
			// 
			// FormatColumnHeaderToolStripMenuItem
			// 
			this.FormatColumnHeaderToolStripMenuItem.Name = "FormatColumnHeaderToolStripMenuItem";
			this.FormatColumnHeaderToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.FormatColumnHeaderToolStripMenuItem.Text = "Format Column Header";
			this.FormatColumnHeaderToolStripMenuItem.Click += new System.EventHandler(this.FormatColumnHeaderToolStripMenuItem_Click);
			// 
			// EditColumnDateRangeToolStripMenuItem
			// 
			this.EditColumnDateRangeToolStripMenuItem.Name = "EditColumnDateRangeToolStripMenuItem";
			this.EditColumnDateRangeToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.EditColumnDateRangeToolStripMenuItem.Text = "Edit Column Date Range";
			this.EditColumnDateRangeToolStripMenuItem.Click += new System.EventHandler(this.EditColumnDateRangeToolStripMenuItem_Click);
			// 
			// AccountNamesToolStripMenuItem
			// 
			this.AccountNamesToolStripMenuItem.Name = "AccountNamesToolStripMenuItem";
			this.AccountNamesToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.AccountNamesToolStripMenuItem.Text = "Account Names";
			this.AccountNamesToolStripMenuItem.Click += new System.EventHandler(this.AccountNamesToolStripMenuItem_Click);
			// 
			// AccountNumbersToolStripMenuItem
			// 
			this.AccountNumbersToolStripMenuItem.Name = "AccountNumbersToolStripMenuItem";
			this.AccountNumbersToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.AccountNumbersToolStripMenuItem.Text = "Account Numbers";
			this.AccountNumbersToolStripMenuItem.Click += new System.EventHandler(this.AccountNumbersToolStripMenuItem_Click);
			// 
			// BlankToolStripMenuItem1
			// 
			this.BlankToolStripMenuItem1.Name = "BlankToolStripMenuItem1";
			this.BlankToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.BlankToolStripMenuItem1.Text = "Blank";
			this.BlankToolStripMenuItem1.Click += new System.EventHandler(this.BlankToolStripMenuItem1_Click);
			// 
			// GrandTotalToolStripMenuItem
			// 
			this.GrandTotalToolStripMenuItem.Name = "GrandTotalToolStripMenuItem";
			this.GrandTotalToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.GrandTotalToolStripMenuItem.Text = "Grand Total";
			this.GrandTotalToolStripMenuItem.Click += new System.EventHandler(this.GrandTotalToolStripMenuItem_Click);
			// 
			// PercentOfBudgetToolStripMenuItem
			// 
			this.PercentOfBudgetToolStripMenuItem.Name = "PercentOfBudgetToolStripMenuItem";
			this.PercentOfBudgetToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.PercentOfBudgetToolStripMenuItem.Text = "Percent Of Budget";
			this.PercentOfBudgetToolStripMenuItem.Click += new System.EventHandler(this.PercentOfBudgetToolStripMenuItem_Click);
			// 
			// PercentOfTheWholeToolStripMenuItem
			// 
			this.PercentOfTheWholeToolStripMenuItem.Name = "PercentOfTheWholeToolStripMenuItem";
			this.PercentOfTheWholeToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.PercentOfTheWholeToolStripMenuItem.Text = "Percent Of The Whole";
			this.PercentOfTheWholeToolStripMenuItem.Click += new System.EventHandler(this.PercentOfTheWholeToolStripMenuItem_Click);
			// 
			// QuickBooksDataActualToolStripMenuItem
			// 
			this.QuickBooksDataActualToolStripMenuItem.Name = "QuickBooksDataActualToolStripMenuItem";
			this.QuickBooksDataActualToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.QuickBooksDataActualToolStripMenuItem.Text = "Accounting Data Actual";
			this.QuickBooksDataActualToolStripMenuItem.Click += new System.EventHandler(this.QuickBooksDataActualToolStripMenuItem_Click);
			// 
			// QuickBooksDataBudgetToolStripMenuItem
			// 
			this.QuickBooksDataBudgetToolStripMenuItem.Name = "QuickBooksDataBudgetToolStripMenuItem";
			this.QuickBooksDataBudgetToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.QuickBooksDataBudgetToolStripMenuItem.Text = "Accounting Data Budget";
			this.QuickBooksDataBudgetToolStripMenuItem.Click += new System.EventHandler(this.QuickBooksDataBudgetToolStripMenuItem_Click);
			// 
			// QuickBooksDataToolStripMenuItem
			// 
			this.QuickBooksDataToolStripMenuItem.Name = "QuickBooksDataToolStripMenuItem";
			this.QuickBooksDataToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.QuickBooksDataToolStripMenuItem.Text = "Accounting Data";
			this.QuickBooksDataToolStripMenuItem.Click += new System.EventHandler(this.QuickBooksDataToolStripMenuItem_Click);
			// 
			// SummaryTotalToolStripMenuItem
			// 
			this.SummaryTotalToolStripMenuItem.Name = "SummaryTotalToolStripMenuItem";
			this.SummaryTotalToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.SummaryTotalToolStripMenuItem.Text = "Summary Total";
			this.SummaryTotalToolStripMenuItem.Click += new System.EventHandler(this.SummaryTotalToolStripMenuItem_Click);
			// 
			// VarianceToolStripMenuItem
			// 
			this.VarianceToolStripMenuItem.Name = "VarianceToolStripMenuItem";
			this.VarianceToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.VarianceToolStripMenuItem.Text = "Variance";
			this.VarianceToolStripMenuItem.Click += new System.EventHandler(this.VarianceToolStripMenuItem_Click);
			// 
			// VarianceWToolStripMenuItem
			// 
			this.VarianceWToolStripMenuItem.Name = "VarianceWToolStripMenuItem";
			this.VarianceWToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.VarianceWToolStripMenuItem.Text = "Variance %";
			this.VarianceWToolStripMenuItem.Click += new System.EventHandler(this.VarianceWToolStripMenuItem_Click);
			// 
			// AccountNamesToolStripMenuItem1
			// 
			this.AccountNamesToolStripMenuItem1.Name = "AccountNamesToolStripMenuItem1";
			this.AccountNamesToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.AccountNamesToolStripMenuItem1.Text = "Account Names";
			this.AccountNamesToolStripMenuItem1.Click += new System.EventHandler(this.AccountNamesToolStripMenuItem1_Click);
			// 
			// AccountNumbersToolStripMenuItem1
			// 
			this.AccountNumbersToolStripMenuItem1.Name = "AccountNumbersToolStripMenuItem1";
			this.AccountNumbersToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.AccountNumbersToolStripMenuItem1.Text = "Account Numbers";
			this.AccountNumbersToolStripMenuItem1.Click += new System.EventHandler(this.AccountNumbersToolStripMenuItem1_Click);
			// 
			// BlankToolStripMenuItem2
			// 
			this.BlankToolStripMenuItem2.Name = "BlankToolStripMenuItem2";
			this.BlankToolStripMenuItem2.Size = new System.Drawing.Size(210, 22);
			this.BlankToolStripMenuItem2.Text = "Blank";
			this.BlankToolStripMenuItem2.Click += new System.EventHandler(this.BlankToolStripMenuItem2_Click);
			// 
			// GrandTotalToolStripMenuItem1
			// 
			this.GrandTotalToolStripMenuItem1.Name = "GrandTotalToolStripMenuItem1";
			this.GrandTotalToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.GrandTotalToolStripMenuItem1.Text = "Grand Total";
			this.GrandTotalToolStripMenuItem1.Click += new System.EventHandler(this.GrandTotalToolStripMenuItem1_Click);
			// 
			// PercentOfBudgetToolStripMenuItem1
			// 
			this.PercentOfBudgetToolStripMenuItem1.Name = "PercentOfBudgetToolStripMenuItem1";
			this.PercentOfBudgetToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.PercentOfBudgetToolStripMenuItem1.Text = "Percent Of Budget";
			this.PercentOfBudgetToolStripMenuItem1.Click += new System.EventHandler(this.PercentOfBudgetToolStripMenuItem1_Click);
			// 
			// PercentOfTheWholeToolStripMenuItem1
			// 
			this.PercentOfTheWholeToolStripMenuItem1.Name = "PercentOfTheWholeToolStripMenuItem1";
			this.PercentOfTheWholeToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.PercentOfTheWholeToolStripMenuItem1.Text = "Percent Of The Whole";
			this.PercentOfTheWholeToolStripMenuItem1.Click += new System.EventHandler(this.PercentOfTheWholeToolStripMenuItem1_Click);
			// 
			// QuickBooksDataActualToolStripMenuItem1
			// 
			this.QuickBooksDataActualToolStripMenuItem1.Name = "QuickBooksDataActualToolStripMenuItem1";
			this.QuickBooksDataActualToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.QuickBooksDataActualToolStripMenuItem1.Text = "Accounting Data Actual";
			this.QuickBooksDataActualToolStripMenuItem1.Click += new System.EventHandler(this.QuickBooksDataActualToolStripMenuItem1_Click);
			// 
			// QuickBooksDataBudgetToolStripMenuItem1
			// 
			this.QuickBooksDataBudgetToolStripMenuItem1.Name = "QuickBooksDataBudgetToolStripMenuItem1";
			this.QuickBooksDataBudgetToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.QuickBooksDataBudgetToolStripMenuItem1.Text = "Accounting Data Budget";
			this.QuickBooksDataBudgetToolStripMenuItem1.Click += new System.EventHandler(this.QuickBooksDataBudgetToolStripMenuItem1_Click);
			// 
			// QuickBooksDataToolStripMenuItem1
			// 
			this.QuickBooksDataToolStripMenuItem1.Name = "QuickBooksDataToolStripMenuItem1";
			this.QuickBooksDataToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.QuickBooksDataToolStripMenuItem1.Text = "Accounting Data";
			this.QuickBooksDataToolStripMenuItem1.Click += new System.EventHandler(this.QuickBooksDataToolStripMenuItem1_Click);
			// 
			// SummaryTotalToolStripMenuItem1
			// 
			this.SummaryTotalToolStripMenuItem1.Name = "SummaryTotalToolStripMenuItem1";
			this.SummaryTotalToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.SummaryTotalToolStripMenuItem1.Text = "Summary Total";
			this.SummaryTotalToolStripMenuItem1.Click += new System.EventHandler(this.SummaryTotalToolStripMenuItem1_Click);
			// 
			// VarianceToolStripMenuItem1
			// 
			this.VarianceToolStripMenuItem1.Name = "VarianceToolStripMenuItem1";
			this.VarianceToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.VarianceToolStripMenuItem1.Text = "Variance";
			this.VarianceToolStripMenuItem1.Click += new System.EventHandler(this.VarianceToolStripMenuItem1_Click);
			// 
			// VarianceWToolStripMenuItem1
			// 
			this.VarianceWToolStripMenuItem1.Name = "VarianceWToolStripMenuItem1";
			this.VarianceWToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
			this.VarianceWToolStripMenuItem1.Text = "Variance %";
			this.VarianceWToolStripMenuItem1.Click += new System.EventHandler(this.VarianceWToolStripMenuItem1_Click);
			// 
			// QswStatement
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 561);
			this.Controls.Add(this.StatementPanel);
			this.Name = "QswStatement";
			this.Text = "Statement";
			this.Load += new System.EventHandler(this.QswStatement_Load);
			this.Resize += new System.EventHandler(this.QswStatement_Resize);
			this.StatementPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.StatementGridView)).EndInit();
			this.QswRowContextMenuStrip.ResumeLayout(false);
			this.QswColumnContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel StatementPanel;
		private System.Windows.Forms.DataGridView StatementGridView;
		private PrireTro.StatementDesigner.Components.HeaderFooterControl HeaderControl;
		private PrireTro.StatementDesigner.Components.HeaderFooterControl FooterControl;
		private System.Windows.Forms.ContextMenuStrip QswRowContextMenuStrip;
		private System.Windows.Forms.ContextMenuStrip QswColumnContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem InsertRowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem AccountToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem BlankToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ColumnHeaderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem GroupSubtotalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem GroupTotalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PrimaryCaptionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem SecondaryCaptionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem SubtotalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem TotalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DeleteRowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem RenameAccountToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem RollupSelectedAccountsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem SeparateAccountsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem InsertColumnToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem AccountNamesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem AccountNumbersToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem BlankToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem GrandTotalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PercentOfBudgetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem PercentOfTheWholeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem QuickBooksDataActualToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem QuickBooksDataBudgetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem QuickBooksDataToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem SummaryTotalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem VarianceToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem VarianceWToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ChangeColumnTypeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem AccountNamesToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem AccountNumbersToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem BlankToolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem GrandTotalToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem PercentOfBudgetToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem PercentOfTheWholeToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem QuickBooksDataActualToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem QuickBooksDataBudgetToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem QuickBooksDataToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem SummaryTotalToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem VarianceToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem VarianceWToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem DeleteColumnToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem FormatColumnHeaderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem EditColumnDateRangeToolStripMenuItem;
	}
}
