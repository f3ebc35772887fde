/*
 * Starts an event recording on a short single press of either key at entries 0 or 2 of the
 * key-state list. It declines when privacy mode is on, when the unit is docked, or when the OEM id
 * or the talranex.enabled property hands those keys to continuous recording. The OEM id is read
 * once at construction, while the property is looked up lazily and cached. Run reports the
 * scenario and triggers the event recording with false.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "erecording", AvailableFunc = "IsAvailable")]
    public class FKEventRecordingScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Cached property description; it stays null and is looked up again on each call if the
        /// service returns none.
        /// </summary>
        PropertyDescription m_Talranex_pd;
        readonly BoardInfoOemId m_OemId = BoardInfoOemId.Unknown;

        public FKEventRecordingScenario() : base("erecording")
        {
            // Read once at construction, so a later change of OEM id is not seen.
            m_OemId = BoardInfoWrapper.GetOemId();
            m_Description = new FKScenarioDescription { KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 1 }),
                                                                                          new FKGroup(new List<int> { 3 }) },
                                                        MinDelay = 0, MaxDelay = 2999 };
        }
        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            // A missing BodyCam counts as privacy mode off, so this check does not block.
            if (BodyCam?.IsPrivacyModeEnabled ?? false)
                return false;

            if (m_Talranex_pd == null)
                m_Talranex_pd = ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");

            // For ALRANO units, or when talranex is enabled, short presses of keys 1 and 3 are
            // handled by the continuous recording scenario instead, so this one must decline.
            if (m_OemId == BoardInfoOemId.ALRANO || (m_Talranex_pd != null && Convert.ToBoolean(m_Talranex_pd.Value)))
            {
                return false;
            }

            // Only releases under 3000 ms match; 3000 ms or more leaves the press to other
            // scenarios.
            if (delay < 3000)
            {
                if (fkStates[0].State == FKState.beenpressed || fkStates[2].State == FKState.beenpressed)
                {
                    // Exactly one key must be released: releasing both entries 0 and 2 together
                    // gives a count of two and fails.
                    if (FunctionKeyState.KeysBeenPressed == 1 && !m_Docked)
                        return true;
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
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main);
            // Excludes the illuminator variant and main boards of major version 3.
            if ((type == BoardInfoBoardType.X13BoardType && BoardInfoWrapper.GetProductId() != BoardInfoProductId.X13WithIlluminator) &&
                 BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Main).Major != 3)
                return true;
            return false;
        }
    }
}
