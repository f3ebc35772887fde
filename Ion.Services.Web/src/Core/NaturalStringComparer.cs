/*
 * Orders strings so that runs of digits compare by numeric value and all other characters compare
 * one by one without regard to case. Compare walks both strings with separate indexes, since digit
 * runs of different lengths move them apart. When every compared position is equal, the shorter
 * string comes first. The shared Instance can be used wherever an IComparer of string is expected.
 */
using System;
using System.Collections.Generic;

namespace Ion.Services.Web.Core
{
    class NaturalStringComparer : IComparer<string>
    {
        /// <summary>
        /// The comparer holds no state, so one shared instance serves all callers.
        /// </summary>
        public static readonly NaturalStringComparer Instance = new NaturalStringComparer();

        public int Compare(string x, string y)
        {
            // Null sorts before any string; two nulls, or equal strings, give 0.
            if (x == y) return 0;
            if (x == null) return -1;
            if (y == null) return 1;

            int indexX = 0;
            int indexY = 0;

            while (indexX < x.Length && indexY < y.Length)
            {
                if (Char.IsDigit(x[indexX]) && Char.IsDigit(y[indexY]))
                {
                    // Extract the numeric portions of x and y
                    int startX = indexX;
                    int startY = indexY;
                    while (indexX < x.Length && Char.IsDigit(x[indexX])) indexX++;
                    while (indexY < y.Length && Char.IsDigit(y[indexY])) indexY++;

                    // Skip leading zeros
                    int digitX = startX;
                    int digitY = startY;
                    while (digitX < indexX && x[digitX] == '0') digitX++;
                    while (digitY < indexY && y[digitY] == '0') digitY++;

                    // A number with more significant digits is larger
                    int lengthX = indexX - digitX;
                    int lengthY = indexY - digitY;
                    if (lengthX != lengthY)
                    {
                        // With leading zeros gone, more digits means a larger value: "file9"
                        // against "file10" compares lengths 1 and 2 and returns negative.
                        return lengthX.CompareTo(lengthY);
                    }

                    // Same length: compare digit by digit
                    for (int i = 0; i < lengthX; i++)
                    {
                        // Character codes of '0' to '9' are consecutive, so comparing them orders
                        // the digits by value.
                        int digitComparison = x[digitX + i].CompareTo(y[digitY + i]);
                        if (digitComparison != 0)
                        {
                            return digitComparison;
                        }
                    }

                    // Equal values: fewer leading zeros come first
                    int zeroDifference = (indexX - startX) - (indexY - startY);
                    if (zeroDifference != 0)
                    {
                        // Returns the raw difference, not just -1 or 1: "a007" against "a7" gives
                        // 3 minus 1, which is 2, so "a7" sorts first; callers should test only the
                        // sign.
                        return zeroDifference;
                    }
                }
                else
                {
                    // Compare the characters ignoring case
                    int comparison = char.ToUpperInvariant(x[indexX]).CompareTo(char.ToUpperInvariant(y[indexY]));
                    if (comparison != 0)
                    {
                        return comparison;
                    }
                    indexX++;
                    indexY++;
                }
            }

            // Reached once either string runs out with all earlier parts equal, e.g. "ab" against
            // "abc" returns negative.
            return x.Length.CompareTo(y.Length);
        }
    }
}
