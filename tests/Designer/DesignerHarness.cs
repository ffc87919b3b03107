using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AccountingHost;
using PrireTro.Properties;
using PrireTro.StatementDesigner;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using StatementModel;

// The windows of the tests share one display and one native graphics library: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PrireTro.Tests.Designer
{
    /// <summary>
    /// Opens the designer window as the program does, on a small company and template written
    /// here, and answers the dialogs and message boxes that a job opens.
    /// </summary>
    internal static class DesignerHarness
    {
        private const string CompanyXml =
            "<Company Name='Test Co' FirstMonthFiscalYear='January'>" +
            "<Account FullName='Sales' Number='4000' AccountType='Income' Balance='-1000' Budget='-1200' />" +
            "<Account FullName='Service' Number='4100' AccountType='Income' Balance='-500' Budget='-400' />" +
            "<Account FullName='Rent' Number='6000' AccountType='Expense' Balance='300' Budget='300' />" +
            "<Account FullName='Wages' Number='6100' AccountType='Expense' Balance='200' Budget='250' />" +
            "</Company>";

        // Rows: 0 column header, 1 caption, 2-3 income accounts, 4 subtotal, 5 caption,
        // 6-7 expense accounts, 8 subtotal, 9 total. Columns: A description, B actual, C budget.
        private const string TemplateXml =
            "<Template Name='Small' StatementType='IncomeStatement'><Columns>" +
            "<Column ColumnType='Description' Name='C1' /><Column ColumnType='Actual' Name='C2' />" +
            "<Column ColumnType='Budget' Name='C3' /></Columns><Rows>" +
            "<Row Name='R1' RowType='ColumnHeader'><Cells><Cell StyleName='ColumnHeader' /><Cell StyleName='ColumnHeader' /><Cell StyleName='ColumnHeader' /></Cells></Row>" +
            "<Row Name='R2' RowType='PrimaryCaption'><Cells><Cell StyleName='AccountGroupLabel'>Income</Cell><Cell StyleName='Default' /><Cell StyleName='Default' /></Cells></Row>" +
            "<AccountRow Name='R3' RowType='Account' ReverseSign='true' AutoExpand='true'><Cells><Cell StyleName='AccountLabel' /><Cell StyleName='Amounts' /><Cell StyleName='Amounts' /></Cells><AccountTypes><AccountType>Income</AccountType></AccountTypes></AccountRow>" +
            "<Row Name='R4' RowType='Subtotal' ReverseSign='true'><Cells><Cell StyleName='SubtotalLabel'>Total Income</Cell><Cell StyleName='SubtotalAmounts' /><Cell StyleName='SubtotalAmounts' /></Cells></Row>" +
            "<Row Name='R5' RowType='PrimaryCaption'><Cells><Cell StyleName='AccountGroupLabel'>Expenses</Cell><Cell StyleName='Default' /><Cell StyleName='Default' /></Cells></Row>" +
            "<AccountRow Name='R6' RowType='Account' AutoExpand='true'><Cells><Cell StyleName='AccountLabel' /><Cell StyleName='Amounts' /><Cell StyleName='Amounts' /></Cells><AccountTypes><AccountType>Expense</AccountType></AccountTypes></AccountRow>" +
            "<Row Name='R7' RowType='Subtotal'><Cells><Cell StyleName='SubtotalLabel'>Total Expenses</Cell><Cell StyleName='SubtotalAmounts' /><Cell StyleName='SubtotalAmounts' /></Cells></Row>" +
            "<Row Name='R8' RowType='Total' ReverseSign='true'><Cells><Cell StyleName='TotalLabel'>Net Income</Cell><Cell StyleName='TotalAmountsDU' /><Cell StyleName='TotalAmountsDU' /></Cells></Row>" +
            "</Rows><Header><Left>[CompanyName]</Left><Center>[StatementType]</Center><Right>[Page]</Right></Header>" +
            "<Footer><Left>[DatePrepared]</Left><Right>[Basis]</Right></Footer></Template>";

        /// <summary>
        /// The folder where the company, the template and saved files go.
        /// </summary>
        public static string Folder
        {
            get { return Path.Combine(TestFolders.UseTemporaryUserFolders(), "designer"); }
        }

        /// <summary>
        /// The designer window made by the program's own <c>CreateDesigner</c> on the test
        /// template (or the given location) and the company with <paramref name="newAccounts"/>
        /// added, with the default stylesheet, shown so that its Load runs.
        /// </summary>
        public static QswStatement Open(bool isStatementMode = false, string templateLocation = null, params Account[] newAccounts)
        {
            Directory.CreateDirectory(Folder);
            string companyPath = Path.Combine(Folder, "company.xml");
            string templatePath = Path.Combine(Folder, "small.qst");
            File.WriteAllText(companyPath, CompanyXml);
            File.WriteAllText(templatePath, TemplateXml);

            AccountCollection accounts;
            StatementBook book = CompanyFile.Load(companyPath, out accounts);
            Array.ForEach(newAccounts, accounts.Add);
            book.ApplyStylesheet(Stylesheet.Load(Path.Combine(FilePath.DefaultStyleSheetFolder, PreferenceInfo.DefaultStylesheetFileName)));
            QswStatement window = Program.CreateDesigner(book, accounts, templateLocation ?? templatePath, isStatementMode);
            window.Show();
            Application.DoEvents();
            return window;
        }

        /// <summary>
        /// The window's statement grid.
        /// </summary>
        public static DataGridView Grid(QswStatement window)
        {
            return (DataGridView)window.Controls.Find("StatementGridView", true)[0];
        }

        /// <summary>
        /// Answers the next form of type <typeparamref name="T"/> that opens (a dialog) with
        /// <paramref name="answer"/>, from a timer that ticks inside its modal loop.
        /// </summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            OnNextForm(form => form is T, form => answer((T)form));
        }

        /// <summary>
        /// Closes the next message box and returns a function that tells whether one was shown.
        /// </summary>
        public static Func<bool> DismissMessageBox()
        {
            bool shown = false;
            OnNextForm(form => form.GetType().Name == "MessageBoxForm", form =>
            {
                shown = true;
                form.Close();
            });
            return () => shown;
        }

        private static void OnNextForm(Func<Form, bool> match, Action<Form> answer)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }
    }
}
