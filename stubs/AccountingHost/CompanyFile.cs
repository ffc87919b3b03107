// Stand-in for the accounting program that supplies the company and its chart of accounts: the
// program is not available here, so the company is read from a plain XML file (SampleCompany.xml).

using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Quatalor.Common;
using Quatalor.Common.QBAccess;
using StatementModel;

namespace AccountingHost
{
    /// <summary>
    /// Reads a company file: the company's name, the first month of its fiscal year and its accounts.
    /// </summary>
    public static class CompanyFile
    {
        /// <summary>
        /// The sample company shipped with the program.
        /// </summary>
        public static string SamplePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleCompany.xml"); }
        }

        /// <summary>
        /// Reads the company file at <paramref name="path"/> into a book holding the company and
        /// into its <paramref name="accounts"/>.
        /// </summary>
        public static StatementBook Load(string path, out AccountCollection accounts)
        {
            XElement company = XDocument.Load(path).Root;
            accounts = new AccountCollection();
            foreach (XElement account in company.Elements("Account"))
            {
                accounts.Add(new Account(
                    (string) account.Attribute("FullName"),
                    (string) account.Attribute("Number"),
                    (string) account.Attribute("AccountType"),
                    decimal.Parse((string) account.Attribute("Balance"), CultureInfo.InvariantCulture),
                    decimal.Parse((string) account.Attribute("Budget"), CultureInfo.InvariantCulture)));
            }

            return new StatementBook
            {
                ClientInfo = new ClientInfo
                {
                    CompanyName = (string) company.Attribute("Name"),
                    FirstMonthFiscalYear = (Month) Enum.Parse(typeof(Month), (string) company.Attribute("FirstMonthFiscalYear"))
                }
            };
        }
    }
}
