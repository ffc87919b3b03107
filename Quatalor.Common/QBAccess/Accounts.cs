using System.Collections.ObjectModel;
using System.Linq;

namespace Quatalor.Common.QBAccess
{
    /// <summary>
    /// An account of the company's chart of accounts.
    /// </summary>
    public class Account
    {
        /// <summary>Creates an empty account.</summary>
        public Account()
        {
        }

        /// <summary>Creates an account with all its figures.</summary>
        public Account(string fullName, string number, string accountType, decimal balance, decimal budget)
        {
            FullName = fullName;
            Number = number;
            AccountType = accountType;
            Balance = balance;
            Budget = budget;
        }

        /// <summary>The full name, unique in the chart of accounts (e.g. "Utilities:Gas").</summary>
        public string FullName { get; set; }

        /// <summary>The account number.</summary>
        public string Number { get; set; }

        /// <summary>The account type, e.g. "Income" or "Expense".</summary>
        public string AccountType { get; set; }

        /// <summary>The balance.</summary>
        public decimal Balance { get; set; }

        /// <summary>The budget figure.</summary>
        public decimal Budget { get; set; }
    }

    /// <summary>
    /// Accounts, found by full name.
    /// </summary>
    public class AccountCollection : Collection<Account>
    {
        /// <summary>The account with that full name; null when there is none.</summary>
        public Account this[string fullName]
        {
            get { return this.FirstOrDefault(account => account.FullName == fullName); }
        }

        /// <summary>Whether an account with that full name is in the collection.</summary>
        public bool Contains(string fullName)
        {
            return this[fullName] != null;
        }

        /// <summary>Removes the account with that full name; false when there is none.</summary>
        public bool Remove(string fullName)
        {
            Account account = this[fullName];
            return account != null && Remove(account);
        }
    }

    /// <summary>
    /// Names of the classes that amounts are filtered by.
    /// </summary>
    public class FilterNamesCollection : Collection<string>
    {
    }
}
