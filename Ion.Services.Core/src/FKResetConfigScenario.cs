/*
 * Holds two variants of the configuration reset scenario, split by mainboard type. Ala uses a hold
 * of all four keys at indexes 0 to 3, undocked, and Gea uses the keys at indexes 0 and 1 without a
 * docking check. Both need at least 5000 ms and an exact key count, and match on release or while
 * still held. Their Run methods are identical: notify the camera, show the loaddefault text on the
 * main screen, log, reload LED hardware settings and reset the configuration last.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "resetconfig",
         AvailableFunc = "IsAvailable"
    )]
    public class FKResetConfigScenario : FunctionKeyScenario
    {
        public FKResetConfigScenario()
            : base("resetconfig")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() {1, 2, 3, 4}),
                },

                MinDelay = 5000,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay >= 5000)
            {
                // Exactly four keys must be counted, all four of them released, so a fifth key
                // pressed at the same time blocks the match.
                if (fkStates[0].State == FKState.beenpressed &&
                    fkStates[1].State == FKState.beenpressed &&
                    fkStates[2].State == FKState.beenpressed &&
                    fkStates[3].State == FKState.beenpressed &&
                    FunctionKeyState.KeysBeenPressed == 4 && m_Docked == false)
                {
                    return true;
                }

                // The held form lets the reset fire once 5000 ms have passed, without waiting for
                // release.
                if (fkStates[0].State == FKState.pressed && fkStates[1].State == FKState.pressed &&
                    fkStates[2].State == FKState.pressed && fkStates[3].State == FKState.pressed &&
                    FunctionKeyState.KeysPressed == 4 && m_Docked == false)
                {
                    return true;
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.ResetConfig);
            // The display and LED steps come before ResetConfiguration, so the message is on
            // screen before the reset starts.
            Display.RefreshMainDetail(Display.GetString("loaddefault"));
            Display.CurrentScreen = BCScreens.Main;
            IonLogger.GetInstance().Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, "Run scenario reset config");
            Led.HardwareReloadSettings();
            System.ResetConfiguration(true, false);
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla;
        }
    }

    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "resetconfig360",
         AvailableFunc = "IsAvailable"
    )]
    public class FKResetConfig360Scenario : FunctionKeyScenario
    {
        public FKResetConfig360Scenario()
            : base("resetconfig360")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() {1, 2 })
                },

                MinDelay = 5000,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay >= 5000)
            {
                // On Gea, the same keys 0 and 1 pressed singly under 3000 ms page the display in
                // FKOledScenario. This pair needs both keys and 5000 ms, so the two do not
                // overlap.
                if (fkStates[0].State == FKState.beenpressed &&
                    fkStates[1].State == FKState.beenpressed &&
                    FunctionKeyState.KeysBeenPressed == 2)
                {
                    return true;
                }

                if (fkStates[0].State == FKState.pressed && fkStates[1].State == FKState.pressed &&
                    FunctionKeyState.KeysPressed == 2)
                {
                    return true;
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.ResetConfig);
            Display.RefreshMainDetail(Display.GetString("loaddefault"));
            Display.CurrentScreen = BCScreens.Main;
            IonLogger.GetInstance().Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, "Run scenario reset config");
            Led.HardwareReloadSettings();
            System.ResetConfiguration(true, false);
        }

        public static bool IsAvailable()
        {
            // Only Gea, while the other variant is only Ala, so at most one reset scenario is
            // available on a given board.
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeGea;
        }
    }
}
