using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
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
        /// The designer window on the given template: in template mode it loads the template
        /// itself; in statement mode it shows the statement generated from the template for the
        /// book's company. The statement covers the company's fiscal year to date, on the accrual
        /// basis.
        /// </summary>
        internal static QswStatement CreateDesigner(StatementBook book, AccountCollection accounts, string template, bool isStatementMode)
        {
            DateTime today = DateTime.Today;
            DateTime fiscalYearStart = new DateFunctions(book.ClientInfo.FirstMonthFiscalYear, today).FiscalYearStart;

            QswStatement window = new QswStatement();
            window.StatementBook = book;
            window.Accounts = accounts;
            window.StyleSheet = book.Stylesheet;
            window.FileLocation = template;
            window.TemplateType = StatementTypes.IncomeStatement;
            window.StatementDateRange = new DateRange(fiscalYearStart, today);
            window.StatementBasis = Basis.Accrual;
            if (isStatementMode)
            {
                window.IsStatementMode = true;
                window.DisplayedStatement = Template.Load(FilePath.GetTemplateFileLocation(template), window.TemplateType)
                    .GenerateStatement(accounts, book);
            }

            return window;
        }

        /// <summary>
        /// A plain dialog with the appearance page: OK applies its settings to the book, Cancel
        /// closes.
        /// </summary>
        internal static Form CreateAppearanceForm(StatementBook book)
        {
            Form form = new Form();
            form.Text = "Appearance";
            form.ClientSize = new Size(680, 550);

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
