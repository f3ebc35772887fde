/*
 * Requests a configuration reset (ResetConfig) from the BodyCam service through one of two key
 * gestures on IONME boards. On WARRIOR products it counts quick single presses of the key at index
 * 0 and matches on the fifth press that arrives within a second of the previous one. On other
 * IONME boards it matches the keys at index 0 and 1 held together for at least 5000. The press
 * counter and timestamp are per-instance state kept between CanHandle calls, so the same instance
 * must see every press.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(Identifier = "resetconfig360", AvailableFunc = "IsAvailable")]
    public class FKResetConfig360Scenario : FunctionKeyScenario
    {
        /// <summary>
        /// Number of consecutive quick presses; it restarts when more than 1000 ms separate two
        /// presses.
        /// </summary>
        private int keyPressCnt = 0;
        /// <summary>
        /// TickCount of the previous counted press, masked to a non-negative value; it starts at 0,
        /// so the first press normally sees a large gap and restarts the count.
        /// </summary>
        private int prevMilliSecStamp = 0;
        public FKResetConfig360Scenario()
            : base("resetconfig360")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new System.Collections.Generic.List<FKGroup>
                {
                    new FKGroup(new System.Collections.Generic.List<int>{1, 2}),
                },
                MinDelay = 5000,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(System.Collections.Generic.IList<FunctionKeyState> fkStates, double delay)
        {
            //a. The 360 rev 2 DVTs have one button, pressed 5 times in 1 second
            //b. Rev 3 DVTs and Rev 2.3 PVTs have two buttons
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.INTERNAL) == BoardInfoBoardType.BOARD_IONME
                && BoardInfoWrapper.GetProductId() == BoardInfoProductId.WARRIOR)
            {
                // Only short single-key presses with a delay under 1000 are counted; a longer
                // press leaves the counter and timestamp unchanged.
                if (delay < 1000 && fkStates[0].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                {
                    // Masking with int.MaxValue keeps the stamp within 0..int.MaxValue, so after
                    // TickCount wraps, the new stamp is smaller than the previous one.
                    int curMilliSecStamp = global::System.Environment.TickCount & int.MaxValue; 
                    int timeElapsed = curMilliSecStamp - prevMilliSecStamp;
                    if (curMilliSecStamp < prevMilliSecStamp)
                    {
                        // Wraparound case. Example: prev = int.MaxValue - 100 and cur = 50 give
                        // 100 + 50 = 150 elapsed.
                        timeElapsed = (int.MaxValue - prevMilliSecStamp) + curMilliSecStamp;
                    }
                    prevMilliSecStamp = curMilliSecStamp;
                    // A gap over 1000 sets the count to 0, so the increment below makes this press
                    // number 1.
                    if (timeElapsed > 1000)
                    {
                        keyPressCnt = 0;
                    }
                    keyPressCnt++;
                    // Example: five presses, each within 1000 ms of the previous one, give counts
                    // 1 to 5, and the fifth returns true. The count is not reset here, so further
                    // quick presses keep returning true.
                    if (keyPressCnt > 4)
                    {
                        return true;
                    }
                }
            }
            else if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.INTERNAL) == BoardInfoBoardType.BOARD_IONME)
            {
                // Both keys have been pressed with exactly two counted, or both are still held
                // with exactly two counted as pressed.
                if (delay >= 5000)
                {
                    if (fkStates[0].State == FKState.beenpressed
                        && fkStates[1].State == FKState.beenpressed
                        && FunctionKeyState.KeysBeenPressed == 2)
                    {
                        return true;
                    }
                    else if (fkStates[0].State == FKState.pressed
                        && fkStates[1].State == FKState.pressed
                        && FunctionKeyState.KeysPressed == 2)
                    {
                        return true;
                    }
                }
            }
            else 
            {
                // Any board that is not IONME logs an error and never matches.
                IonLogger.GetInstance().Log(TraceModule.IONSERVICES, TraceLevel.ERROR, "ERROR ResetConfig360::CanHandle - unknown board");
            }
            return false;
        }

        public override void Run(System.Collections.Generic.IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.ResetConfig);
        }

        public static bool IsAvailable()
        {
            // Available only on IONME boards below major version 3; IONX and other boards never
            // get this scenario.
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.INTERNAL) == BoardInfoBoardType.BOARD_IONME)
            {
                var vVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.INTERNAL).Major;
                if (vVersion < 3)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
