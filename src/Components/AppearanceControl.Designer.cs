namespace PrireTro.StatementDesigner.Components
{
	partial class AppearanceControl
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppearanceControl));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.FormattingToolStrip = new System.Windows.Forms.ToolStrip();
			this.UndoFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.FontFormattingToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.FontSizeFormattingToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.BoldFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.ItalicFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.CaseFormattingToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
			this.LeftJustifyFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.CenterJustifyFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.RightJustifyFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
			this.OutdentFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.IndentFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.AdvancedFormattingToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.SwitchStyleSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveAsNewStyleSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SetAsDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
			this.AlignTopFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.AlignCenterFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.AlignBottomFormattingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.StyleToolBox = new AppearanceToolBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.GridPanel = new RoundedPanel();
			this.FooterGridView = new TransparentGridView(this.components);
			this.LeftFooterColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CenterFooterColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RightFooterColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BodyGridView = new TransparentGridView(this.components);
			this.LabelColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BalanceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PercentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.HeaderGridView = new TransparentGridView(this.components);
			this.LeftHeaderColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CenterHeaderColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RightHeaderColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.FormattingToolStrip.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.GridPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FooterGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BodyGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// FormattingToolStrip
			// 
			this.FormattingToolStrip.AutoSize = false;
			this.FormattingToolStrip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("FormattingToolStrip.BackgroundImage")));
			this.FormattingToolStrip.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.FormattingToolStrip.GripMargin = new System.Windows.Forms.Padding(0);
			this.FormattingToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.FormattingToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.UndoFormattingToolStripButton,
				this.toolStripSeparator1,
				this.FontFormattingToolStripComboBox,
				this.FontSizeFormattingToolStripComboBox,
				this.toolStripSeparator17,
				this.BoldFormattingToolStripButton,
				this.ItalicFormattingToolStripButton,
				this.CaseFormattingToolStripDropDownButton,
				this.toolStripSeparator18,
				this.LeftJustifyFormattingToolStripButton,
				this.CenterJustifyFormattingToolStripButton,
				this.RightJustifyFormattingToolStripButton,
				this.toolStripSeparator19,
				this.OutdentFormattingToolStripButton,
				this.IndentFormattingToolStripButton,
				this.AdvancedFormattingToolStripDropDownButton,
				this.toolStripSeparator20,
				this.toolStripSeparator21,
				this.AlignTopFormattingToolStripButton,
				this.AlignCenterFormattingToolStripButton,
				this.AlignBottomFormattingToolStripButton});
			this.FormattingToolStrip.Location = new System.Drawing.Point(0, 0);
			this.FormattingToolStrip.Name = "FormattingToolStrip";
			this.FormattingToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.FormattingToolStrip.Size = new System.Drawing.Size(680, 25);
			this.FormattingToolStrip.TabIndex = 6;
			// 
			// UndoFormattingToolStripButton
			// 
			this.UndoFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.UndoFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("UndoFormattingToolStripButton.Image")));
			this.UndoFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.UndoFormattingToolStripButton.Name = "UndoFormattingToolStripButton";
			this.UndoFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.UndoFormattingToolStripButton.Text = "Undo";
			this.UndoFormattingToolStripButton.Click += new System.EventHandler(this.UndoFormattingToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// FontFormattingToolStripComboBox
			// 
			this.FontFormattingToolStripComboBox.Name = "FontFormattingToolStripComboBox";
			this.FontFormattingToolStripComboBox.Size = new System.Drawing.Size(121, 25);
			this.FontFormattingToolStripComboBox.Text = "Font";
			// 
			// FontSizeFormattingToolStripComboBox
			// 
			this.FontSizeFormattingToolStripComboBox.AutoSize = false;
			this.FontSizeFormattingToolStripComboBox.DropDownWidth = 50;
			this.FontSizeFormattingToolStripComboBox.Items.AddRange(new object[] {
				"8",
				"9",
				"10",
				"11",
				"12",
				"14",
				"16",
				"18",
				"20",
				"22",
				"24",
				"28",
				"30",
				"32"});
			this.FontSizeFormattingToolStripComboBox.Name = "FontSizeFormattingToolStripComboBox";
			this.FontSizeFormattingToolStripComboBox.Size = new System.Drawing.Size(50, 23);
			this.FontSizeFormattingToolStripComboBox.Text = "Font Size";
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(6, 25);
			// 
			// BoldFormattingToolStripButton
			// 
			this.BoldFormattingToolStripButton.CheckOnClick = true;
			this.BoldFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BoldFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("BoldFormattingToolStripButton.Image")));
			this.BoldFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BoldFormattingToolStripButton.Name = "BoldFormattingToolStripButton";
			this.BoldFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.BoldFormattingToolStripButton.Text = "Bold";
			this.BoldFormattingToolStripButton.Click += new System.EventHandler(this.BoldFormattingToolStripButton_Click);
			// 
			// ItalicFormattingToolStripButton
			// 
			this.ItalicFormattingToolStripButton.CheckOnClick = true;
			this.ItalicFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ItalicFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ItalicFormattingToolStripButton.Image")));
			this.ItalicFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItalicFormattingToolStripButton.Name = "ItalicFormattingToolStripButton";
			this.ItalicFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.ItalicFormattingToolStripButton.Text = "Italic";
			this.ItalicFormattingToolStripButton.Click += new System.EventHandler(this.ItalicFormattingToolStripButton_Click);
			// 
			// CaseFormattingToolStripDropDownButton
			// 
			this.CaseFormattingToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.CaseFormattingToolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("CaseFormattingToolStripDropDownButton.Image")));
			this.CaseFormattingToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.CaseFormattingToolStripDropDownButton.Name = "CaseFormattingToolStripDropDownButton";
			this.CaseFormattingToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.CaseFormattingToolStripDropDownButton.Text = "Change Case";
			this.CaseFormattingToolStripDropDownButton.Visible = false;
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(6, 25);
			// 
			// LeftJustifyFormattingToolStripButton
			// 
			this.LeftJustifyFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.LeftJustifyFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("LeftJustifyFormattingToolStripButton.Image")));
			this.LeftJustifyFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.LeftJustifyFormattingToolStripButton.Name = "LeftJustifyFormattingToolStripButton";
			this.LeftJustifyFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.LeftJustifyFormattingToolStripButton.Text = "Align Text Left";
			this.LeftJustifyFormattingToolStripButton.Visible = false;
			// 
			// CenterJustifyFormattingToolStripButton
			// 
			this.CenterJustifyFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.CenterJustifyFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("CenterJustifyFormattingToolStripButton.Image")));
			this.CenterJustifyFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.CenterJustifyFormattingToolStripButton.Name = "CenterJustifyFormattingToolStripButton";
			this.CenterJustifyFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.CenterJustifyFormattingToolStripButton.Text = "Center";
			this.CenterJustifyFormattingToolStripButton.Visible = false;
			// 
			// RightJustifyFormattingToolStripButton
			// 
			this.RightJustifyFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.RightJustifyFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("RightJustifyFormattingToolStripButton.Image")));
			this.RightJustifyFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RightJustifyFormattingToolStripButton.Name = "RightJustifyFormattingToolStripButton";
			this.RightJustifyFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.RightJustifyFormattingToolStripButton.Text = "Align Text Right";
			this.RightJustifyFormattingToolStripButton.Visible = false;
			// 
			// toolStripSeparator19
			// 
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new System.Drawing.Size(6, 25);
			this.toolStripSeparator19.Visible = false;
			// 
			// OutdentFormattingToolStripButton
			// 
			this.OutdentFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.OutdentFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("OutdentFormattingToolStripButton.Image")));
			this.OutdentFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.OutdentFormattingToolStripButton.Name = "OutdentFormattingToolStripButton";
			this.OutdentFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.OutdentFormattingToolStripButton.Text = "Decrease Indent";
			this.OutdentFormattingToolStripButton.Click += new System.EventHandler(this.OutdentFormattingToolStripButton_Click);
			// 
			// IndentFormattingToolStripButton
			// 
			this.IndentFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.IndentFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("IndentFormattingToolStripButton.Image")));
			this.IndentFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.IndentFormattingToolStripButton.Name = "IndentFormattingToolStripButton";
			this.IndentFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.IndentFormattingToolStripButton.Text = "Increase Indent";
			this.IndentFormattingToolStripButton.Click += new System.EventHandler(this.IndentFormattingToolStripButton_Click);
			// 
			// AdvancedFormattingToolStripDropDownButton
			// 
			this.AdvancedFormattingToolStripDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.AdvancedFormattingToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.AdvancedFormattingToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.SwitchStyleSetToolStripMenuItem,
				this.SaveAsNewStyleSetToolStripMenuItem,
				this.SetAsDefaultToolStripMenuItem});
			this.AdvancedFormattingToolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("AdvancedFormattingToolStripDropDownButton.Image")));
			this.AdvancedFormattingToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AdvancedFormattingToolStripDropDownButton.Name = "AdvancedFormattingToolStripDropDownButton";
			this.AdvancedFormattingToolStripDropDownButton.Size = new System.Drawing.Size(44, 22);
			this.AdvancedFormattingToolStripDropDownButton.Text = "&More";
			// 
			// SwitchStyleSetToolStripMenuItem
			// 
			this.SwitchStyleSetToolStripMenuItem.Name = "SwitchStyleSetToolStripMenuItem";
			this.SwitchStyleSetToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.SwitchStyleSetToolStripMenuItem.Text = "S&witch Style Set";
			// 
			// SaveAsNewStyleSetToolStripMenuItem
			// 
			this.SaveAsNewStyleSetToolStripMenuItem.Name = "SaveAsNewStyleSetToolStripMenuItem";
			this.SaveAsNewStyleSetToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.SaveAsNewStyleSetToolStripMenuItem.Text = "Save as New &Style Set...";
			this.SaveAsNewStyleSetToolStripMenuItem.Click += new System.EventHandler(this.SaveAsNewStyleSetToolStripMenuItem_Click);
			// 
			// SetAsDefaultToolStripMenuItem
			// 
			this.SetAsDefaultToolStripMenuItem.CheckOnClick = true;
			this.SetAsDefaultToolStripMenuItem.Name = "SetAsDefaultToolStripMenuItem";
			this.SetAsDefaultToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
			this.SetAsDefaultToolStripMenuItem.Text = "Set as &Default";
			this.SetAsDefaultToolStripMenuItem.Visible = false;
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripSeparator21
			// 
			this.toolStripSeparator21.Name = "toolStripSeparator21";
			this.toolStripSeparator21.Size = new System.Drawing.Size(6, 25);
			this.toolStripSeparator21.Visible = false;
			// 
			// AlignTopFormattingToolStripButton
			// 
			this.AlignTopFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.AlignTopFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("AlignTopFormattingToolStripButton.Image")));
			this.AlignTopFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AlignTopFormattingToolStripButton.Name = "AlignTopFormattingToolStripButton";
			this.AlignTopFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.AlignTopFormattingToolStripButton.Text = "Top Align";
			this.AlignTopFormattingToolStripButton.Visible = false;
			// 
			// AlignCenterFormattingToolStripButton
			// 
			this.AlignCenterFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.AlignCenterFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("AlignCenterFormattingToolStripButton.Image")));
			this.AlignCenterFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AlignCenterFormattingToolStripButton.Name = "AlignCenterFormattingToolStripButton";
			this.AlignCenterFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.AlignCenterFormattingToolStripButton.Text = "Middle Align";
			this.AlignCenterFormattingToolStripButton.Visible = false;
			// 
			// AlignBottomFormattingToolStripButton
			// 
			this.AlignBottomFormattingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.AlignBottomFormattingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("AlignBottomFormattingToolStripButton.Image")));
			this.AlignBottomFormattingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AlignBottomFormattingToolStripButton.Name = "AlignBottomFormattingToolStripButton";
			this.AlignBottomFormattingToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.AlignBottomFormattingToolStripButton.Text = "Bottom Align";
			this.AlignBottomFormattingToolStripButton.Visible = false;
			// 
			// StyleToolBox
			// 
			this.StyleToolBox.BackColor = System.Drawing.Color.White;
			this.StyleToolBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.StyleToolBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.StyleToolBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.StyleToolBox.Location = new System.Drawing.Point(0, 0);
			this.StyleToolBox.Name = "StyleToolBox";
			this.StyleToolBox.Size = new System.Drawing.Size(232, 488);
			this.StyleToolBox.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.StyleToolBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(232, 488);
			this.panel1.TabIndex = 8;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.GridPanel);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(232, 25);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(448, 488);
			this.panel2.TabIndex = 9;
			// 
			// GridPanel
			// 
			this.GridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.GridPanel.BackColor = System.Drawing.Color.Transparent;
			this.GridPanel.BackgroundColor1 = System.Drawing.Color.White;
			this.GridPanel.BackgroundColor2 = System.Drawing.Color.WhiteSmoke;
			this.GridPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(132)))), ((int)(((byte)(132)))));
			this.GridPanel.BorderWidth = 0;
			this.GridPanel.Controls.Add(this.FooterGridView);
			this.GridPanel.Controls.Add(this.BodyGridView);
			this.GridPanel.Controls.Add(this.HeaderGridView);
			this.GridPanel.CornerMode = CornerModes.All;
			this.GridPanel.Curvature = 10;
			this.GridPanel.GradientMode = GradientMode.Vertical;
			this.GridPanel.Location = new System.Drawing.Point(3, 40);
			this.GridPanel.Name = "GridPanel";
			this.GridPanel.RoundedBorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.GridPanel.Size = new System.Drawing.Size(436, 432);
			this.GridPanel.TabIndex = 1;
			// 
			// FooterGridView
			// 
			this.FooterGridView.AllowUserToAddRows = false;
			this.FooterGridView.AllowUserToDeleteRows = false;
			this.FooterGridView.AllowUserToResizeColumns = false;
			this.FooterGridView.AllowUserToResizeRows = false;
			this.FooterGridView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.FooterGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.FooterGridView.BackgroundColor = System.Drawing.Color.White;
			this.FooterGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.FooterGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.FooterGridView.ColumnHeadersVisible = false;
			this.FooterGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.LeftFooterColumn,
				this.CenterFooterColumn,
				this.RightFooterColumn});
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Transparent;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Transparent;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.FooterGridView.DefaultCellStyle = dataGridViewCellStyle1;
			this.FooterGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.FooterGridView.GridColor = System.Drawing.Color.White;
			this.FooterGridView.Location = new System.Drawing.Point(4, 400);
			this.FooterGridView.Name = "FooterGridView";
			this.FooterGridView.ReadOnly = true;
			this.FooterGridView.RowHeadersVisible = false;
			this.FooterGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.FooterGridView.Size = new System.Drawing.Size(429, 3);
			this.FooterGridView.TabIndex = 2;
			this.FooterGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.FooterGridView_CellFormatting);
			this.FooterGridView.RowHeightInfoNeeded += new System.Windows.Forms.DataGridViewRowHeightInfoNeededEventHandler(this.FooterGridView_RowHeightInfoNeeded);
			this.FooterGridView.SelectionChanged += new System.EventHandler(this.FooterGridView_SelectionChanged);
			// 
			// LeftFooterColumn
			// 
			this.LeftFooterColumn.DataPropertyName = "LeftDescription";
			this.LeftFooterColumn.FillWeight = 25F;
			this.LeftFooterColumn.HeaderText = "Left Footer";
			this.LeftFooterColumn.Name = "LeftFooterColumn";
			this.LeftFooterColumn.ReadOnly = true;
			// 
			// CenterFooterColumn
			// 
			this.CenterFooterColumn.DataPropertyName = "CenterDescription";
			this.CenterFooterColumn.FillWeight = 50F;
			this.CenterFooterColumn.HeaderText = "Center Footer";
			this.CenterFooterColumn.Name = "CenterFooterColumn";
			this.CenterFooterColumn.ReadOnly = true;
			// 
			// RightFooterColumn
			// 
			this.RightFooterColumn.DataPropertyName = "RightDescription";
			this.RightFooterColumn.FillWeight = 25F;
			this.RightFooterColumn.HeaderText = "Right Footer";
			this.RightFooterColumn.Name = "RightFooterColumn";
			this.RightFooterColumn.ReadOnly = true;
			// 
			// BodyGridView
			// 
			this.BodyGridView.AllowUserToAddRows = false;
			this.BodyGridView.AllowUserToDeleteRows = false;
			this.BodyGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.BodyGridView.BackgroundColor = System.Drawing.Color.White;
			this.BodyGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.BodyGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.BodyGridView.ColumnHeadersVisible = false;
			this.BodyGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.LabelColumn,
				this.BalanceColumn,
				this.PercentColumn});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.Transparent;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Transparent;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.BodyGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this.BodyGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.BodyGridView.GridColor = System.Drawing.Color.White;
			this.BodyGridView.Location = new System.Drawing.Point(4, 140);
			this.BodyGridView.Name = "BodyGridView";
			this.BodyGridView.ReadOnly = true;
			this.BodyGridView.RowHeadersVisible = false;
			this.BodyGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.BodyGridView.Size = new System.Drawing.Size(417, 3);
			this.BodyGridView.TabIndex = 1;
			this.BodyGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.BodyGridView_CellFormatting);
			this.BodyGridView.RowHeightInfoNeeded += new System.Windows.Forms.DataGridViewRowHeightInfoNeededEventHandler(this.BodyGridView_RowHeightInfoNeeded);
			this.BodyGridView.SelectionChanged += new System.EventHandler(this.BodyGridView_SelectionChanged);
			// 
			// LabelColumn
			// 
			this.LabelColumn.DataPropertyName = "LeftDescription";
			this.LabelColumn.FillWeight = 50F;
			this.LabelColumn.HeaderText = "Label";
			this.LabelColumn.Name = "LabelColumn";
			this.LabelColumn.ReadOnly = true;
			// 
			// BalanceColumn
			// 
			this.BalanceColumn.DataPropertyName = "CenterDescription";
			this.BalanceColumn.FillWeight = 25F;
			this.BalanceColumn.HeaderText = "Balance";
			this.BalanceColumn.Name = "BalanceColumn";
			this.BalanceColumn.ReadOnly = true;
			// 
			// PercentColumn
			// 
			this.PercentColumn.DataPropertyName = "RightDescription";
			this.PercentColumn.FillWeight = 25F;
			this.PercentColumn.HeaderText = "Percent";
			this.PercentColumn.Name = "PercentColumn";
			this.PercentColumn.ReadOnly = true;
			// 
			// HeaderGridView
			// 
			this.HeaderGridView.AllowUserToAddRows = false;
			this.HeaderGridView.AllowUserToDeleteRows = false;
			this.HeaderGridView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.HeaderGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.HeaderGridView.BackgroundColor = System.Drawing.Color.White;
			this.HeaderGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.HeaderGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.HeaderGridView.ColumnHeadersVisible = false;
			this.HeaderGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.LeftHeaderColumn,
				this.CenterHeaderColumn,
				this.RightHeaderColumn});
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.Transparent;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Transparent;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.HeaderGridView.DefaultCellStyle = dataGridViewCellStyle3;
			this.HeaderGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.HeaderGridView.GridColor = System.Drawing.Color.White;
			this.HeaderGridView.Location = new System.Drawing.Point(4, 6);
			this.HeaderGridView.Name = "HeaderGridView";
			this.HeaderGridView.ReadOnly = true;
			this.HeaderGridView.RowHeadersVisible = false;
			this.HeaderGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.HeaderGridView.Size = new System.Drawing.Size(429, 3);
			this.HeaderGridView.TabIndex = 0;
			this.HeaderGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.HeaderGridView_CellFormatting);
			this.HeaderGridView.RowHeightInfoNeeded += new System.Windows.Forms.DataGridViewRowHeightInfoNeededEventHandler(this.HeaderGridView_RowHeightInfoNeeded);
			this.HeaderGridView.SelectionChanged += new System.EventHandler(this.HeaderGridView_SelectionChanged);
			// 
			// LeftHeaderColumn
			// 
			this.LeftHeaderColumn.DataPropertyName = "LeftDescription";
			this.LeftHeaderColumn.FillWeight = 25F;
			this.LeftHeaderColumn.HeaderText = "Left Header";
			this.LeftHeaderColumn.Name = "LeftHeaderColumn";
			this.LeftHeaderColumn.ReadOnly = true;
			// 
			// CenterHeaderColumn
			// 
			this.CenterHeaderColumn.DataPropertyName = "CenterDescription";
			this.CenterHeaderColumn.FillWeight = 50F;
			this.CenterHeaderColumn.HeaderText = "Center Header";
			this.CenterHeaderColumn.Name = "CenterHeaderColumn";
			this.CenterHeaderColumn.ReadOnly = true;
			// 
			// RightHeaderColumn
			// 
			this.RightHeaderColumn.DataPropertyName = "RightDescription";
			this.RightHeaderColumn.FillWeight = 25F;
			this.RightHeaderColumn.HeaderText = "Right Header";
			this.RightHeaderColumn.Name = "RightHeaderColumn";
			this.RightHeaderColumn.ReadOnly = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "Style Set Preview";
			// 
			// AppearanceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.FormattingToolStrip);
			this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Name = "AppearanceControl";
			this.Size = new System.Drawing.Size(680, 513);
			this.Load += new System.EventHandler(this.AppearanceControl_Load);
			this.FormattingToolStrip.ResumeLayout(false);
			this.FormattingToolStrip.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.GridPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.FooterGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BodyGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderGridView)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ToolStrip FormattingToolStrip;
		private System.Windows.Forms.ToolStripButton UndoFormattingToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripComboBox FontFormattingToolStripComboBox;
		private System.Windows.Forms.ToolStripComboBox FontSizeFormattingToolStripComboBox;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
		private System.Windows.Forms.ToolStripButton BoldFormattingToolStripButton;
		private System.Windows.Forms.ToolStripButton ItalicFormattingToolStripButton;
		private System.Windows.Forms.ToolStripDropDownButton CaseFormattingToolStripDropDownButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
		private System.Windows.Forms.ToolStripButton LeftJustifyFormattingToolStripButton;
		private System.Windows.Forms.ToolStripButton CenterJustifyFormattingToolStripButton;
		private System.Windows.Forms.ToolStripButton RightJustifyFormattingToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
		private System.Windows.Forms.ToolStripButton OutdentFormattingToolStripButton;
		private System.Windows.Forms.ToolStripButton IndentFormattingToolStripButton;
		private System.Windows.Forms.ToolStripDropDownButton AdvancedFormattingToolStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem SwitchStyleSetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem SaveAsNewStyleSetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem SetAsDefaultToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
		private System.Windows.Forms.ToolStripButton AlignTopFormattingToolStripButton;
		private System.Windows.Forms.ToolStripButton AlignCenterFormattingToolStripButton;
		private System.Windows.Forms.ToolStripButton AlignBottomFormattingToolStripButton;
		private AppearanceToolBox StyleToolBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private RoundedPanel GridPanel;
		private TransparentGridView BodyGridView;
		private TransparentGridView HeaderGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn LeftHeaderColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn CenterHeaderColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn RightHeaderColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn LeftFooterColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn CenterFooterColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn RightFooterColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn LabelColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn BalanceColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn PercentColumn;
		private TransparentGridView FooterGridView;
	}
}
