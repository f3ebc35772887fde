/*
 * Drives continuous recording from single-key presses. CanHandle chooses the key set from the OEM
 * id and the talranex property. It matches short releases under 3000 ms as a start, and releases
 * or holds of 4000 ms or more as a stop. On a release match it notifies the camera itself, with
 * ContinuousRecording or ContinuousRecordingStop. Run then derives hold-to-stop and silent mode
 * from the released keys' delays and indexes. StartRecordingOnBootup starts recording directly,
 * without any of the CanHandle checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.CSharpUtils;
using Ion.Framework.Extension;
using Ion.Framework.Logging;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
    /// <summary>
    /// Key index 4 starts recording on a short press under 3000 ms and stops it on a hold of 4000
    /// ms or more. On Test2 OEM or with talranex enabled, key indexes 0 and 2 act the same way.
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "crecording",
         AvailableFunc = "IsAvailable"
    )]
    public class FKRecordingScenario : FunctionKeyScenario
    {
        public FKRecordingScenario()
            : base("crecording")
        {
            m_OemId = BoardInfoWrapper.GetOemId();
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() { 5 }),
                    new FKGroup(new List<int>() { 1 }),
                    new FKGroup(new List<int>() { 3 })
                },

                MinDelay = 0,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (BodyCam?.IsPrivacyModeEnabled == true)
            {
                return false;
            }

            // A missing talranex property leaves the field null, and it is looked up again on the
            // next call.
            if (m_Talranex_pd == null)
            {
                m_Talranex_pd = ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");
            }

            if (m_OemId == BoardInfoOemId.BoardInfoOemIdTest2 || (m_Talranex_pd != null && Convert.ToBoolean(m_Talranex_pd.Value)))
            {
                // Docked is the base property over m_Docked, so this is the same flag the
                // short-press branch reads. Delays from 3000 to 3999 ms match neither branch.
                if (delay >= 4000 && Docked == false)
                {
                    if (fkStates[4].State == FKState.beenpressed ||
                        fkStates[0].State == FKState.beenpressed ||
                        fkStates[2].State == FKState.beenpressed)
                    {
                        if (FunctionKeyState.KeysBeenPressed == 1)
                        {
                            BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecordingStop);
                            return true;
                        }
                    }

                    // A hold past 4000 ms with a single key down is claimed before release,
                    // without the stop notification that the release form sends.
                    if (fkStates[4].State == FKState.pressed ||
                        fkStates[0].State == FKState.pressed ||
                        fkStates[2].State == FKState.pressed)

                    {
                        if (FunctionKeyState.KeysPressed == 1)
                        {
                            return true;
                        }
                    }
                }
                else if (delay < 3000 && m_Docked == false)
                {
                    if (fkStates[4].State == FKState.beenpressed ||
                        fkStates[0].State == FKState.beenpressed ||
                        fkStates[2].State == FKState.beenpressed)
                    {
                        if (FunctionKeyState.KeysBeenPressed == 1)
                        {
                            BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecording);
                            return true;
                        }
                    }
                }
            }
            else
            {
                // Without talranex or Test2, only index 4 (id 5) is considered, and indexes 0 and
                // 2 are left to the event recording scenario.
                if (delay >= 4000 && m_Docked == false)
                {
                    if (fkStates[4].State == FKState.beenpressed)
                    {
                        if (FunctionKeyState.KeysBeenPressed == 1)
                        {
                            BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecordingStop);
                            return true;
                        }
                    }

                    if (fkStates[4].State == FKState.pressed)
                    {
						if (FunctionKeyState.KeysPressed == 1)
                        {
                            return true;
                        }
                    }
                }
                else if (delay < 3000 && m_Docked == false)
                {
                    if (fkStates[4].State == FKState.beenpressed)
                    {
                        if (FunctionKeyState.KeysBeenPressed == 1)
                        {
                            BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecording);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            var holdToStop = false;
            // Takes the longest delay among released keys; with none released, DefaultIfEmpty
            // supplies 0, so holdToStop is false. Example: index 4 released after 4500 ms gives
            // true, and after 1200 ms gives false.
            holdToStop = (fkStates.Where(x => x.State == FKState.beenpressed).Select(x => x.Delay)
                .DefaultIfEmpty(0).Max() >= 4000);
            // Silent only for a short press that did not come from index 0 or 2. Example: index 4
            // released after 1200 ms gives silent true, and index 0 released after 800 ms gives
            // false. Any hold to stop gives false.
            var silentMode = fkStates[0].State != FKState.beenpressed && fkStates[2].State != FKState.beenpressed
                && holdToStop == false;
            BodyCam?.ContinuousRecordingTriggered(holdToStop, silentMode);
        }

        public void StartRecordingOnBootup()
        {
            // Notifies and triggers a start with both flags false, whatever the privacy mode or
            // docking state.
            BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecording);
            BodyCam?.ContinuousRecordingTriggered(false, false);
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla && BoardInfoWrapper.GetProductId() != BoardInfoProductId.BoardInfoProductIdAxon3;
        }

        private PropertyDescription m_Talranex_pd;

        /// <summary>
        /// Set in the constructor, so the initializer value never reaches CanHandle.
        /// </summary>
        private readonly BoardInfoOemId m_OemId = BoardInfoOemId.BoardInfoOemIdNone;
    }
}
