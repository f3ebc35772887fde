/*
 * Declares contracts for function-key scenarios: a description of key groups and a delay range,
 * and a scenario that checks whether it can handle given key states and a delay, then runs on
 * them.
 */
using Ion.Services.Core.Interfaces;
using System;
using System.Collections.Generic;
 
namespace Ion.Services.Core
{
    public interface IFKScenarioDescription
    {
        List<FKGroup> KeyGroupIds { get; }

        Double MinDelay{ get; }

        Double MaxDelay { get; }
    }

    public interface IFunctionKeyScenario
    {
        bool Docked { get; set; }

        string Identifier { get; }
        IFKScenarioDescription GetFKScenarioDescription { get; }

        bool CanHandle(IList<FunctionKeyState> fkStates, double delay);

        void Run(IList<FunctionKeyState> fkStates);
    }
}
