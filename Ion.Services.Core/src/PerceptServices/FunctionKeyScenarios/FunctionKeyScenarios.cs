/*
 * Defines reset-configuration key scenarios for the body cam, each deciding from function key
 * states and a hold delay whether its key combination has been met. The attribute on each scenario
 * class gives an identifier and a static availability check tied to the board type. CanHandle
 * reads the key states and the shared FunctionKeyState counters; when it returns true, Run
 * forwards PerceptFKScenarios.ResetConfig to the body cam, doing nothing if BodyCam is null.
 * FKResetConfig360Scenario keeps press-count state between CanHandle calls, so its answer depends
 * on the timing of earlier calls.
 */
using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Service;

using Ion.Services.Bluetooth.Common;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Plain data holder for the key groups a scenario watches and the delay range it accepts; both
    /// scenarios below fill one in their constructors.
    /// </summary>
    public class FKScenarioDescription
        :   IFKScenarioDescription
    {
        public List<FKGroup> KeyGroupIds { get; set; }
        public double MinDelay { get; set; }
        public double MaxDelay { get; set; }
    }

    [BodyCamFunctionKeyScenario(Identifier = "resetconfig", AvailableFunc = nameof(IsAvailable))]
    public class FKResetConfigScenario
        :   FunctionKeyScenario
    {
        public FKResetConfigScenario()
            :   base("resetconfig")
        {
            // One group made of keys 1 to 4, with a minimum delay of 5000 and int.MaxValue as an
            // upper bound that is effectively open.
            m_Description = new FKScenarioDescription()
                                {
                                    KeyGroupIds = new List<FKGroup>()
                                    {
                                        new FKGroup(new List<int>() {1, 2, 3, 4})
                                    },
                                    MinDelay = 5000,
                                    MaxDelay = int.MaxValue
                                };
        }

        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            // Matches either after all four keys were pressed and released, or while all four are
            // still held; indexes 0 to 3 assume fkStates has at least four entries, and both
            // branches also require m_Docked to be false.
            if (delay >= 5000)
            {
                // Check if all function keys were pressed and released.                
                if (fkStates[0].State == FKState.Released && fkStates[1].State == FKState.Released &&
                    fkStates[2].State == FKState.Released && fkStates[3].State == FKState.Released &&
                    FunctionKeyState.KeysBeenPressed == 4 && m_Docked == false)
                {
                    return true;
                }
                else if (fkStates[0].State == FKState.Pressed && fkStates[1].State == FKState.Pressed &&
                         fkStates[2].State == FKState.Pressed && fkStates[3].State == FKState.Pressed &&
                         FunctionKeyState.KeysPressed == 4 && m_Docked == false)
                {
                    return true;
                }
            }

            return false;
        }

        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            this.BodyCam?.OnFKScenario(PerceptFKScenarios.ResetConfig);
        }

        /// <summary>
        /// Offered only on Revision5 boards.
        /// </summary>
        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.Revision5;
        }
    }

    [BodyCamFunctionKeyScenario(Identifier = "resetconfig360", AvailableFunc = nameof(IsAvailable))]
    public class FKResetConfig360Scenario
        :   FunctionKeyScenario
    {
        /// <summary>
        /// Count of consecutive short releases of key 1 and the last masked tick stamp, kept
        /// between calls for the push-button workaround.
        /// </summary>
        private int keyPressCnt = 0;
        private int prevMilliSecStamp = 0;

        public FKResetConfig360Scenario()
            :   base("resetconfig360")
        {
            m_Description = new FKScenarioDescription()
                                {
                                    KeyGroupIds = new List<FKGroup>()
                                    {
                                        new FKGroup(new List<int>() {1, 2})
                                    },
                                    MinDelay = 5000,
                                    MaxDelay = int.MaxValue
                                };
        }

        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            if (BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.Revision6 &&
                BoardInfoWrapper.GetProductId() == BoardInfoProductId.Product032Wearabit)
            {
                // Workaround for current hardware with FK1 behaving like a push button, delay will always be 0
                if (delay < 1000 && fkStates[0].State == FKState.Released && FunctionKeyState.KeysBeenPressed == 1)
                {
                    // Masking with Int32.MaxValue keeps the stamp non-negative, so it wraps from
                    // Int32.MaxValue back to 0 instead of going negative.
                    int curMilliSecStamp = Environment.TickCount & Int32.MaxValue;
                    int timeElapsed = curMilliSecStamp - prevMilliSecStamp;
                    // incase of runover
                    if (curMilliSecStamp < prevMilliSecStamp)
                    {
                        // Example: prev = Int32.MaxValue - 200 and cur = 300 gives 200 + 300 =
                        // 500.
                        timeElapsed = (Int32.MaxValue - prevMilliSecStamp) + curMilliSecStamp;
                    }
                    prevMilliSecStamp = curMilliSecStamp;
                    // reset the count at sudden spikes
                    if (timeElapsed > 1000)
                    {
                        // A gap over 1000 restarts the count, so only releases spaced at most 1000
                        // apart accumulate; the first call after a long pause counts as 1.
                        keyPressCnt = 0;
                    }

                    // Increase the keyPress cnt on successive back to back press
                    keyPressCnt++;
                    
                    // Key is pressed more than 5 seconds
                    if (keyPressCnt > 4)
                    {
                        // Releases at 0, 400, 800, 1200 and 1600 bring the count to 1, 2, 3, 4 and
                        // 5, and the fifth returns true.
                        return true;
                    }
                }
            }
            else if (BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.Revision6)
            {
                // Other Revision6 boards need keys 1 and 2 held together for at least 5000,
                // matched either after both were released or while both are still pressed.
                if (delay >= 5000)
                {
                    if (fkStates[0].State == FKState.Released && fkStates[1].State == FKState.Released &&
                        FunctionKeyState.KeysBeenPressed == 2)
                    {
                        return true;
                    }
                    else if (fkStates[0].State == FKState.Pressed &&  fkStates[1].State == FKState.Pressed &&
                             FunctionKeyState.KeysPressed == 2)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Any board other than Revision6 is logged as a warning and never matches.
                IonLogger.GetInstance().Log(TraceModule.Keys, TraceLevel.Warning, "ERROR ResetConfig360::CanHandle - unknown board");
            }

            return false;
        }

        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            this.BodyCam?.OnFKScenario(PerceptFKScenarios.ResetConfig);
        }

        public static bool IsAvailable()
        {
            if (BoardInfoWrapper.GetBoardType() == BoardInfoBoardType.Revision6)
            {
                // Offered only on Revision6 boards whose major board version is below 3.
                return BoardInfoWrapper.GetBoardVersion().Major < 3;
            }

            return false;
        }
    }
}
