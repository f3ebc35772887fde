/*
 * Presents an input pin as a data object whose properties are tagged for the "io" HTTP service and
 * the InputPinManager. Its identity is fixed: Token and InputPinId are "Input" and InternalId is
 * -1 for every instance. IOType and TriggeringType return their enums' default values. Only State
 * can be changed, and Initialize does not read its argument.
 */
namespace Ion.OnVif.Protocol
{
    using Ion.Framework;
    using Ion.Framework.Components;
    using Ion.Framework.DataObjects;
    using Ion.Framework.Service;
    using Ion.OnVif.Client;
    using Ion.Services.Ports;

    public class OnVifInputPin
        : DataObject, IInputPin, IOnVifInputPin
    {
        /// <summary>
        /// Backing field for State; null until State is set.
        /// </summary>
        private string m_State;

        public void Initialize(DigitalInput di)
        {
        }

        public override string ToString()
        {
            // Concat of a single string returns that string, so this always yields "Input".
            return string.Concat(Token);
        }

        #region Properties

        public string Token
        { get { return "Input"; } }

        public string InputPinId
        { get { return "Input"; } }

        /// <summary>
        /// Every instance reports -1, so this value cannot tell pins apart.
        /// </summary>
        public int InternalId
        { get { return -1; } }

        [PropertyAttribute(ComponentAttributeName = "#.state", ReadAccess = eValueGroup.Basic, HttpServiceName = "io", ServiceName = "InputPinManager", IsCodeDefined = true)]
        public string State
        {
            get
            {
                return m_State;
            }
            set
            {
                m_State = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.type", PossibleValues = "input", ReadAccess = eValueGroup.Basic, HttpServiceName = "io", ServiceName = "InputPinManager", IsCodeDefined = true)]
        public IOType IOType
        {
            get
            {
                // default(IOType) is the enum's zero-valued member; the getter never reads
                // instance state.
                return default(IOType);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.triggeringtype", PossibleValues = "high", ReadAccess = eValueGroup.Basic, HttpServiceName = "io", ServiceName = "InputPinManager", IsCodeDefined = true)]
        public InputPinTriggeringType TriggeringType
        {
            get
            {
                return default(InputPinTriggeringType);
            }
        }

        #endregion
    }
}
