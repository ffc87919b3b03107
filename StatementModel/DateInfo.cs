using System;
using Quatalor.Common;

namespace StatementModel
{
    /// <summary>
    /// The kind of period a column covers, relative to the statement's date range.
    /// </summary>
    public enum PeriodKind
    {
        /// <summary>The statement's period itself.</summary>
        Period,

        /// <summary>From the start of the fiscal year to the end of the statement's period.</summary>
        YearToDate,

        /// <summary>The whole fiscal year that holds the end of the statement's period.</summary>
        FiscalYear
    }

    /// <summary>
    /// A column's period relative to the statement's date range, e.g. the period itself,
    /// year to date, or the same period a year before.
    /// </summary>
    public class DateInfo
    {
        /// <summary>
        /// Creates the statement's own period.
        /// </summary>
        public DateInfo()
        {
        }

        /// <summary>
        /// Creates a copy of <paramref name="other"/>.
        /// </summary>
        public DateInfo(DateInfo other)
        {
            PeriodKind = other.PeriodKind;
            YearsBefore = other.YearsBefore;
        }

        /// <summary>
        /// The kind of period.
        /// </summary>
        public PeriodKind PeriodKind { get; set; }

        /// <summary>
        /// How many years before the statement's period the column's period lies (0 = the same year).
        /// </summary>
        public int YearsBefore { get; set; }

        /// <summary>
        /// The column's range for the statement's range <paramref name="statementRange"/>, in a
        /// fiscal year starting with <paramref name="firstMonthFiscalYear"/>.
        /// </summary>
        public DateRange GetDateRange(DateRange statementRange, Month firstMonthFiscalYear)
        {
            DateTime from = statementRange.FromDate;
            DateTime to = statementRange.ToDate;
            if (PeriodKind != PeriodKind.Period)
            {
                from = new DateFunctions(firstMonthFiscalYear, to).FiscalYearStart;
                if (PeriodKind == PeriodKind.FiscalYear)
                {
                    to = from.AddYears(1).AddDays(-1);
                }
            }
            return new DateRange(ShiftYears(from, false), ShiftYears(to, true));
        }

        /// <summary>
        /// Moves a date back by YearsBefore years; a period ending on a month's last day keeps
        /// ending on the last day (28 or 29 February).
        /// </summary>
        private DateTime ShiftYears(DateTime date, bool isEnd)
        {
            DateTime shifted = date.AddYears(-YearsBefore);
            if (isEnd && date.AddDays(1).Day == 1)
            {
                shifted = new DateTime(shifted.Year, shifted.Month, DateTime.DaysInMonth(shifted.Year, shifted.Month));
            }
            return shifted;
        }
    }
}
