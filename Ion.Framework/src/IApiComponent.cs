/*
 * Describes what to register with an API: the object, its properties, an optional board id, and a
 * check for attribute names.
 */
using System.Collections.Generic;

namespace Ion.Framework;

public interface IApiComponent
{
    string ComponentName { get; }

    object ObjectToRegister { get; }
    bool IncludeBoardId { get; }
    int BoardId { get; }
    List<PropertyRegInfo> PropertiesToRegister { get; }
    bool IsComponentAttributeValid(string componentAttributeName);
}
