/*
 * Defines the value types that describe a haptic pattern: a list of timed intensity steps plus the
 * index from which the sequence repeats. Both constructors check their arguments and throw on
 * out-of-range values, so instances built through them hold values the facade can serialize.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;

namespace Ion.Services.Core.Haptics
{
    public struct PatternElement : IPatternElement
    {
        public const int MAX_INTENSITY = 100;
        public const int MIN_INTENSITY = 0;

        private readonly int m_Intensity;
        private readonly int m_Duration;

        public PatternElement(int duration, int intensity)
        {
            this.m_Duration = duration;
            this.m_Intensity = intensity;

            // Intensity must lie in 0..100 inclusive, and the lower bound tested here equals
            // MIN_INTENSITY. Duration accepts any non-negative int, including 0.
            if(this.m_Intensity > MAX_INTENSITY || this.m_Intensity < 0)
            {
                throw new InvalidRangeException(string.Format("Intensity must be between {0} and {1}, we received one element with an intensity of {2}", MIN_INTENSITY, MAX_INTENSITY, this.m_Intensity));
            }

            if (this.m_Duration < 0)
            {
                throw new InvalidRangeException(string.Format("Duration must be between 0 and {0}, we received one element with a duration of {1}", int.MaxValue, this.m_Duration));
            }
        }

        public int Intensity
        {
            get
            {
                return this.m_Intensity;
            }
        }
        
        public int Duration
        {
            get
            {
                return this.m_Duration;
            }
        }
    }

    public struct Pattern : IPattern
    {
        public const int MAX_PATTERN = 32;

        private readonly List<IPatternElement> m_Elements;
        private readonly int m_RepeatIndex;

        /// <summary>
        /// The list is stored by reference, not copied, and a null list fails at the Count check.
        /// </summary>
        public Pattern(List<IPatternElement> elements, int repeatIndex)
        {
            this.m_Elements   = elements;
            this.m_RepeatIndex = repeatIndex;

            if(this.m_Elements.Count > MAX_PATTERN)
            {
                throw new System.ArgumentOutOfRangeException(string.Format("The number of pattern element exceed the maximum number of element allowed: {0}", MAX_PATTERN));
            }

            // Valid repeat indexes run from -1 (no repeat) to Count - 1; with an empty list only
            // -1 passes, so repeat index 0 with zero elements throws.
            if (this.RepeatIndex >= this.Elements.Count)
            {
                throw new InvalidRangeException("Haptics repeat index bigger than the sequence");
            }
            else if (this.RepeatIndex < -1)
            {
                throw new InvalidRangeException(string.Format("Haptics repeat index is invalid {0}", this.RepeatIndex));
            }
        }

        public List<IPatternElement> Elements
        {
            get
            {
                return this.m_Elements;
            }
        }

        public int RepeatIndex
        {
            get
            {
                return this.m_RepeatIndex;
            }
        }
    }
}
