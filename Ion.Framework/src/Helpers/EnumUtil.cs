/*
 * Converts text to enum values by trying the exact member name (with spaces turned into
 * underscores) and then a case-insensitive name match, and builds a comma-separated list of an
 * enum's member names.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ion.Framework.Helpers
{
    public class EnumUtil
    {
        public static bool EnumTryParse<T>(string strType, out T result)
        {
            // Spaces become underscores, so "Main Menu" is looked up as Main_Menu; a null string
            // throws here.
            string strTypeFixed = strType.Replace(' ', '_');
            if (Enum.IsDefined(typeof(T), strTypeFixed))
            {
                result = (T)Enum.Parse(typeof(T), strTypeFixed, true);
                return true;
            }
            else
            {
                // Enum.IsDefined matches names case-sensitively, so "main_menu" reaches this loop
                // and is matched ignoring case.
                foreach (string value in Enum.GetNames(typeof(T)))
                {
                    if (value.Equals(strTypeFixed, StringComparison.OrdinalIgnoreCase))
                    {
                        result = (T)Enum.Parse(typeof(T), value);
                        return true;
                    }
                }

                result = default(T);
                return false;
            }
        }

        public static string EnumNameList(Type type)
        {
            string[] names = Enum.GetNames(type);
            StringBuilder builder = new StringBuilder();

            foreach (string name in names)
                builder.Append(name).Append(',');
            // Drops the trailing comma; an enum with no members gives an empty string.
            if (builder.Length > 0)
                builder.Remove(builder.Length - 1, 1);
            return builder.ToString();
        }
    }
}
