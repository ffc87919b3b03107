using System.Collections.Generic;
using System.Globalization;
using Quatalor.Common;

namespace StatementModel
{
    /// <summary>
    /// Formats a column's date range by its display format: a text holding header field codes
    /// ([FromDate], [ToDate], [Month], [Year], [FiscalYear]).
    /// </summary>
    public class DateDisplay
    {
        private const string MonthFieldCode = "[Month]";
        private const string YearFieldCode = "[Year]";
        private const string FiscalYearFieldCode = "[FiscalYear]";

        private readonly Month _firstMonthFiscalYear;

        /// <summary>
        /// Creates the display of <paramref name="format"/> for a company whose fiscal year starts
        /// in <paramref name="firstMonthFiscalYear"/>.
        /// </summary>
        public DateDisplay(string format, Month firstMonthFiscalYear)
        {
            Format = format;
            _firstMonthFiscalYear = firstMonthFiscalYear;
        }

        /// <summary>
        /// The display format.
        /// </summary>
        public string Format { get; }

        /// <summary>
        /// The format with each field code replaced by its value for <paramref name="range"/>;
        /// with no range the format as it is.
        /// </summary>
        public string FormatRange(DateRange range)
        {
            string text = Format ?? string.Empty;
            foreach (KeyValuePair<string, string> field in GetFieldValues(range))
            {
                text = text.Replace(field.Key, field.Value);
            }
            return text;
        }

        /// <summary>
        /// Each header field code with its value for <paramref name="range"/>; with no range each
        /// code stands for itself.
        /// </summary>
        internal Dictionary<string, string> GetFieldValues(DateRange range)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            CultureInfo culture = CultureInfo.CurrentCulture;
            values[DateFunctions.FromDateFieldCode] = range == null ? DateFunctions.FromDateFieldCode
                : range.FromDate.ToString(DateFunctions.GetDefaultDateFormat(), culture);
            values[DateFunctions.ToDateFieldCode] = range == null ? DateFunctions.ToDateFieldCode
                : range.ToDate.ToString(DateFunctions.GetDefaultDateFormat(), culture);
            values[MonthFieldCode] = range == null ? MonthFieldCode : range.ToDate.ToString("MMMM", culture);
            values[YearFieldCode] = range == null ? YearFieldCode : range.ToDate.Year.ToString(culture);
            // A fiscal year is named by the calendar year in which it ends.
            values[FiscalYearFieldCode] = range == null ? FiscalYearFieldCode
                : new DateFunctions(_firstMonthFiscalYear, range.ToDate).FiscalYearStart.AddYears(1).AddDays(-1).Year.ToString(culture);
            return values;
        }
    }
}
