/*
 * Describes a PTZ custom query: its internal and friendly names, its category, a
 * PtzCustomQueryType, the driver message type linked to it and a staleness time in milliseconds.
 * The query type's core members are 0 to 2, and the extra values continue from 3.
 */
namespace Ion.Services.Ports.Common
{
    #region IPtzCustomQuery
    public enum PtzCustomQueryType
    {
        Bool,
        Int,
        String,

        // Values that callers name and no member above holds.
        Automatic = 3,
        Poll = 4,
        Response = 5,
    }

    public interface IPtzCustomQuery
    {
        string Name { get; }
        string FriendlyName { get; }
        PtzCustomCommandCategory Category { get; }

        PtzCustomQueryType Type { get; }

        IPtzControlDriverMessageType MessageType { get; }

        int StaleTimeMs { get; }
    }
    #endregion
}
