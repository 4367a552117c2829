/*
 * Expands a comma-separated list of integers and inclusive ranges into a flat list of numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Comet.Common.Utilities.Parsers
{
    public static class RangeParser
    {
        /// <summary>
        /// For example, "1,3-5" gives 1, 3, 4, 5. Order is kept and duplicates are not removed, and
        /// null or empty input gives an empty list. A part with more than one '-', such as "3-5-7",
        /// throws ArgumentOutOfRangeException. Non-numeric parts throw from int.Parse.
        /// </summary>
        public static IEnumerable<int> ParseRange(string range)
        {
            if (string.IsNullOrEmpty(range))
            {
                return new List<int>();
            }
            List<int> versions = new List<int>();
            string[] rangeArray = range.Split(',');
            foreach (string r in rangeArray)
            {
                if (r.Contains("-"))
                {
                    string[] startRange = r.Split('-');
                    if (startRange.Length != 2)
                    {
                        throw new ArgumentOutOfRangeException(nameof(range), string.Format(System.Globalization.CultureInfo.CurrentCulture, "Range contains a -, but does not parse properly.  Problem with this portion of the string:({0})", r));
                    }
                    int start = int.Parse(startRange[0], System.Globalization.CultureInfo.CurrentCulture);
                    int end = int.Parse(startRange[1], System.Globalization.CultureInfo.CurrentCulture);
                    // A range whose start is greater than its end adds nothing.
                    for (int i = start; i <= end; i++)
                    {
                        versions.Add(i);
                    }

                }
                else
                {
                    int v = int.Parse(r, System.Globalization.CultureInfo.CurrentCulture);
                    versions.Add(v);
                }
            }
            return versions;
        }
    }
}
