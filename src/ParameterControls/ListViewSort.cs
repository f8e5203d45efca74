using System;
using System.Globalization;
using InitDatabase;

namespace ParameterControls
{
    /// <summary>
    /// Column comparers for DbReportList.SetSortManager. Each compares two non-empty cell texts;
    /// a cell that does not read as the column's type compares as text.
    /// </summary>
    public class ListViewTextSort : IListViewSorter
    {
        public int Compare(string lhs, string rhs)
        {
            return string.Compare(lhs.Trim(), rhs.Trim(), StringComparison.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// "No" before "Yes" (ListField's texts for a bool), which text order already gives.
    /// </summary>
    public class ListViewBoolSort : ListViewTextSort
    {
    }

    /// <summary>
    /// Numbers as ListField shows them: en-US notation, group separators allowed ("1,234.50 ").
    /// </summary>
    public class ListViewDoubleSort : IListViewSorter
    {
        public int Compare(string lhs, string rhs)
        {
            CultureInfo culture = new CultureInfo("en-US");
            double left, right;
            if (double.TryParse(lhs, NumberStyles.Any, culture, out left) && double.TryParse(rhs, NumberStyles.Any, culture, out right))
                return left.CompareTo(right);
            return new ListViewTextSort().Compare(lhs, rhs);
        }
    }

    /// <summary>
    /// Dates in the database text form "dd-MM-yyyy HH.mm.ss.fff" (BField) or in the current
    /// culture.
    /// </summary>
    public class ListViewDateSort : IListViewSorter
    {
        private static bool ToDate(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text.Trim(), "dd-MM-yyyy HH.mm.ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text.Trim(), out date);
        }

        public int Compare(string lhs, string rhs)
        {
            DateTime left, right;
            if (ToDate(lhs, out left) && ToDate(rhs, out right))
                return left.CompareTo(right);
            return new ListViewTextSort().Compare(lhs, rhs);
        }
    }

    /// <summary>
    /// Whole numbers, padded as ListField shows them (" 7 ").
    /// </summary>
    public class ListViewInt32Sort : IListViewSorter
    {
        public int Compare(string lhs, string rhs)
        {
            int left, right;
            if (int.TryParse(lhs.Trim(), out left) && int.TryParse(rhs.Trim(), out right))
                return left.CompareTo(right);
            return new ListViewTextSort().Compare(lhs, rhs);
        }
    }
}
