using System;

namespace Ion.Services.Media.Video
{
	 internal class ByteArrayUtils 
    {
        /// <summary>
        /// Compares against another array.
        /// for performance, caller should ensure 
	    /// that the onlyNeedleEntry fits in the array
        /// </summary>
		 public static bool Compare(byte[] array, byte[] needle, int startIndex)
        {
            // No bounds check: the caller must make sure startIndex + needle.Length <=
            // array.Length, or indexing throws IndexOutOfRangeException. An empty needle always
            // matches.
            int needleLength = needle.Length;

            for (int i = 0, len = startIndex; i < needleLength; ++i, ++len)
            {
                if (array[len] != needle[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Attempts to find another array within this array.
        /// </summary>
        /// <returns>index where needle can be found in the array.  If not found, -1 is returned.</returns>
		 public static int Find(byte[] array, byte[] needle, int startIndex, int count)
        {

            int needleLength = needle.Length;
            while (count >= needleLength)
            {
                // The count passed to IndexOf keeps only start positions where the whole needle
                // still fits, so Compare never reads past startIndex + count. For example, count
                // 10 and a 4-byte needle give 7 candidates. The needle must be non-empty, because
                // needle[0] is read here.
                int first_hit = Array.IndexOf(array, needle[0], startIndex, count - needleLength + 1);
                // is there a match for first needle element anywhere in array?

                if (first_hit == -1)
                {
                    // no hits anywhere, return not found
                    return -1;
                }
                // for each first-match, search rest of needle.
                if (ByteArrayUtils.Compare(array, needle, first_hit))
                {
                    // found it.  return zero-based index of needle occurrence
                    return first_hit;
                }
                // update remaining to search...
                count -= (first_hit - startIndex) + 1;
                // The window end stays fixed. With startIndex 5, count 10 and a hit at 7, count
                // becomes 7 and startIndex becomes 8, so the end is still 15.
                startIndex = first_hit + 1;
            }

            // if not found, return "-1" to indicate this, per contract
            return -1;
        }
    }

}
