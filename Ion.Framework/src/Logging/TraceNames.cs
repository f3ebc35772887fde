using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Ion.Framework.Logging
{
    /// <summary>
    /// The names logs show for a module and a level: the member declared first for the value.
    /// TraceModule and TraceLevel carry the services' spellings as aliases of their members, and
    /// Enum.ToString picks any one of the names a value has.
    /// </summary>
    internal static class TraceNames
    {
        private static readonly Dictionary<int, string> s_Modules = FirstNames(typeof(TraceModule));
        private static readonly Dictionary<int, string> s_Levels = FirstNames(typeof(TraceLevel));

        private static Dictionary<int, string> FirstNames(Type enumType)
        {
            Dictionary<int, string> names = new Dictionary<int, string>();
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                int value = Convert.ToInt32(field.GetValue(null));
                if (!names.ContainsKey(value))
                    names[value] = field.Name;
            }
            return names;
        }

        public static string Of(TraceLevel level)
        {
            string name;
            return s_Levels.TryGetValue((int)level, out name) ? name : ((int)level).ToString();
        }

        /// <summary>
        /// A combination of modules reads as the names of its bits, "Http, Ftp".
        /// </summary>
        public static string Of(TraceModule module)
        {
            string name;
            if (s_Modules.TryGetValue((int)module, out name))
                return name;
            StringBuilder sb = new StringBuilder();
            for (int bit = 0; bit < 31; bit++)
            {
                int value = 1 << bit;
                if (((int)module & value) == 0)
                    continue;
                if (sb.Length > 0)
                    sb.Append(", ");
                sb.Append(s_Modules.TryGetValue(value, out name) ? name : value.ToString());
            }
            return sb.Length > 0 ? sb.ToString() : ((int)module).ToString();
        }
    }
}
