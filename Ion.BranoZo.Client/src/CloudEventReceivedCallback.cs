namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Delegate for the new Cloud event received event.
    /// </summary>
    /// <param name="cloudEventSourceInfo">Cloud event source information.</param>
    /// <param name="cloudEvent">New cloud event object.</param>    
    public delegate void CloudEventReceived(CloudEventSourceInfo cloudEventSourceInfo, CloudEvent cloudEvent);
}
