/*
 * Toggles the flashlight when the keys at entries 1 and 3 of the key-state list are pressed
 * together briefly on an undocked unit. CanHandle needs both keys released within 3000 ms, with
 * exactly two keys released in total. Run reports the scenario, reads the
 * illuminator_1:0.activated property and writes back its opposite through System.SetProperties.
 * The property description is fetched lazily and cached in m_Flashlight.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "flashlight", AvailableFunc = "IsAvailable")]
    public class FKFlashlightScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Cached description of the illuminator activation property; it remains null and is
        /// retried on each Run until the service returns one.
        /// </summary>
        private PropertyDescription m_Flashlight;

        public FKFlashlightScenario() : base("flashlight")
        {
            m_Description = new FKScenarioDescription { KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 2, 4 }) }, 
                                                        MinDelay = 0, MaxDelay = 2999 };
        }
        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay < 3000 && fkStates[1].State == FKState.beenpressed && fkStates[3].State == FKState.beenpressed &&
                FunctionKeyState.KeysBeenPressed == 2 && !m_Docked)
                return true;

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.Flashlight);

            if (m_Flashlight == null)
                m_Flashlight = Service.GetPropertyDescription("illuminator_1:0.activated");

            // With no property found, Run only reports the scenario and changes nothing.
            if (m_Flashlight != null)
            {
                // Convert.ToBoolean maps a null Value to false, so an unset value counts as off
                // and the light is switched on.
                if (!Convert.ToBoolean(m_Flashlight.Value)) // Flashlight is off
                {
                    IonLogger.GetInstance().Log(TraceModule.BodyCam, TraceLevel.Info, "Run scenario flashlight on");
                    // A new description carrying the same name and alternate name is sent with the
                    // target value, rather than the cached description.
                    PropertyDescription pd = new PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), true);
                    System?.SetProperties(new List<PropertyDescription> { pd });
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.BodyCam, TraceLevel.Info, "Run scenario flashlight off");
                    PropertyDescription pd = new PropertyDescription(new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName), false);
                    System?.SetProperties(new List<PropertyDescription> { pd });
                }
            }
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
