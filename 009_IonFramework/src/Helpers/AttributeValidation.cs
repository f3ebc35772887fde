using System;
using System.Collections.Generic;

namespace Ion.Framework.Helpers
{
    public static class AttributeValidation
    {
        /// <summary>
        /// Exact, case-sensitive match against a comma-separated list; spaces around commas are
        /// kept, so "a, b" does not accept "b".
        /// </summary>
        public static bool CheckStringPossibleValue(string Value, string PossibleValues)
        {
            List<String> splitPossibleValues = new List<String>(PossibleValues.Split(','));
            if (!splitPossibleValues.Contains(Value)) return false;
            return true;
        }

        public static bool CheckIntRange(int Value, string RangeString)
        {
            // Splits on spaces and hyphens, so signs are lost and restored by hand below. Example:
            // "-5 - 10" gives {5, 10}, then range[0] becomes -5.
            string[] splitValues = RangeString.Split(" -".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
            int[] range = new int[splitValues.Length];
            for (int i = 0; i < splitValues.Length; i++)
            {
                range[i] = Convert.ToInt32(splitValues[i]);
                // Only the lower bound can be negative; a negative upper bound is read as
                // positive.
                if(i==0 && '-'==RangeString[0]) range[i]= -range[i];
            }
            // Both bounds are inclusive; a string with fewer than two numbers throws
            // IndexOutOfRangeException.
            if (Value < range[0] || Value > range[1]) return false;
            return true;
        }
    }
}
