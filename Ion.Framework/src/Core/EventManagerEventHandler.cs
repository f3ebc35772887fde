using System;

namespace Ion.Framework.Core
{
    /// <summary>
    /// Generic delegate for System Event handling 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate bool EventManagerEventHandler(Object sender, String topicName,EventArgs e);
}
