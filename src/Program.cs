using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using AccountingHost;
using PrireTro.Properties;
using PrireTro.StatementDesigner;
using PrireTro.StatementDesigner.Components;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using StatementModel;

namespace PrireTro
{
    /// <summary>
    /// The start of the program.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Reads the sample company and the preferred stylesheet, then opens the template designer
        /// (<c>PrireTro.exe [template]</c>), the statement designer (<c>/statement [template]</c>)
        /// or the appearance page (<c>/appearance</c>).
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            AccountCollection accounts;
            StatementBook book = CompanyFile.Load(CompanyFile.SamplePath, out accounts);
            string defaultStylesheet = Path.Combine(FilePath.DefaultStyleSheetFolder, PreferenceInfo.DefaultStylesheetFileName);
            string preferredStylesheet = Preferences.ReadString(Preferences.VersionSection, PreferenceInfo.DefaultStylesheetFileNameKey, defaultStylesheet, true);
            book.ApplyStylesheet(Stylesheet.Load(preferredStylesheet) ?? Stylesheet.Load(defaultStylesheet));

            string mode = args.Length > 0 ? args[0].ToLowerInvariant() : string.Empty;
            if (mode == "/appearance")
            {
                Application.Run(CreateAppearanceForm(book));
                return;
            }

            bool isStatementMode = mode == "/statement";
            int templateArgument = isStatementMode ? 1 : 0;
            string template = args.Length > templateArgument
                ? args[templateArgument]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "IncomeStatement.qst");

            Application.Run(CreateDesigner(book, accounts, template, isStatementMode));
        }

        /// <summary>
        /// The designer window on the given template, of the statement type the template file
        /// holds: in template mode it loads the template itself; in statement mode it shows the
        /// statement generated from the template for the book's company. The statement covers the
        /// company's fiscal year to date, on the accrual basis. Once loaded, the window is in row
        /// mode with dragging on, and it owns a small window listing the company's accounts.
        /// </summary>
        internal static QswStatement CreateDesigner(StatementBook book, AccountCollection accounts, string template, bool isStatementMode)
        {
            DateTime today = DateTime.Today;
            DateTime fiscalYearStart = new DateFunctions(book.ClientInfo.FirstMonthFiscalYear, today).FiscalYearStart;
            string templateFile = FilePath.GetTemplateFileLocation(template);

            QswStatement window = new QswStatement();
            window.StatementBook = book;
            window.Accounts = accounts;
            window.StyleSheet = book.Stylesheet;
            window.FileLocation = template;
            window.StatementDateRange = new DateRange(fiscalYearStart, today);
            window.StatementBasis = Basis.Accrual;
            window.IsStatementMode = isStatementMode;
            try
            {
                window.TemplateType = (StatementTypes)Enum.Parse(typeof(StatementTypes), (string)XElement.Load(templateFile).Attribute("StatementType"));
                if (isStatementMode)
                {
                    window.DisplayedStatement = Template.Load(templateFile, window.TemplateType).GenerateStatement(accounts, book);
                }
            }
            catch (Exception)
            {
                // In template mode the window itself reports a template it cannot load.
                if (isStatementMode)
                {
                    QswMessages.DisplayErrorMessage(string.Format(CultureInfo.CurrentCulture, StatementDesignerResources.MessageTemplateLoadFail, template), StatementDesignerResources.CaptionError);
                }
            }

            window.Load += delegate
            {
                if (window.DisplayedStatement != null)
                {
                    window.EnableInteractions(true, true);
                    CreateAccountsForm(window, accounts).Show();
                }
            };
            return window;
        }

        /// <summary>
        /// A small window owned by <paramref name="owner"/> listing the accounts by full name, from
        /// which the selected accounts are dragged as an <see cref="AccountCollection"/>.
        /// </summary>
        private static Form CreateAccountsForm(Form owner, AccountCollection accounts)
        {
            ListBox list = new ListBox();
            list.Dock = DockStyle.Fill;
            list.SelectionMode = SelectionMode.MultiExtended;
            list.DisplayMember = "FullName";
            foreach (Account account in accounts)
            {
                list.Items.Add(account);
            }
            // As in the grid, a press remembers the system drag rectangle around it, and the accounts
            // selected then are dragged once the pointer leaves it.
            Rectangle dragBox = Rectangle.Empty;
            AccountCollection selected = new AccountCollection();
            list.MouseDown += delegate(object sender, MouseEventArgs e)
            {
                Size dragSize = SystemInformation.DragSize;
                dragBox = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                selected = new AccountCollection();
                foreach (Account account in list.SelectedItems)
                {
                    selected.Add(account);
                }
            };
            list.MouseMove += delegate(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && selected.Count > 0 && dragBox != Rectangle.Empty && !dragBox.Contains(e.X, e.Y))
                {
                    dragBox = Rectangle.Empty;
                    list.DoDragDrop(selected, DragDropEffects.Copy);
                }
            };

            Form form = new Form();
            form.Text = "Accounts";
            form.ClientSize = new Size(200, 300);
            form.Owner = owner;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(owner.Right, owner.Top);
            // Mono does not dispose owned windows with their owner.
            owner.Disposed += delegate { form.Dispose(); };
            form.Controls.Add(list);
            return form;
        }

        /// <summary>
        /// A plain dialog with the appearance page: OK applies its settings to the book, Cancel
        /// closes.
        /// </summary>
        internal static Form CreateAppearanceForm(StatementBook book)
        {
            Form form = new Form();
            form.Text = "Appearance";
            form.ClientSize = new Size(680, 740);

            AppearanceControl appearance = new AppearanceControl();
            appearance.Workbook = book;
            appearance.Dock = DockStyle.Fill;

            Button ok = new Button();
            ok.Text = "OK";
            ok.Click += delegate
            {
                appearance.ApplySettings();
                form.Close();
            };
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.Click += delegate { form.Close(); };

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            form.Controls.Add(appearance);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return form;
        }
    }
}
