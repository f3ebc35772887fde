using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Ion.Framework.Core;
using Ion.Framework.Service;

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

        /// <summary>
        /// Text lengths used as MaxSize bounds.
        /// </summary>
        public enum MaxSize
        {
            /// <summary>
            /// Longest IPv6 address text (45 characters) plus the terminating null.
            /// </summary>
            IP_MAX_SIZE = 46,
        }

        private static readonly Regex s_RangeRegex = new Regex(@"^\s*-?\d+\s*-\s*-?\d+\s*$", RegexOptions.Compiled);

        /// <summary>
        /// Checks a value about to be written to the component attribute componentAttributeName
        /// against what its registered PropertyAttribute declares: the possible values (a list, or
        /// a "min - max" range; a dynamic list is read from owner), MinValue/MaxValue for numbers
        /// and MinSize/MaxSize for text. Throws InvalidRangeException when the value is refused.
        /// An attribute that is not registered yet, or a null value, is not checked.
        /// </summary>
        public static void Validate(object owner, string componentAttributeName, object value)
        {
            if (value == null || string.IsNullOrEmpty(componentAttributeName))
                return;

            // A service's ToString() is its type name; its attributes stand under its component name.
            IApiComponent component = owner as IApiComponent;
            if (component != null && componentAttributeName.StartsWith(owner.GetType().FullName + ".", StringComparison.Ordinal))
                componentAttributeName = component.ComponentName + componentAttributeName.Substring(owner.GetType().FullName.Length);
            PropertyDescription description = ServiceManager.GetInstance().GetPropertyDescription(componentAttributeName);
            if (description == null || description.PropertyAttribute == null)
                return;

            PropertyAttribute attribute = description.PropertyAttribute;
            string text = value is bool ? value.ToString().ToLowerInvariant() : Convert.ToString(value, CultureInfo.InvariantCulture);
            bool isNumber = value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal;

            string possibleValues = GetPossibleValues(owner, description, attribute);
            if (!string.IsNullOrEmpty(possibleValues))
            {
                if (s_RangeRegex.IsMatch(possibleValues))
                {
                    long number;
                    if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ||
                        !IsInRange(number, possibleValues))
                    {
                        throw new InvalidRangeException(string.Format("{0}: {1} is outside {2}", componentAttributeName, text, possibleValues));
                    }
                }
                else
                {
                    List<string> values = new List<string>(possibleValues.Split(attribute.PossibleValueSeparator));
                    if (!values.Contains(text))
                        throw new InvalidRangeException(string.Format("{0}: {1} is not one of {2}", componentAttributeName, text, possibleValues));
                }
            }

            if (isNumber)
            {
                double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                // The defaults (int.MinValue, int.MaxValue) mean no bound.
                if ((attribute.MinValue != int.MinValue && number < attribute.MinValue) ||
                    (attribute.MaxValue != int.MaxValue && number > attribute.MaxValue))
                    throw new InvalidRangeException(string.Format("{0}: {1} is outside {2} - {3}", componentAttributeName, text, attribute.MinValue, attribute.MaxValue));
            }
            else if (value is string)
            {
                if (text.Length < attribute.MinSize || text.Length > attribute.MaxSize)
                    throw new InvalidRangeException(string.Format("{0}: the length {1} is outside {2} - {3}", componentAttributeName, text.Length, attribute.MinSize, attribute.MaxSize));
            }
        }

        /// <summary>
        /// The declared possible values; a dynamic list names a string property of owner.
        /// </summary>
        private static string GetPossibleValues(object owner, PropertyDescription description, PropertyAttribute attribute)
        {
            if (string.IsNullOrEmpty(attribute.PossibleValues))
                return string.Empty;
            if (!attribute.IsPossibleValuesDynamic)
                return attribute.PossibleValues;

            object instance = owner ?? description.Instance;
            if (instance == null)
                return string.Empty;
            const BindingFlags bindFlags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            PropertyInfo property = instance.GetType().GetProperty(attribute.PossibleValues, bindFlags);
            return property == null ? string.Empty : Convert.ToString(property.GetValue(instance, null));
        }

        private static bool IsInRange(long Value, string RangeString)
        {
            string[] splitValues = RangeString.Split(" -".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            long low = Convert.ToInt64(splitValues[0]);
            if ('-' == RangeString.TrimStart()[0]) low = -low;
            long high = Convert.ToInt64(splitValues[1]);
            return Value >= low && Value <= high;
        }

        /// <summary>
        /// Whether Value is one of the integers of a comma-separated list ("1,2,5").
        /// </summary>
        public static bool CheckIntList(int Value, string IntList)
        {
            if (string.IsNullOrEmpty(IntList))
                return false;
            foreach (string item in IntList.Split(','))
            {
                int number;
                if (int.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number == Value)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Whether Value holds exactly count comma-separated numbers between 0 and 1 (a position
        /// as a fraction of the picture), or between -1 and 1 when allowNegative is set (an offset).
        /// </summary>
        public static bool CheckComaSeparated01Values(string Value, int count, bool allowNegative)
        {
            if (string.IsNullOrEmpty(Value))
                return false;
            string[] parts = Value.Split(',');
            if (parts.Length != count)
                return false;
            double low = allowNegative ? -1.0 : 0.0;
            foreach (string part in parts)
            {
                double number;
                if (!double.TryParse(part.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    return false;
                if (number < low || number > 1.0)
                    return false;
            }
            return true;
        }
    }
}
