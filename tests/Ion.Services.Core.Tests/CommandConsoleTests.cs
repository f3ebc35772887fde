using System.Collections.Generic;
using System.Reflection;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core.Common.FunctionKeyScenario;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios;
using Xunit;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// The console's function key simulation (bcfksimulator), which presses a scenario's keys as
    /// input pin events.
    /// </summary>
    public class CommandConsoleTests
    {
        /// <summary>
        /// Runs the simulation of the scenario and hands back the pins it turned on, in order.
        /// </summary>
        private static List<string> PressedPins(IFKScenarioDescription scenario)
        {
            List<string> pressed = new List<string>();
            EventManager.GetInstance().Register(pressed, new EventSubscriberAttribute(EventTopicNames.InputPinStateChangeInternal, (sender, topic, e) =>
            {
                EventManagerArgs args = (EventManagerArgs)e;
                if ((string)args.Args["state"] == "on")
                {
                    pressed.Add(args.Source);
                }
            }));
            CommandConsole console = (CommandConsole)CommandConsole.GetInstance();
            typeof(CommandConsole).GetMethod("RunFK", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(console, new object[] { scenario });
            return new List<string>(pressed);
        }

        [Fact]
        public void AnExactCombinationPressesAllItsKeysAndAnySinglePressOnlyOne()
        {
            // The OLED scenario: keys 1 and 2 held together.
            Assert.Equal(new[] { "inputpin_1:0", "inputpin_2:0" }, PressedPins(new FKOledScenario()));
            // The snapshot scenario: RecordStopButton (2) or Back (4) alone.
            Assert.Equal(new[] { "inputpin_2:0" }, PressedPins(new FKBwcSnapshotScenario()));
        }
    }
}
