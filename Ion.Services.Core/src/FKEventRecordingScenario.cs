/*
 * Triggers an event recording on a short single press of the key at index 0 or 2 (ids 1 and 3),
 * under 3000 ms and only while undocked. It yields to continuous recording: FKRecordingScenario
 * claims the same keys when the OEM is Test2 or the talranex property is true. This class declines
 * in exactly those cases, reading the same property the same way.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Extension;
using Ion.Framework.Core;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "erecording",
         AvailableFunc = "IsAvailable"
    )]
    public class FKEventRecordingScenario : FunctionKeyScenario
    {
        public FKEventRecordingScenario()
            : base("erecording")
        {
            m_OemId = BoardInfoWrapper.GetOemId();
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() {1}),
                    new FKGroup(new List<int>() {3})
                },

                MinDelay = 0,
                MaxDelay = 2999
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (BodyCam?.IsPrivacyModeEnabled == true)
            {
                return false;
            }

            // The talranex property is looked up once. If it exists and is true, or on the Test2
            // OEM, these keys belong to continuous recording instead, so this scenario steps
            // aside.
            if (m_Talranex_pd == null)
            {
                // A missing property leaves the field null, so the lookup is repeated on every
                // call until it succeeds.
                m_Talranex_pd = ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");
            }

            if (m_OemId == BoardInfoOemId.BoardInfoOemIdTest2 || (m_Talranex_pd != null && Convert.ToBoolean(m_Talranex_pd.Value)))
            {
                return false;
            }

            if (delay < 3000)
            {
                if (fkStates[0].State == FKState.beenpressed ||
                    fkStates[2].State == FKState.beenpressed)
                {
                    // Exactly one key must be counted, so releasing the keys at index 0 and 2
                    // together does not trigger.
                    if (FunctionKeyState.KeysBeenPressed == 1 && m_Docked == false)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.EventRecording);
            BodyCam?.EventRecordingTriggered(false);
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla && BoardInfoWrapper.GetProductId() != BoardInfoProductId.BoardInfoProductIdAxon3;
        }

        private PropertyDescription m_Talranex_pd;

        /// <summary>
        /// Set once in the constructor, so the initializer value is replaced before any call can
        /// read it.
        /// </summary>
        private readonly BoardInfoOemId m_OemId = BoardInfoOemId.BoardInfoOemIdNone;
    }
}
