using System.Collections;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Web
{
    /// <summary>
    /// This class assists in sorting the presets list by preset ID.
    /// </summary>
    class PresetsComparer : IComparer<IPtzPreset>
    {
        /// <summary>
        /// Compare two IPtzPreset instances.
        /// </summary>
        /// <param name="preset1"> The first preset. </param>
        /// <param name="preset2"> The second  preset. </param>
        /// <returns>
        ///  Less than zero: preset1 is less than preset2.
        ///  Zero: preset1 and preset2 are equal.
        ///  Greater than zero: preset1 is greater than preset2.
        /// </returns>
        public int Compare(IPtzPreset preset1, IPtzPreset preset2)
        {
            // Orders ascending by PresetId, so sorting puts the lowest preset number first.
            // Comparing rather than subtracting avoids overflow on large IDs. Null presets are not
            // handled here.
            if (preset1.PresetId > preset2.PresetId)
                return 1;

            // Equal IDs compare as zero, so duplicates keep no defined order under List.Sort.
            if (preset1.PresetId < preset2.PresetId)
                return -1;
            else
                return 0;
        }
    }
}
