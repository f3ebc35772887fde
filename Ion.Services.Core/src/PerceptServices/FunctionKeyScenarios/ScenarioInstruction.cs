/*
 * Holder that pairs a function-key scenario with a list of key states; both public fields stay
 * null until a caller assigns them.
 */
using System.Collections.Generic;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    class ScenarioInstruction
    {
        public IFunctionKeyScenario Scenario;
        public List<IFunctionKeyState> KeyStates;
    }
}
