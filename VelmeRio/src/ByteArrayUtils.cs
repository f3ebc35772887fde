/*
 * Byte-level needle matching: Compare tests whether a needle sits at one given offset, and Find
 * scans a bounded window of an array for the first full occurrence of a needle, using
 * Array.IndexOf to jump between candidate first bytes.
 */
using System;

namespace VelmeRio
{
    class ByteArrayUtils
    {
        /// <summary>
        /// Returns true when every needle byte equals the array byte at the same distance from
        /// startIndex; an empty needle returns true without reading the array.
        /// </summary>
        public static bool Compare(byte[] array, byte[] needle, int startIndex)
        {
            int needleLength = needle.Length;
            int needleIndex = 0;
            int arrayIndex = startIndex;

            // compare bytes
            while (needleIndex < needleLength)
            {
                if (array[arrayIndex] != needle[needleIndex])
                {
                    return false;
                }
                needleIndex++;
                arrayIndex++;
            }

            return true;
        }

        public static int Find(byte[] array, byte[] needle, int startIndex, int sourceLength)
        {
            int needleLength = needle.Length;

            // while the serach can continue
            while (sourceLength >= needleLength)
            {
                // find needle's starting element
                int pos = Array.IndexOf(array, needle[0], startIndex, sourceLength - needleLength + 1);

                // if the needle was not found
                if (pos == -1)
                {
                    return -1;
                }

                // check for needle
                int needleIndex, index;

                for (needleIndex = 0, index = pos; needleIndex < needleLength; needleIndex++, index++)
                {
                    if (array[index] != needle[needleIndex])
                    {
                        break;
                    }
                }

                // if the needle was found, return its position
                if (needleIndex == needleLength)
                {
                    return pos;
                }

                // continue to search for the needle
                sourceLength -= (pos - startIndex + 1);
                startIndex = pos + 1;
            }

            return -1;
        }
    }
}
