/*
 * Small text helpers for reading the imported snapshot list: the month number of a snapshot's
 * month name, and a comma-separated label list that holds each label once.
 */
using System;
using System.Globalization;
using System.Linq;

namespace GaldaLor.Synergy.SEA.ReportGenerator
{
    public static class Utility
    {
        /// <summary>
        /// Returns 1 to 12 for a month name or its abbreviation (Jan, jan, January...).
        /// </summary>
        public static int MonthIndexByName(string monthName)
        {
            string[] months = CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames;
            string abbreviation = monthName.Trim();
            abbreviation = abbreviation.Length > 3 ? abbreviation.Substring(0, 3) : abbreviation;
            int index = Array.FindIndex(months, m => string.Equals(m, abbreviation, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                throw new ArgumentException("Unknown month: " + monthName, "monthName");
            }

            return index + 1;
        }

        /// <summary>
        /// Appends value to the comma-separated text unless it is already listed.
        /// </summary>
        public static string AppendValueToString(string text, string value)
        {
            if (string.IsNullOrEmpty(text))
            {
                return value;
            }

            if (text.Split(',').Select(v => v.Trim()).Contains(value))
            {
                return text;
            }

            return text + ", " + value;
        }
    }
}
