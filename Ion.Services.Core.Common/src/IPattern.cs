using System.Collections.Generic;

namespace Ion.Services.Core.Common
{
    /// <summary>
    /// For customed pattern
    /// </summary>
    public interface IPattern
    {
        /// <summary>
        /// A list of elements that describes the custom pattern
        /// </summary>
        List<IPatternElement> Elements { get; }

        /// <summary>
        /// Haptics services always decrease the element index by one when starting/updating the pattern.
        /// So set repeat index back to the first element to achieve repeating.
        /// If user doesn't want repeating, then set the repeat index to an number is equal to the total number of elements
        /// </summary>
        int RepeatIndex { get; }
    }
}
