/*
 * Tracks one function key by reading its inputpin_{Id}:0.state property. "on" makes it pressed,
 * and a later other value makes it beenpressed, which lasts until ResetState. JustPressed is true
 * only on the poll that moves into pressed, and a missing property is looked up again on each
 * update.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils {
    public class FunctionKeyState {
        private PropertyDescription m_InputPinState;

        public FunctionKeyState(int id) {
            // The property may not exist yet; UpdateState retries the lookup while it is null.
            m_InputPinState = ServiceManager.GetInstance().GetPropertyDescription($"inputpin_{id}:0.state");
            Id = id;
        }

        public FKState State { get; set; }
        public int Id { get; set; }
        public bool JustPressed { get; private set; }

        public void UpdateState() {
            if (m_InputPinState == null)
                m_InputPinState = ServiceManager.GetInstance().GetPropertyDescription($"inputpin_{Id}:0.state");
            if (m_InputPinState != null) {
                var val = System.Convert.ToString(m_InputPinState.Value);
                // Any value other than the string "on", null included, counts as released.
                if (val == "on") {
                    if (State != FKState.pressed) JustPressed = true;
                    else JustPressed = false;
                    State = FKState.pressed;
                    return;
                }

                JustPressed = false;
                // A key that was never pressed stays notpressed.
                if (State == FKState.pressed) {
                    State = FKState.beenpressed;
                }
            }
        }
        public void ResetState() { State = FKState.notpressed; JustPressed = false; }
        /// <summary>
        /// Called after IoRemap changes Id, so the key reads its new pin's property.
        /// </summary>
        public void ResetPin() { m_InputPinState = ServiceManager.GetInstance().GetPropertyDescription($"inputpin_{Id}:0.state"); }
    }
}
