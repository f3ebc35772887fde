/*
 * Toggles the illuminator when the keys at indexes 1 and 3 (ids 2 and 4) are pressed together for
 * under 3000 ms, while undocked and with exactly two keys counted. Run reads the current activated
 * value of illuminator_1:0 and writes the opposite value back through the system service, keeping
 * the property's name and alternate name. There is no held form, so the toggle happens only after
 * release.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Extension;
using Ion.Framework.Logging;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "flashlight", 
         AvailableFunc = "IsAvailable"
        )]
    public class FKFlashlightScenario : FunctionKeyScenario
    {
        public FKFlashlightScenario() : base("flashlight")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() { 2, 4 })
                },

                MinDelay = 0,
                MaxDelay = 2999
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay < 3000 &&
                fkStates[1].State == FKState.beenpressed && fkStates[3].State == FKState.beenpressed &&
                FunctionKeyState.KeysBeenPressed == 2 && m_Docked == false)
            {
                return true;
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.Flashlight);
            // The property is looked up through the cached ServiceManager on first use, and again
            // on every Run while it is still missing.
            if (m_Flashlight == null)
            {
                m_Flashlight = Service.GetPropertyDescription("illuminator_1:0.activated");
            }
            
            // If the property does not exist, the camera has still been notified above, but no
            // value is written.
            if (m_Flashlight != null)
            {
                // Example: a stored value of false or 0 converts to false, so true is sent; any
                // value converting to true sends false.
                if (!Convert.ToBoolean(m_Flashlight.Value))
                {
                    IonLogger.GetInstance().Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, "Run scenario flashlight on");
                    PropertyDescription pd = new PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), true);
                    System?.SetProperties(new List<PropertyDescription>() { pd });
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, "Run scenario flashlight off");
                    PropertyDescription pd = new PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), false);
                    System?.SetProperties(new List<PropertyDescription>() { pd });
                }
            }
        }
        
        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla && BoardInfoWrapper.GetProductId() != BoardInfoProductId.BoardInfoProductIdAxon3;
        }

        private PropertyDescription m_Flashlight;
    }
}
