using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Common.DataAssistant
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The seconds from this time to now.
        /// </summary>
        public static double DifferenceSeconds(this DateTime value)
        {
            return (DateTime.Now - value).TotalSeconds;
        }
    }
}

namespace Common.DataAssistant.Filters
{
    /// <summary>
    /// Keeps the text of number fields to numbers.
    /// </summary>
    public static class StringIsNum
    {
        /// <summary>
        /// The value with zeros added in front up to length.
        /// </summary>
        public static string NullAdd(string value, int length)
        {
            return value.PadLeft(length, '0');
        }

        /// <summary>
        /// The digits of the text, after a leading minus when negative is allowed, cut to
        /// maxLength; position, the caret in the text, moves back by the characters dropped before
        /// it.
        /// </summary>
        public static string FilterInt(string text, ref int position, int maxLength, bool negative)
        {
            var result = "";
            var caret = position;
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] >= '0' && text[i] <= '9' || negative && text[i] == '-' && result.Length == 0)
                    result += text[i];
                else if (i < position)
                    caret--;
            }
            if (result.Length > maxLength)
                result = result.Substring(0, maxLength);
            position = Math.Min(caret, result.Length);
            return result;
        }
    }
}

namespace Common.DataAssistant.Validate
{
    public static class StringIsNum
    {
        /// <summary>
        /// Whether the text is a whole number: digits, after a minus when negative is allowed.
        /// </summary>
        public static bool Validate(string text, bool negative)
        {
            var digits = negative && text.StartsWith("-") ? text.Substring(1) : text;
            return digits.Length > 0 && digits.All(c => c >= '0' && c <= '9');
        }
    }
}

namespace Common.DataAssistant.ListTools
{
    /// <summary>
    /// Sorts list view rows by the text of one column, numbers by their value.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        readonly int column;

        readonly SortOrder order;

        public ListViewItemComparer(int column, SortOrder order)
        {
            this.column = column;
            this.order = order;
        }

        public int Compare(object x, object y)
        {
            var left = ((ListViewItem)x).SubItems[column].Text;
            var right = ((ListViewItem)y).SubItems[column].Text;
            var result = long.TryParse(left, out var a) && long.TryParse(right, out var b) ? a.CompareTo(b) : string.Compare(left, right, StringComparison.CurrentCulture);
            return order == SortOrder.Descending ? -result : result;
        }
    }
}
