namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Delegate for Logging the message.
    /// </summary>
    /// <param name="logMessageInfo">Log message object</param>    
    public delegate void LogMessage(LogMessageInfo logMessageInfo);
}
