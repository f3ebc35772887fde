/*
 * Contract for a function key scenario: CanHandle takes key states plus a delay and returns a
 * bool, Run takes the states alone, and Docked is the only settable property.
 */
using System.Collections.Generic;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Interfaces
{
    public interface IFunctionKeyScenario
    {
        bool Docked { get; set; }
        string Identifier { get; }
        IFKScenarioDescription GetFKScenarioDescription { get; }
        bool CanHandle(IList<IFunctionKeyState> fkStates, double delay);
        void Run(IList<IFunctionKeyState> fkStates);
    }
}
