/*
 * Function-key scenario that triggers an event recording on a short press (under 3000 ms) of key 1
 * or key 3 (indices 0 and 2). It applies only when the camera is not docked and privacy mode is
 * off. It stands down whenever the OEM id read in the constructor is IxteRa or talranex.enabled is
 * true, the same condition under which FKRecordingScenario accepts keys 1 and 3. Run reports
 * EventRecording and calls EventRecordingTriggered(false). IsAvailable requires a Gate3SK6UL board
 * that is not an IxvonoS400 and whose main board major version is not 3.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;
using System;
using System.Collections.Generic;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Interfaces;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Scenario for 
    /// transmitting an event
    /// recording an event
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "erecording", AvailableFunc = "IsAvailable")]
    public class FKEventRecordingScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Property description for talranex.enabled, looked up on a CanHandle call while still
        /// null and reused once found.
        /// </summary>
        PropertyDescription m_Talranex_pd;
        /// <summary>
        /// Holds BoardOemUnknown only until the constructor stores the result of GetOemId; it is
        /// not read again afterwards.
        /// </summary>
        readonly BoardInfoOemId m_OemId = BoardInfoOemId.BoardOemUnknown;

        public FKEventRecordingScenario() : base("erecording")
        {
            m_OemId = BoardInfoWrapper.GetOemId();
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>
                {
                    new FKGroup(new List<int>{ 1 }),
                    new FKGroup(new List<int>{ 3 })
                },
                MinDelay = 0,
                MaxDelay = 2999
            };
        }

        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            if (BodyCam?.IsPrivacyModeEnabled ?? false)
                return false;
            
            if (m_Talranex_pd == null)
                m_Talranex_pd = ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");

            // With the IxteRa OEM or talranex enabled, keys 1 and 3 go to continuous recording
            // instead, so this scenario stands down.
            if (m_OemId == BoardInfoOemId.BoardOemIxteRa ||
                (m_Talranex_pd != null && Convert.ToBoolean(m_Talranex_pd.Value) == true))
            {
                return false;
            }

            // Example: delay 1200, fkStates[2] Pressed, KeysBeenPressed 1 and undocked returns
            // true. A delay of 3000 or more falls through to false, and two keys together fail the
            // count.
            if (delay < 3000)
            {
                if (fkStates[0].State == FKState.Pressed ||
                    fkStates[2].State == FKState.Pressed)
                {
                    if (FunctionKeyState.KeysBeenPressed == 1 && !m_Docked)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.EventRecording);
            BodyCam?.EventRecordingTriggered(false);
        }

        /// <summary>
        /// Method to found out, this scenario available or not
        /// </summary>
        /// <returns></returns>
        public static bool IsAvailable()
        {
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
            if (boardType == BoardInfoBoardType.BoardTypeGate3SK6UL &&
                BoardInfoWrapper.GetProductId() != BoardInfoProductId.IxvonoS400)
            {
                BoardInfoBoardVersion boardVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.MainBoard);
                // Only major version 3 is excluded; any other major version, lower or higher, is
                // accepted.
                if (boardVersion.Major == 3)
                    return false;
                else
                    return true;
            }

            return false;
        }
    }
}
