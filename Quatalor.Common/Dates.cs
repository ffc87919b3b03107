using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Quatalor.Common
{
    /// <summary>
    /// The months of the year.
    /// </summary>
    public enum Month
    {
        /// <summary>January.</summary>
        January = 1,
        /// <summary>February.</summary>
        February,
        /// <summary>March.</summary>
        March,
        /// <summary>April.</summary>
        April,
        /// <summary>May.</summary>
        May,
        /// <summary>June.</summary>
        June,
        /// <summary>July.</summary>
        July,
        /// <summary>August.</summary>
        August,
        /// <summary>September.</summary>
        September,
        /// <summary>October.</summary>
        October,
        /// <summary>November.</summary>
        November,
        /// <summary>December.</summary>
        December
    }

    /// <summary>
    /// A period from one date to another.
    /// </summary>
    public class DateRange
    {
        /// <summary>Creates an empty range.</summary>
        public DateRange()
        {
        }

        /// <summary>Creates the range from <paramref name="fromDate"/> to <paramref name="toDate"/>.</summary>
        public DateRange(DateTime fromDate, DateTime toDate)
        {
            FromDate = fromDate;
            ToDate = toDate;
        }

        /// <summary>First day of the range.</summary>
        public DateTime FromDate { get; set; }

        /// <summary>Last day of the range.</summary>
        public DateTime ToDate { get; set; }
    }

    /// <summary>
    /// Replaces date field codes in texts.
    /// </summary>
    public class DateFunctions
    {
        /// <summary>Field code of the statement's first date.</summary>
        public const string FromDateFieldCode = "[FromDate]";

        /// <summary>Field code of the statement's last date.</summary>
        public const string ToDateFieldCode = "[ToDate]";

        /// <summary>
        /// Creates the date functions of a company whose fiscal year starts in
        /// <paramref name="firstMonthFiscalYear"/>, as of <paramref name="referenceDate"/>.
        /// </summary>
        public DateFunctions(Month firstMonthFiscalYear, DateTime referenceDate)
        {
            int startYear = referenceDate.Month >= (int) firstMonthFiscalYear ? referenceDate.Year : referenceDate.Year - 1;
            FiscalYearStart = new DateTime(startYear, (int) firstMonthFiscalYear, 1);
        }

        /// <summary>
        /// The first day of the fiscal year that holds the reference date.
        /// </summary>
        public DateTime FiscalYearStart { get; }

        /// <summary>The current culture's short date pattern.</summary>
        public static string GetDefaultDateFormat()
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }

        /// <summary>
        /// <paramref name="format"/> is "text|dateFormat". Returns the text with the date field
        /// codes replaced by dates in dateFormat: [FromDate] and [ToDate] by the statement's
        /// range; [FromDate1], [ToDate1], [FromDate2] … by the ranges of the columns (1-based; a
        /// null range leaves its codes). <paramref name="b"/> is not used.
        /// </summary>
        public string FormatDate(DateRange statementRange, string format, Collection<DateRange> columnRanges, bool b)
        {
            int bar = format.LastIndexOf('|');
            string text = format.Substring(0, bar);
            string dateFormat = format.Substring(bar + 1);

            for (int i = 0; columnRanges != null && i < columnRanges.Count; i++)
            {
                text = Replace(text, columnRanges[i], (i + 1).ToString(CultureInfo.InvariantCulture), dateFormat);
            }
            return Replace(text, statementRange, string.Empty, dateFormat);
        }

        private static string Replace(string text, DateRange range, string suffix, string dateFormat)
        {
            if (range == null)
            {
                return text;
            }

            return text.Replace("[FromDate" + suffix + "]", range.FromDate.ToString(dateFormat, CultureInfo.CurrentCulture))
                .Replace("[ToDate" + suffix + "]", range.ToDate.ToString(dateFormat, CultureInfo.CurrentCulture));
        }
    }
}
