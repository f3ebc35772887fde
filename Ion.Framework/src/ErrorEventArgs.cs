using System;

namespace Ion.Framework
{
    /// <summary>
    /// Event data of an error notification (the menu pages name it through a using alias).
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
    }
}
