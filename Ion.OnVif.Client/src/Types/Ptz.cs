/*
 * Plain message classes that XmlSerializer turns into the request and response bodies of PTZ
 * service operations and reads back from them. Every class is rooted in and typed under the same
 * namespace, Namespaces.wsdl_Ptz, so each message element and its children are qualified by it.
 * Requests carry a ProfileToken (or NodeToken) plus operation data. Responses either carry
 * returned data or are empty classes. An empty class maps to an empty element, so deserializing it
 * only confirms that the expected element arrived.
 */
using System.Xml.Serialization;

namespace Ion.OnVif.Client.Ptz
{
    // Messages of the PTZ service (tptz).

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class ContinuousMove
    {
        public string ProfileToken { get; set; }
        public PTZSpeed Velocity { get; set; }
        /// <summary>
        /// The string is serialized as its text, so it must already be in xs:duration form, e.g.
        /// PT5S for five seconds. A null Timeout is omitted from the message.
        /// </summary>
        [XmlElement(DataType = "duration")]
        public string Timeout { get; set; }
    }

    /// <summary>
    /// Has no members, so any child content of the response element is ignored when it is
    /// deserialized.
    /// </summary>
    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class ContinuousMoveResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class StopResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class GetPresets
    {
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class GetPresetsResponse
    {
        /// <summary>
        /// Without a wrapper element, each preset appears as a repeated Preset child directly under
        /// the response. No Preset elements yield a null array rather than an empty one.
        /// </summary>
        [XmlElement("Preset")]
        public PTZPreset[] Preset { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class SetPreset
    {
        public string ProfileToken { get; set; }
        public string PresetName { get; set; }
        /// <summary>
        /// Leaving this null omits the element from the request.
        /// </summary>
        public string PresetToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class SetPresetResponse
    {
        public string PresetToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class GotoPreset
    {
        public string ProfileToken { get; set; }
        public string PresetToken { get; set; }
        public PTZSpeed Speed { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class GotoPresetResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class RemovePreset
    {
        public string ProfileToken { get; set; }
        public string PresetToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class RemovePresetResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class SendAuxiliaryCommand
    {
        public string ProfileToken { get; set; }
        public string AuxiliaryData { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class SendAuxiliaryCommandResponse
    {
        public string AuxiliaryResponse { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class GetNode
    {
        public string NodeToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class GetNodeResponse
    {
        public PTZNode PTZNode { get; set; }
    }

    /// <summary>
    /// PanTilt and Zoom are sent only when their Specified flag is set.
    /// </summary>
    [XmlRoot(Namespace = Namespaces.wsdl_Ptz)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Ptz)]
    public class Stop
    {
        public string ProfileToken { get; set; }
        public bool PanTilt { get; set; }
        /// <summary>
        /// XmlSerializer pairs a bool named PanTiltSpecified with PanTilt: setting PanTilt = true
        /// alone sends nothing, and both must be true to emit PanTilt. When reading, the serializer
        /// sets the flag if the element was present.
        /// </summary>
        [XmlIgnore]
        public bool PanTiltSpecified { get; set; }
        /// <summary>
        /// Follows the same Specified pairing as PanTilt. It is independent, so one or both axes
        /// can be named.
        /// </summary>
        public bool Zoom { get; set; }
        [XmlIgnore]
        public bool ZoomSpecified { get; set; }
    }
}
