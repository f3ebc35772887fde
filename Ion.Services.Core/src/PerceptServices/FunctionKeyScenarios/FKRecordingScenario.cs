/*
 * Function-key scenario for recording. A press under 3000 ms asks for a single recording, and a
 * hold of 4000 ms or more switches to continuous recording. When it accepts a press, CanHandle
 * itself calls BodyCam.OnFKScenario with ContinousRecording or ContinuousRecordingSingle, so these
 * notifications happen during matching. The KeysPressed match returns true without one. Run then
 * works out continuous mode and whether to start recording from the key states it receives.
 * Privacy mode refuses every case.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework.Service;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Interfaces;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Scenario for 
    /// Start recording of continuous video when a key is held
    /// Start a single recording when a key is pressed shortly
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "crecording", AvailableFunc = "IsAvailable")]
    public class FKRecordingScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Property description for talranex.enabled, looked up during CanHandle while still null.
        /// When true, it widens the accepted keys in the same way as the IxteRa OEM id.
        /// </summary>
        PropertyDescription m_Talranex_pd;
        readonly BoardInfoOemId m_OemId = BoardInfoOemId.BoardOemUnknown;

        /// <summary>
        /// Key 5 always counts; keys 1 and 3 count only in the OEM/talranex branch below. A delay
        /// from 3000 to 3999 ms matches nothing.
        /// </summary>
        public FKRecordingScenario() : base("crecording")
        {
            m_OemId = BoardInfoWrapper.GetOemId();
            // The window runs from 0 to int.MaxValue so that both the short-press and the
            // long-hold cases reach CanHandle, which splits them by delay.
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>
                {
                    new FKGroup(new List<int>{ 5 }),
                    new FKGroup(new List<int>{ 1 }),
                    new FKGroup(new List<int>{ 3 })
                },
                MinDelay = 0,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            if (BodyCam?.IsPrivacyModeEnabled ?? false)
                return false;
            
            if (m_Talranex_pd == null)
                m_Talranex_pd = ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");

            if (m_OemId == BoardInfoOemId.BoardOemIxteRa ||
                (m_Talranex_pd != null && Convert.ToBoolean(m_Talranex_pd.Value) == true))
            {
                if (delay >= 4000)
                {
                    if (!Docked)
                    {
                        // Example: delay 4200, fkStates[4] Pressed, KeysBeenPressed 1 sends
                        // ContinousRecording and returns true while the key is still held. The
                        // same press on fkStates[0] or fkStates[2] also matches in this branch.
                        if (fkStates[4].State == FKState.Pressed ||
                            fkStates[0].State == FKState.Pressed ||
                            fkStates[2].State == FKState.Pressed)
                        {
                            if (FunctionKeyState.KeysBeenPressed == 1)
                            {
                                BodyCam?.OnFKScenario(PerceptFKScenarios.ContinousRecording);
                                return true;
                            }
                        }

                        // Any of the three keys being up satisfies this condition, so KeysPressed
                        // == 1 decides. This match sends no OnFKScenario notification.
                        if (fkStates[4].State == FKState.NotPressed ||
                            fkStates[0].State == FKState.NotPressed ||
                            fkStates[2].State == FKState.NotPressed)
                        {
                            if (FunctionKeyState.KeysPressed == 1)
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (delay < 3000)
                {
                    // Any of the three keys down, with exactly one key pressed so far, counts as
                    // the single-recording press.
                    if (!m_Docked &&
                        (fkStates[4].State == FKState.Pressed ||
                         fkStates[0].State == FKState.Pressed ||
                         fkStates[2].State == FKState.Pressed) &&
                        FunctionKeyState.KeysBeenPressed == 1)
                    {
                        BodyCam?.OnFKScenario(PerceptFKScenarios.ContinuousRecordingSingle);

                        return true;
                    }
                }
            }
            else
            {
                // Without the IxteRa or talranex condition, only fkStates[4] is consulted. The
                // second case needs it not pressed with KeysPressed 1.
                if (delay >= 4000)
                {
                    if (!m_Docked)
                    {
                        if (fkStates[4].State == FKState.Pressed &&
                            FunctionKeyState.KeysBeenPressed == 1)
                        {
                            BodyCam?.OnFKScenario(PerceptFKScenarios.ContinousRecording);
                            return true;
                        }
                        else if (fkStates[4].State == FKState.NotPressed &&
                                 FunctionKeyState.KeysPressed == 1)
                        {
                            return true;
                        }
                    }
                }
                else if (delay < 3000)
                {
                    if (!m_Docked && (fkStates[4].State == FKState.Pressed &&
                                      FunctionKeyState.KeysBeenPressed == 1))
                    {
                        BodyCam?.OnFKScenario(PerceptFKScenarios.ContinuousRecordingSingle);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Starts continuous recording mode when a pressed key was held for at least 4 seconds,
        /// otherwise triggers a recording
        /// </summary>
        /// <param name="fkStates"></param>
        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            bool continuousRecordingMode = false;

            // Takes the largest Delay among keys in the Pressed state. DefaultIfEmpty supplies the
            // type's default value when none is pressed, so Max does not throw on an empty
            // sequence. Example: pressed delays 1200 and 4100 give 4100, which turns continuous
            // mode on.
            if (fkStates.Where(x => x.State == FKState.Pressed).Select(x => x.Delay).DefaultIfEmpty().Max() >= 4000)
                continuousRecordingMode = true;

            // This is true only when fkStates[0] and fkStates[2] are both not pressed and
            // continuous mode is off. For example, a short key 5 press gives true, but any state
            // with key 1 or key 3 still Pressed gives false.
            bool startRecording = (fkStates[0].State != FKState.Pressed && fkStates[2].State != FKState.Pressed && !continuousRecordingMode);

            BodyCam?.ContinuousRecordingTriggered(continuousRecordingMode, startRecording);
        }

        /// <summary>
        /// Sends the same notification as a short-press match and calls
        /// ContinuousRecordingTriggered(false, false), without checking privacy, docking or key
        /// states.
        /// </summary>
        public void StartRecordingOnBootup()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.ContinuousRecordingSingle);
            BodyCam?.ContinuousRecordingTriggered(false, false);
        }
        
        /// <summary>
        /// Method to found out, this scenario available or not
        /// </summary>
        /// <returns></returns>
        public static bool IsAvailable()
        {
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
            if (boardType == BoardInfoBoardType.BoardTypeGate3SK6UL && BoardInfoWrapper.GetProductId() != BoardInfoProductId.IxvonoS400)
               return true;

            return false;
        }
    }
}
