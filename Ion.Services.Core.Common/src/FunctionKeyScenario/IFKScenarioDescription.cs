/*
 * Read-only function-key scenario: an Identifier and a list of triggers, each giving integer keys,
 * match type, delay bounds, run and haptic modes, a haptic pattern and an allowed flag.
 */
namespace Ion.Services.Core.Common.FunctionKeyScenario
{
    using System.Collections.Generic;

    public interface IFKScenarioDescription
    {
        string Identifier { get; }
        IReadOnlyList<IFKTriggerDescription> Triggers { get; }
    }

    public interface IFKTriggerDescription
    {
        IReadOnlyList<int> Keys { get; }
        FKKeyMatchType MatchType { get; }
        int MinDelay { get; }
        int MaxDelay { get; }
        FKTriggerRunMode TriggerMode { get; }
        FKHapticTriggerMode HapticMode { get; }
        PredifinedHapticsPattern HapticsPattern { get; }
        bool IsAllowed { get; }
    }
}
