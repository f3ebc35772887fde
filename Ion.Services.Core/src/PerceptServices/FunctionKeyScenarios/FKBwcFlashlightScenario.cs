/*
 * Toggles the illuminator on a short tap of exactly RecordStopButton plus Back while undocked, on
 * body cameras other than the Nano. Run reads the current illuminator_1:0.activated value, inverts
 * it and writes the inverted value back through the system service.
 */
using System;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcFlashlightScenario.IsAvailable))]
    public class FKBwcFlashlightScenario : FunctionKeyScenario
    {
        private PropertyDescription m_Flashlight;

        #region Public members
        #region Constructors

        public FKBwcFlashlightScenario()
            : base("flashlight")
        {
            Triggers =
            [
                new()
                {
                    // The match counts only while less than 3000 ms have passed since both keys
                    // were fully pressed. Holding the same pair for 5000 ms or more belongs to the
                    // APN QR scenario instead.
                    Keys = [ (int)PerceptKeys.RecordStopButton, (int)PerceptKeys.Back ],
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 0,
                    MaxDelay = 3000, // Click and quick release
                    IsAllowedFunc = () => !Docked
                }
            ];
        }

        #endregion

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Flashlight);

            // The lookup result is cached. If the property is not found, this run toggles nothing,
            // and the lookup is tried again on the next run.
            m_Flashlight ??= Service.GetPropertyDescription("illuminator_1:0.activated");

            if (m_Flashlight != null)
            {
                // For example, a current value of true gives turnOn false, which switches the
                // light off.
                var turnOn = !Convert.ToBoolean(m_Flashlight.Value);

                IonLogger.GetInstance().Log(TraceModule.TMIONSRVC, TraceLevel.DEBUGDETAIL, $"Run scenario flashlight {(turnOn ? "on" : "off")}");

                // Builds a new description with the same name and alternate name that carries the
                // new value. The cached description is not written to.
                var prop = new PropertyDescription(
                    new PropertyName(m_Flashlight.Name, m_Flashlight.AlternateName),
                    turnOn);

                // If the system service is missing, the log line has already been written but no
                // change is applied.
                System?.SetProperties([prop]);
            }
        }
        #endregion

        public static bool IsAvailable()
            => BoardInfoWrapper.IsBodycam() &&
               BoardInfoWrapper.GetProductId() != BoardInfoProductId.BodyCamNano;
    }
}
