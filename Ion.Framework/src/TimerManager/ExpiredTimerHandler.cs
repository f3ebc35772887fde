/*
 * Timer callback signature that receives the caller's context object and TimerEventArgs.
 */
using System;

namespace Ion.Framework.TimerManager
{
    public delegate void ExpiredTimerHandler(Object context, TimerEventArgs args);
}
