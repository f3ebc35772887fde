/*
 * Callback signature that receives a stopped thread's id and an exception, and returns a flag.
 */
using System;

namespace Ion.Framework.Helpers
{
    public delegate bool ThreadManagerStopHandler( int threadId, Exception exception );
}
