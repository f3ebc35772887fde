/*
 * Exposes a device digital input as an input pin data object, named from a one-based input number
 * and a board id. The constructor stores both ids in an in-memory configuration, registers the
 * three reported properties and then registers the component attributes with the service manager.
 * Initialize copies the device input's token, which stays null until it is called. The reported
 * state, IO type and triggering type are all fixed values, so nothing read here comes from the
 * device.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.OnVif.Client;
using Ion.Services.Ports;
using System;
using Ion.Services.Core.Common;

namespace Ion.OnVif.Protocol
{
    public class OnVifInputPin : DataObject, IInputPin, IOnVifInputPin
    {
        private string m_Token;

        /// <summary>
        /// The name passed to the base adds one to the zero-based internal id: internalId 0 on
        /// board 2 gives "inputpin_1:2".
        /// </summary>
        public OnVifInputPin(int uniqueId, int internalId, int boardId)
            : base(string.Format("inputpin_{0}:{1}", internalId + 1, boardId), boardId, new MemoryConfiguration(uniqueId), false)
        {
            // These two entries are the only place the ids are kept; InternalId and InputPinId
            // read them back from the configuration rather than from fields.
            m_Configuration["InternalId"] = internalId;
            m_Configuration["BoardId"] = boardId;

            AddPropertyRegInfo("State");
            AddPropertyRegInfo("IOType");
            AddPropertyRegInfo("TriggeringType");

            // Runs after all three AddPropertyRegInfo calls, so the registration covers State,
            // IOType and TriggeringType.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Only the token is taken from the device input; no other field of it is read.
        /// </summary>
        public void Initialize(DigitalInput di)
        {
            m_Token = di.token;
        }

        #region IOnVifInputPin implementation

        public string Token
        {
            get
            {
                return m_Token;
            }
        }

        #endregion

        #region IInputPin implementation

        public string InputPinId
        {
            get
            {
                // Rebuilds the same one-based form used in the constructor's name: InternalId 0
                // and BoardId 2 give "1:2", so ToString returns "inputpin_1:2", matching that
                // name.
                return Convert.ToString(InternalId + 1) + ":" + Convert.ToString(BoardId);
            }
        }


        public int InternalId
        {
            get
            {
                return Convert.ToInt32(m_Configuration["InternalId"]);
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.state",
            ReadAccess = IonRole.User,
            HttpServiceName = "io",
            ServiceName = "InputPinManager")]
        public string State
        {
            get
            {
                // No pin level is read; the getter always returns an empty string and the setter
                // discards any value.
                return string.Empty;
            }
            set { }
        }


        [PropertyAttribute(
            ComponentAttributeName = "#.type",
            PossibleValues = "input",
            ReadAccess = IonRole.User,
            HttpServiceName = "io",
            ServiceName = "InputPinManager")]
        public IOType IOType
        {
            get
            {
                return IOType.input;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.triggeringtype",
            PossibleValues = "high",
            ReadAccess = IonRole.User,
            HttpServiceName = "io",
            ServiceName = "InputPinManager")]
        public InputPinTriggeringType TriggeringType
        {
            get
            {
                // Reported as level (high) triggered, the advertised possible value.
                return InputPinTriggeringType.high;
            }
        }

        #endregion

        public override string ToString()
        {
            return "inputpin_" + InputPinId;
        }
    }
}
