namespace Ion.Framework.Helpers
{
    using System.IO;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Keeps one case-insensitive table of every string from every resource file in the chosen
    /// language directory, filled on first use and rebuilt by Reset.
    /// </summary>
    public class StringTable
    {
        // If we use the resource feature of the ComponentResourceManager we have to create a 
        // file for each form.  It's simpler just to create one file for all resource strings
        // and load it into a hashtable.  Also, doing things this way, we aren't limited to
        // using the ResourceManager to get at the formatted strings.

        private static string resourceSearchPattern = "*.resources";
        private static Hashtable resourceSet = CollectionsUtil.CreateCaseInsensitiveHashtable();
        private static CultureInfo currentCulture = System.Globalization.CultureInfo.CurrentCulture;
        private static bool isFirstLoad = true;
        private static bool designMode = false;

        public StringTable()
        {
        }

        private static void Initialize()
        {
            // Looks for the user's two-letter language folder first and falls back to "en"; if
            // neither exists the table stays empty and every Load returns an empty string.
            DirectoryInfo resouceDir = EnvironmentInfo.GetResourceDirectory(currentCulture.TwoLetterISOLanguageName);

            if (resouceDir == null || !resouceDir.Exists)
            {
                resouceDir = EnvironmentInfo.GetResourceDirectory("en");
            }

            if (resouceDir == null || !resouceDir.Exists)
            {
                return;
            }

            // Later files overwrite earlier keys, so with duplicate keys across files the last
            // file enumerated wins.
            string[] resourceFiles = Directory.GetFiles(resouceDir.FullName, resourceSearchPattern);

            foreach (string file in resourceFiles)
            {
                ResourceReader resReader = new ResourceReader(Path.Combine(resouceDir.FullName, file));

                IDictionaryEnumerator identryEnum = resReader.GetEnumerator();

                while (identryEnum.MoveNext())
                {
                    if (designMode)
                    {
                        if (resourceSet.ContainsKey(identryEnum.Key))
                        {
                            // replace value with updated value from most recent resource file.  
                            resourceSet.Remove(identryEnum.Key);
                        }
                    }

                    resourceSet[identryEnum.Key] = identryEnum.Value;
                }

                resReader.Close();
            }

            // Set only after a successful scan, so a missing resource directory makes every later
            // Load try again.
            isFirstLoad = false;
        }

        /// <summary>
        /// The design-mode flag is stored statically and stays in force for later calls to the
        /// other overload, making each of them reread all files.
        /// </summary>
        public static string Load(bool designMode, string id, params object[] args)
        {
            StringTable.designMode = designMode;

            return StringTable.Load(id, args);
        }

        public static string Load(string id, params object[] args)
        {
            if (isFirstLoad || designMode)
            {
                Initialize();
            }

            // Lookups ignore case, so "Title" and "TITLE" resolve to the same entry.
            string formatString = (string)resourceSet[id];

            // Formatting runs only when arguments are given, so strings with literal braces load
            // unchanged when called with no arguments.
            if (formatString != null && args != null && args.Length > 0)
            {
                formatString = string.Format(formatString, args);
            }

            if (formatString == null)
            {
                return string.Empty;
            }

            return formatString;
        }

        /// <summary>
        /// Clears before reloading so keys present only in the previous language do not linger.
        /// </summary>
        public static void Reset(CultureInfo currentCulture)
        {
            StringTable.currentCulture = currentCulture;

            resourceSet.Clear();

            isFirstLoad = true;

            Initialize();
        }
    }
}
