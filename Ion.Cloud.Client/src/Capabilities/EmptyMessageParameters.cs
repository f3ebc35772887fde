using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities
{
    /// <summary>
    /// Shared base for message parameter types that carry no values; derived classes inherit the
    /// fixed text below.
    /// </summary>
    public class EmptyMessageParameters : IContextMessageParameters
    {
        /// <summary>Returns a textual description of the value of this parameter.</summary>
        public override string ToString()
        {
            return "( no params )";
        }
    }
}
