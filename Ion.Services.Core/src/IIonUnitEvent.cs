/*
 * Mutable unit event record; arguments are a list of pairs, so keys keep order and may repeat.
 */
using System.Collections.Generic;

namespace Ion.Services.Core;

public interface IIonUnitEvent
{
    long EventTicks { get; set; }
    string Topic { get; set; }
    string Source { get; set; }

    long UnitEventId { get; set; }

    List<KeyValuePair<string, string>> Arguments { get; set; }
}
