/*
 * Orders time zones by Bias and then by ordinal DisplayName, so zones with equal Bias sort by
 * name, for example "A" before "B".
 */
using System;
using System.Collections.Generic;

namespace Ion.Framework.Helpers
{
    internal class IonTimeZoneInfoComparer : IComparer<IonTimeZoneInfo>
    {
        int IComparer<IonTimeZoneInfo>.Compare(IonTimeZoneInfo x, IonTimeZoneInfo y)
        {
            int rtnVal = x.Bias.CompareTo(y.Bias);
            if (rtnVal != 0)
            {
                return rtnVal;
            }

            return string.Compare(x.DisplayName, y.DisplayName, StringComparison.Ordinal);
        }
    }
}
