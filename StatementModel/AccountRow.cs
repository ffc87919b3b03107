using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Quatalor.Common.QBAccess;

namespace StatementModel
{
    /// <summary>
    /// A row of accounts. An auto-expanding row takes, when a statement is generated, every
    /// account of its types and number range that no other row lists.
    /// </summary>
    public class AccountRow : Row
    {
        /// <summary>
        /// Creates an empty account row.
        /// </summary>
        public AccountRow() : base(RowType.Account)
        {
            AccountTypes = new Collection<string>();
        }

        /// <summary>
        /// Whether the row expands to the accounts of its types and number range.
        /// </summary>
        [XmlAttribute]
        public bool AutoExpand { get; set; }

        /// <summary>
        /// The account types the row covers; empty covers every type.
        /// </summary>
        [XmlArrayItem("AccountType")]
        public Collection<string> AccountTypes { get; set; }

        /// <summary>
        /// The lowest account number the row covers; empty for no lower bound.
        /// </summary>
        [XmlAttribute]
        public string FromNumber { get; set; }

        /// <summary>
        /// The highest account number the row covers; empty for no upper bound.
        /// </summary>
        [XmlAttribute]
        public string ToNumber { get; set; }

        /// <summary>
        /// Whether the account is of the row's types and within its number range.
        /// </summary>
        internal bool Covers(Account account)
        {
            return (AccountTypes.Count == 0 || AccountTypes.Contains(account.AccountType))
                && (string.IsNullOrEmpty(FromNumber) || CompareNumbers(account.Number, FromNumber) >= 0)
                && (string.IsNullOrEmpty(ToNumber) || CompareNumbers(account.Number, ToNumber) <= 0);
        }

        /// <summary>
        /// Compares account numbers as numbers when both are numeric, else as text.
        /// </summary>
        internal static int CompareNumbers(string first, string second)
        {
            decimal firstValue, secondValue;
            if (decimal.TryParse(first, out firstValue) && decimal.TryParse(second, out secondValue))
            {
                return firstValue.CompareTo(secondValue);
            }
            return string.CompareOrdinal(first, second);
        }

        internal override Row Clone()
        {
            AccountRow copy = (AccountRow) base.Clone();
            copy.AccountTypes = new Collection<string>(AccountTypes.ToList());
            return copy;
        }
    }
}
