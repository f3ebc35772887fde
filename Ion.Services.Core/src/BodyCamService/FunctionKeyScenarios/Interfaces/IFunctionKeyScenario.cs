/*
 * Function-key scenario contracts: a description gives key groups and a minimum and maximum delay,
 * while a scenario tests key states and a delay with CanHandle and acts on key states with Run.
 */
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;

public interface IFKScenarioDescription
{
    List<FKGroup> KeyGroupIds { get; }
    double MinDelay { get; }
    double MaxDelay { get; }
}

public interface IFunctionKeyScenario
{
    bool Docked { get; set; }
    string Identifier { get; }

    IFKScenarioDescription GetFKScenarioDescription { get; }

    bool CanHandle(IList<FunctionKeyState> fkStates, double delay);
    void Run(IList<FunctionKeyState> fkStates);
}
