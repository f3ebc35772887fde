/*
 * Function-key scenario that flips the illuminator_1:0.activated property when keys 2 and 4
 * (indices 1 and 3) are both pressed within 3000 ms while undocked. CanHandle checks only the
 * delay, the state of the pair, a KeysBeenPressed count of 2 and m_Docked, and does not consult
 * privacy mode. Run looks the property up lazily, reads its current value and writes back the
 * opposite through System.SetProperties, logging which way it switched. IsAvailable requires a
 * Gate3SK6UL board that is not an IxvonoS400.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using System;
using System.Collections.Generic;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Scenario for toggling the flashlight
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "flashlight", AvailableFunc = "IsAvailable")]
    public class FKFlashlightScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Property description for the flashlight's activation flag, fetched on the first Run and
        /// retried while the lookup returns null. Its Value is what Run reads to choose the new
        /// state.
        /// </summary>
        private PropertyDescription m_Flashlight;

        public FKFlashlightScenario() : base("flashlight")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 2, 4 }) },
                MinDelay = 0,
                MaxDelay = 2999
            };
        }
        
        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            // Example: delay 800, fkStates[1] and fkStates[3] Pressed, KeysBeenPressed 2 and
            // undocked returns true. No release case is checked, so only the pressed pair matches.
            if (delay < 3000)
            {
                if (fkStates[1].State == FKState.Pressed &&
                    fkStates[3].State == FKState.Pressed &&
                    FunctionKeyState.KeysBeenPressed == 2 && !m_Docked)
                {
                    return true;
                }
            }

            return false;
        }

        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Flashlight);
            if (m_Flashlight == null)
                m_Flashlight = Service.GetPropertyDescription("illuminator_1:0.activated");

            if (m_Flashlight != null)
            {
                PropertyDescription pd;
                // Convert.ToBoolean decides the direction. A false or null Value turns the light
                // on, and true turns it off.
                if (!Convert.ToBoolean(m_Flashlight.Value))
                {
                    IonLogger.GetInstance().Log(TraceModule.kTraceFunctionKey, TraceLevel.kTraceInfo,
                        "Run scenario flashlight on");
                    // A new PropertyDescription carries the same name and alternate name with the
                    // new value and is sent as a one-item list. When System is null, nothing is
                    // written.
                    pd = new PropertyDescription(
                        new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), true);
                    System?.SetProperties(new List<PropertyDescription>
                    {
                        pd
                    });
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.kTraceFunctionKey, TraceLevel.kTraceInfo,
                        "Run scenario flashlight off");
                    pd = new PropertyDescription(
                        new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), false);
                    System?.SetProperties(new List<PropertyDescription>
                    {
                        pd
                    });
                }
            }
        }

        /// <summary>
        /// Method to found out, this scenario available or not
        /// </summary>
        /// <returns></returns>
        public static bool IsAvailable()
        {
            // Needs a Gate3SK6UL board that is not a IxvonoS400.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
            if (boardType == BoardInfoBoardType.BoardTypeGate3SK6UL &&
                BoardInfoWrapper.GetProductId() != BoardInfoProductId.IxvonoS400)
            {
                return true;
            }

            return false;
        }
    }
}
