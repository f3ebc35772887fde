/*
 * Search session kinds, and a timeout callback that receives an int id.
 */
using Ion.Services.Web.OnVif.Common;
using System;

namespace Ion.Services.Web
{
    public enum SearchSessionType { Unknown, Recording, Event, Metadata };

    public delegate void SubscriptionTimeout(Int32 id);

}
