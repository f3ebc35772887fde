/*
 * Function-key scenario that reports FakeEventAndApnQrCode when keys 2 and 4 (indices 1 and 3) are
 * held together for longer than 5000 ms, unless privacy mode is on. CanHandle accepts the held
 * pair with two keys having been pressed, or both keys up with KeysPressed 2. Run only forwards
 * the scenario to BodyCam. IsAvailable allows any Gate3SK6UL main board, IxvonoS400 included.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;
using System.Collections.Generic;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Scenario for the APN QR code reader
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "apnqrreader", AvailableFunc = "IsAvailable")]
    public class FKEventApnQrCode : FunctionKeyScenario
    {
        public FKEventApnQrCode() : base("apnqrreader")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>
                {
                    new FKGroup(new List<int>{ 2, 4 })
                },
                MinDelay = 4999,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            // A null BodyCam is treated as privacy mode off, so the key checks still run.
            if (BodyCam?.IsPrivacyModeEnabled ?? false)
                return false;

            // This test is strictly greater than 5000, unlike the >= 5000 used by the other
            // long-press scenarios here. A delay of exactly 5000 is rejected.
            if (delay > 5000)
            {
                if (fkStates[1].State == FKState.Pressed &&
                    fkStates[3].State == FKState.Pressed &&
                    FunctionKeyState.KeysBeenPressed == 2)
                {
                    return true;
                }
                else if (fkStates[1].State == FKState.NotPressed &&
                         fkStates[3].State == FKState.NotPressed &&
                         FunctionKeyState.KeysPressed == 2)
                {
                    return true;
                }
            }

            return false;
        }

        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.FakeEventAndApnQrCode);
        }

        /// <summary>
        /// Method to found out, this scenario available or not
        /// </summary>
        /// <returns></returns>
        public static bool IsAvailable()
        {
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
            if (boardType == BoardInfoBoardType.BoardTypeGate3SK6UL)
                return true;

            return false;
        }
    }
}
