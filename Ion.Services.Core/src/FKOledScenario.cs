/*
 * Wakes or pages the status display on a short single key press. When the display is on, Run
 * advances to the next screen. When it is off, Run refreshes the camera's screen data and shows
 * the main screen. Which keys count depends on whether the camera is docked and on the board type.
 * That type is read once in the constructor from BoardInfoBoardVar, not from the mainboard that
 * IsAvailable checks.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "oled",
         AvailableFunc = "IsAvailable"
    )]
    public class FKOledScenario : FunctionKeyScenario
    {
        public FKOledScenario()
            : base("oled")
        {
            m_Board = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardVar);
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() { 6 })
                },

                MinDelay = 0,
                MaxDelay = 2999
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay < 3000)
            {
                // On Ala while docked, indexes 0, 2 and 5 all page the display; undocked, only
                // index 5 does. The event recording scenario needs to be undocked, so indexes 0
                // and 2 are free here while docked.
                if (m_Board == BoardInfoBoardType.BoardInfoBoardTypeAla)
                {
                    if (m_Docked)
                    {
                        if ((fkStates[0].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1) ||
                            (fkStates[2].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1) ||
                            (fkStates[5].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (fkStates[5].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                        {
                            return true;
                        }
                    }
                }
                else if (m_Board == BoardInfoBoardType.BoardInfoBoardTypeGea)
                {
                    // On Gea, index 0 or 1 works whatever the docking state. Each needs exactly
                    // one key counted, so pressing both together does not match.
                    if (fkStates[0].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1 ||
                        fkStates[1].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.Oled);
            if (Display.IsDisplayOn)
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, "Run scenario scroll display screen");
                Display.CurrentScreen = Display.NextScreen;
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, "Run scenario light on display screen");
                // The refresh runs before the screen is set, so the main screen is shown with
                // current information.
                BodyCam?.RefreshDisplayScreenInformation();
                Display.CurrentScreen = BCScreens.Main;
            }
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla ||
                   BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeGea;
        }

        /// <summary>
        /// Set once in the constructor. Any board type other than Ala or Gea makes CanHandle
        /// decline every input.
        /// </summary>
        private readonly BoardInfoBoardType m_Board;
    }
}
