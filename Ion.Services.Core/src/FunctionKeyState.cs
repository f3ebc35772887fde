/*
 * Tracks one function key by polling an input-pin property built from its id and turning the value
 * into a notpressed, pressed, beenpressed sequence. UpdateState is the poller: entering pressed
 * plays a button haptic and bumps a static counter, and release records Delay. ResetState returns
 * the key to notpressed and also clears the static counters shared by every instance, so resetting
 * any one key clears the counts for all. Clone gives a snapshot that keeps the same pin and
 * haptics references.
 */
using System;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Framework;

namespace Ion.Services.Core
{
    using Ion.Services.Core.Haptics;
    public class FunctionKeyState : ICloneable
    {
        /// <summary>
        /// MinValue marks that no press has been seen; PressedDelay then yields a very large
        /// number.
        /// </summary>
        DateTime m_PressedTime = DateTime.MinValue;
        public FKState State;
        /// <summary>
        /// Stays -1 until a release is recorded, and returns to -1 after ResetState.
        /// </summary>
        public double Delay = -1;
        /// <summary>
        /// Static, so both counters are shared by all keys rather than kept per key.
        /// </summary>
        public static int KeysBeenPressed;
        public static int KeysPressed;
        public int Id = -1;
        PropertyDescription m_InputPinState;
        HapticsManager m_HapticsManager = null;
        public FunctionKeyState(int id)
        {
            m_InputPinState = ServiceManager.GetInstance().GetPropertyDescription(string.Format("inputpin_{0}:0.state", id));
            Id = id;
        }

        public double PressedDelay
        {
            get { return DateTime.UtcNow.Subtract(m_PressedTime).TotalMilliseconds;}
        }

        public void UpdateState()
        {
            if (m_InputPinState == null)
            {
                /// Update pin if required
                m_InputPinState = ServiceManager.GetInstance().GetPropertyDescription(string.Format("inputpin_{0}:0.state", Id));
            }

            if (m_HapticsManager == null)
            {
                /// Update haptics manager if required
                m_HapticsManager = HapticsManager.GetInstance();
            }

            if (m_InputPinState != null)
            {
                // Any value other than "on", including a null value, counts as released.
                if (Convert.ToString(m_InputPinState.Value) == "on")
                {
                    if (State != FKState.pressed)
                    {
                        m_HapticsManager?.StartHapticsPattern(PredifinedHapticsPattern.ButtonPressed);
                        KeysPressed++;
                    }
                    State = FKState.pressed;
                    // Refreshed on every poll that reads "on", so PressedDelay and Delay count
                    // from the last such poll, not from the start of the press.
                    m_PressedTime = DateTime.UtcNow;
                }
                else
                {
                    // Only the pressed-to-released edge records Delay; later released polls leave
                    // beenpressed as it is.
                    if (State == FKState.pressed)
                    {
                        KeysBeenPressed++;
                        State = FKState.beenpressed;
                        Delay = DateTime.UtcNow.Subtract(m_PressedTime).TotalMilliseconds;
                    }
                }
            }

        }

        public void ResetState()
        {
            State = FKState.notpressed;
            m_PressedTime = DateTime.MinValue;
            KeysPressed = 0;
            KeysBeenPressed = 0;
            Delay = -1;
        }

        public void ResetPin()
        {
            m_InputPinState = ServiceManager.GetInstance().GetPropertyDescription(string.Format("inputpin_{0}:0.state", Id));
        }

        public object Clone()
        {
            // The constructor repeats the pin lookup, which the initializer then overwrites with
            // this instance's description; the static counters are not part of the copy.
            return new FunctionKeyState(this.Id)
            {
                Delay = this.Delay,
                m_HapticsManager = this.m_HapticsManager,
                m_InputPinState = this.m_InputPinState,
                m_PressedTime = this.m_PressedTime,
                State = this.State,
                Id = this.Id
            };
        }


    }
}
