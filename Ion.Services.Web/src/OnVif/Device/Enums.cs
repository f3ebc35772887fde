/*
 * Declares the enumerations the device service uses, all typed in the ONVIF schema namespace.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum CapabilityCategory
    {
        /// <summary>
        /// XmlSerializer writes and reads enum members by name, so renaming a member changes the
        /// XML text that is produced and accepted.
        /// </summary>
        All,
        Analytics,
        Device,
        Events,
        Imaging,
        Media,
        PTZ,
        Recording,
        Search,
        Replay
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum DiscoveryMode
    {
        Discoverable,
        NonDiscoverable
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum FactoryDefaultType
    {
        Hard,
        Soft
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum RelayLogicalState
    {
        /// <summary>
        /// These lower-case names are the exact text written and accepted in XML, because the
        /// serializer matches enum names case-sensitively.
        /// </summary>
        active,
        inactive
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum SystemLogType
    {
        System,
        Access
    }
}
