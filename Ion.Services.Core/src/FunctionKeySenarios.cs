/*
 * Defines three body-camera function-key scenarios, each tagged by an attribute carrying its
 * identifier and the name of its static availability check. Each constructor fills m_Description
 * with key groups and a delay window. CanHandle tests the given key states, the delay and the
 * static counters on FunctionKeyState, and Run passes one BCFKScenarios value to BodyCam, doing
 * nothing when BodyCam is null. The docking scenario needs a delay of at least 5000 on slot 0 or 2
 * while docked, and the other two need a delay under 3000 on slot 3 or 5.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenario(Identifier = "dockingmode", AvailableFunc = "IsAvailable")]
    public class FKDockingModeScenario : FunctionKeyScenario
    {
        public FKDockingModeScenario() : base("dockingmode")
        {
            // The window opens at 4999 and has no upper bound, but CanHandle itself requires a
            // delay of 5000 or more.
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>
                {
                    new FKGroup(new List<int> { 1 }), new FKGroup(new List<int> { 3 })
                },
                MinDelay = 4999,
                MaxDelay = Int32.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            // Returns false unless m_Docked is set, whatever the keys or delay.
            if (!m_Docked)
            {
                return false;
            }
            // Example: a delay of 6000 with fkStates[2] beenpressed and KeysBeenPressed equal to 1
            // returns true, while a delay of 4999 falls through to false.
            if (delay >= 5000)
            {
                // Slot 0 or slot 2 in the beenpressed state qualifies, but only when exactly one
                // key has been pressed.
                if (fkStates[0].State == FKState.beenpressed || fkStates[2].State == FKState.beenpressed)
                {
                    if (FunctionKeyState.KeysBeenPressed == 1)
                    {
                        return true;
                    }
                }

                // A key still in the pressed state also qualifies, but only when KeysPressed is
                // exactly 1, so holding a second key at the same time blocks the scenario.
                if (fkStates[0].State == FKState.pressed || fkStates[2].State == FKState.pressed)
                {
                    if (FunctionKeyState.KeysPressed == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        public override void Run(IList<FunctionKeyState> fkStates)
        {
            // The null-conditional call makes Run a no-op when BodyCam is null.
            BodyCam?.OnFKScenario(BCFKScenarios.DockingMode);
        }

        /// <summary>
        /// True on PRILELIX boards with any product id except IONMEX.
        /// </summary>
        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoFieldBoard) == BoardInfoBoardType.BoardInfoFieldBoardTypePRILELIX &&
                !(BoardInfoWrapper.GetProductId() == BoardInfoProductId.BoardInfoProductIdIONMEX);
        }
    }

    [BodyCamFunctionKeyScenario(Identifier = "muteaudio", AvailableFunc = "IsAvailable")]
    public class FKMuteScenario : FunctionKeyScenario
    {
        public FKMuteScenario() : base("muteaudio")
        {
            // Empty key groups and a window from zero to Int32.MaxValue, so the effective limit is
            // the under-3000 test in CanHandle.
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>(),
                MinDelay = 0,
                MaxDelay = Int32.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay < 3000)
            {
                // Example: fkStates[3] beenpressed with KeysBeenPressed equal to 1 returns true at
                // a delay of 2999 and false at 3000.
                if (fkStates[3].State == FKState.beenpressed)
                {
                    if (FunctionKeyState.KeysBeenPressed == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.ToggleMuteAudio);
        }

        public static bool IsAvailable()
        {
            // Both conditions must hold: board type IONHS and the matching OEM id.
            // FKToggleERecordingScenario uses the same check.
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoFieldBoard) == BoardInfoBoardType.BoardInfoFieldBoardTypeIONHS &&
                BoardInfoWrapper.GetOemId() == BoardInfoOemId.BoardInfoOemIdDalleRex;
        }
    }

    [BodyCamFunctionKeyScenario(Identifier = "toggleerecording", AvailableFunc = "IsAvailable")]
    public class FKToggleERecordingScenario : FunctionKeyScenario
    {
        public FKToggleERecordingScenario() : base("toggleerecording")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>(),
                MinDelay = 0,
                MaxDelay = Int32.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay < 3000)
            {
                // Same rule as the mute scenario but on fkStates[5]: a single beenpressed key with
                // a delay under 3000.
                if (fkStates[5].State == FKState.beenpressed)
                {
                    if (FunctionKeyState.KeysBeenPressed == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.ToggleEventRecording);
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoFieldBoard) == BoardInfoBoardType.BoardInfoFieldBoardTypeIONHS &&
                BoardInfoWrapper.GetOemId() == BoardInfoOemId.BoardInfoOemIdDalleRex;
        }
    }
}
