/*
 * Handles short presses, with a delay under 3000, that toggle the OLED display. Run notifies the
 * BodyCam service, then wakes the display onto the main screen if it is off, or steps to the next
 * screen if it is on. CanHandle picks which single key counts by board type, dock state, product
 * and board major version; any other board returns false. The board type used by CanHandle is read
 * once per instance from the DEFAULT board, while IsAvailable reads the INTERNAL board on every
 * call.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(Identifier = "oled", AvailableFunc = "IsAvailable")]
    public class FKOledScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Read at construction, so CanHandle keeps using the board type seen when the instance was
        /// created.
        /// </summary>
        private readonly BoardInfoBoardType m_Board = BoardInfoWrapper.GetBoardType(BoardInfoBoard.DEFAULT);

        public FKOledScenario()
            : base("oled")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new System.Collections.Generic.List<FKGroup>
                {
                    new FKGroup(new System.Collections.Generic.List<int>{6}),
                },
                MinDelay = 0,
                MaxDelay = 2999
            };
        }

        public override bool CanHandle(System.Collections.Generic.IList<FunctionKeyState> fkStates, double delay)
        {
            // Every accepted case requires the been-pressed count to be exactly one, so chorded
            // presses never toggle the screen.
            if (delay < 3000)
            {
                if (m_Board == BoardInfoBoardType.BOARD_IONX)
                {
                    // When docked, a key at index 0, 2 or 5 toggles the screen; when undocked,
                    // only index 5 does.
                    if (m_Docked)
                    {
                        if ((fkStates[0].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                            || (fkStates[2].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                            || (fkStates[5].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                            )
                        {
                            return true;
                        }
                    }
                    else if ((fkStates[5].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1))
                    {
                        return true;
                    }
                }
                else if (m_Board == BoardInfoBoardType.BOARD_IONME)
                {
                    // Non-WARRIOR IONME boards split on major version: below 3, keys at index 0 or
                    // 1 match; from 3 upward, the key at index 3 matches. Example: version 2
                    // enters only the first block, and version 3 enters only the second. WARRIOR
                    // products never match.
                    if (BoardInfoWrapper.GetProductId() != BoardInfoProductId.WARRIOR)
                    {
                        var version = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.INTERNAL).Major;

                        if (version < 3)
                        {
                            if ((fkStates[0].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                                || (fkStates[1].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1))
                            {
                                return true;
                            }
                        }
                    }

                    if (BoardInfoWrapper.GetProductId() != BoardInfoProductId.WARRIOR)
                    {
                        var version = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.INTERNAL).Major;

                        if (version >= 3)
                        {
                            if (fkStates[3].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public override void Run(System.Collections.Generic.IList<FunctionKeyState> fkStates)
        {
            // The notification goes out before the display changes, and it is skipped if no
            // BodyCam service is resolved.
            BodyCam?.OnFKScenario(BCFKScenarios.Oled);

            //Toggle Oled screen
            if (Display.IsDisplayOn)
            {
                IonLogger.GetInstance().Log(TraceModule.IONSERVICES, TraceLevel.DEBUG,
                    $"Run scenario scroll display screen");
                //Oled is on, swap screen
                Display.CurrentScreen = Display.NextScreen;
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.IONSERVICES, TraceLevel.DEBUG,
                    $"Run scenario light on display screen");
                // When the display is off, a press only wakes it onto Main and does not advance
                // screens; the screen information is refreshed before Main is selected.
                BodyCam?.RefreshDisplayScreenInformation();
                Display.CurrentScreen = BCScreens.Main;
            }
        }

        public static bool IsAvailable()
        {
            // IONX boards qualify only below major version 3, and IONME boards qualify unless the
            // product is WARRIOR; every other board type returns false. Example: an IONX board at
            // major version 3 returns false.
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.INTERNAL) == BoardInfoBoardType.BOARD_IONX)
            {
                var VERSION = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.INTERNAL).Major;
                if (VERSION < 3)
                {
                    return true;
                }
                return false;
            }
            else if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.INTERNAL) == BoardInfoBoardType.BOARD_IONME)
            {
                if (BoardInfoWrapper.GetProductId() != BoardInfoProductId.WARRIOR)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}
