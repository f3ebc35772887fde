/*
 * Holds what a key scenario publishes about itself: the key groups it listens to and its
 * MinDelay/MaxDelay window. Each scenario's constructor fills these in.
 */
using System.Collections.Generic;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    public class FKScenarioDescription : IFKScenarioDescription
    {
        public List<FKGroup> KeyGroupIds { get; set; }
        public double MinDelay { get; set; }
        public double MaxDelay { get; set; }
    }
}
