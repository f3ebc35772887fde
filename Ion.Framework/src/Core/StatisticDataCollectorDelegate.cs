/*
 * Callback signature that turns a StatisticElement into its collected value.
 */
using System;

namespace Ion.Framework.Core
{
    public delegate Object StatisticDataCollectorDelegate(StatisticElement element);
}
