/*
 * Starts and stops continuous recording from the function keys, and can start it at boot.
 * CanHandle picks the watched keys from the OEM id and the talranex.enabled property: entries 0, 2
 * and 4 of the key-state list on ALRANO or talranex-enabled units, otherwise entry 4 only. A
 * release under 3000 ms reports the start scenario, a hold or release of 4000 ms or more reports
 * the stop scenario, and delays from 3000 to 3999 ms match nothing. Run then works out from the
 * key states whether the press was long and passes that to ContinuousRecordingTriggered.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "crecording", AvailableFunc = "IsAvailable")]
    public class FKRecordingScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Cached talranex.enabled description, retried on each call while it is null.
        /// </summary>
        PropertyDescription m_Talranex_pd;
        readonly BoardInfoOemId m_OemId = BoardInfoOemId.Unknown;

        public FKRecordingScenario() : base("crecording")
        {
            m_OemId = BoardInfoWrapper.GetOemId();

            m_Description = new FKScenarioDescription { KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 5 }), 
                                                                                          new FKGroup(new List<int> { 1 }),
                                                                                          new FKGroup(new List<int> { 3 }) }, 
                                                       MinDelay = 0, MaxDelay = int.MaxValue};
        }
        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            // Privacy mode blocks every match; a null BodyCam counts as privacy mode off.
            if (BodyCam?.IsPrivacyModeEnabled ?? false)
                return false;

            if (m_Talranex_pd == null)
                m_Talranex_pd = ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");

            // ALRANO or talranex-enabled units: keys 1, 3 and 5 all control continuous
            // recording. Otherwise only key 5 does.
            if (m_OemId == BoardInfoOemId.ALRANO || (m_Talranex_pd != null && Convert.ToBoolean(m_Talranex_pd.Value)))
            {
                // The long-press branch tests the Docked property, while the short-press branch
                // tests the m_Docked field.
                if (delay >= 4000 && !Docked)
                {
                    if (fkStates[4].State == FKState.beenpressed ||
                        fkStates[0].State == FKState.beenpressed ||
                        fkStates[2].State == FKState.beenpressed)
                    {
                        // CanHandle itself reports the stop scenario here, before Run, so each
                        // matching call reports it again.
                        if (FunctionKeyState.KeysBeenPressed == 1)
                        {
                            BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecordingStop);
                            return true;
                        }
                    }
                    
                    // While a watched key is still held at 4000 ms or more, the call matches
                    // without reporting, so handling does not wait for release.
                    if (fkStates[4].State == FKState.pressed ||
                        fkStates[0].State == FKState.pressed ||
                        fkStates[2].State == FKState.pressed)
                    {
                        if (FunctionKeyState.KeysPressed == 1)
                            return true;
                    }
                }
                else if (delay < 3000 && !m_Docked)
                {
                    // A short release of any one watched key reports the start scenario from
                    // within CanHandle.
                    if ((fkStates[4].State == FKState.beenpressed ||
                        fkStates[0].State == FKState.beenpressed ||
                        fkStates[2].State == FKState.beenpressed) && FunctionKeyState.KeysBeenPressed == 1)
                    {
                        BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecording);
                        return true;
                    }
                }                
            }
            else
            {
                // Same delay rules as above, but only entry 4 is watched.
                if (delay >= 4000 && !m_Docked)
                {
                    if (fkStates[4].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                    {
                        BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecordingStop);
                        return true;
                    }

                    if (fkStates[4].State == FKState.pressed && FunctionKeyState.KeysPressed == 1)
                        return true;
                }
                else if (delay < 3000 && !m_Docked)
                {
                    if (fkStates[4].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                    {
                        BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecording);
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            bool isReleased = false, reboot = false;
            // A long press is judged from the longest Delay among released keys; with none
            // released, DefaultIfEmpty gives 0 and the result is false. Example: entry 4 released
            // after 4500 ms gives true.
            isReleased = fkStates.Where(x => x.State == FKState.beenpressed).Select(x => x.Delay).DefaultIfEmpty(0).Max() >= 4000;
            if (!isReleased)
                reboot = fkStates[0].State != FKState.beenpressed && fkStates[2].State != FKState.beenpressed && !isReleased;

            BodyCam?.ContinuousRecordingTriggered(isReleased, reboot);
        }

        public void StartRecordingOnBootup()
        {
            // Takes the same start path as a short key press, but without any key states.
            BodyCam?.OnFKScenario(BCFKScenarios.ContinuousRecording);
            BodyCam?.ContinuousRecordingTriggered(false, false);
        }

        public static bool IsAvailable()
        {
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main);
            if (type == BoardInfoBoardType.X13BoardType && BoardInfoWrapper.GetProductId() != BoardInfoProductId.X13WithIlluminator)
                return true;
            return false;
        }
    }
}
