/*
 * Holds a function-key scenario description with its id and active and inactive times in seconds.
 */
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core
{
    internal class FKSimulationInfo
    {
        public IFKScenarioDescription ScenarioDesc;
        public string ScenarioId;
        public int ActiveTimeInSec;
        public int InactiveTimeInSec;
    }
}
