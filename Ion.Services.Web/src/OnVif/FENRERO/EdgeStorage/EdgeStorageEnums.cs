/*
 * Declares the enumerations of the edge storage schema namespace for XmlSerializer, which writes
 * and reads each value as the exact text of its member name. The spelling and case of members such
 * as VMD or ext4 are therefore the wire format. Several enums have only one member, so incoming
 * XML with any other value fails to deserialize.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage
{
    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public enum EventTypesType
    {
        AllEvents,
        ApiTriggered,
        VMD,
        PIR
    }

    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public enum RotationType
    {
        /// <summary>
        /// DiskSize comes first, so it is the value of an unset RotationType field.
        /// </summary>
        DiskSize,
        Daily
    }

    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public enum RecordingTypesCapabilitiesType
    {
        Continuous,
        EventBased
    }

    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public enum StorageTypeType
    {
        SDCard
    }

    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public enum StateType
    {
        Mounted,
        Unmounted
    }

    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public enum SubStateType
    {
        None
    }

    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public enum StorageHealthType
    {
        OK
    }

    [Serializable]
    [XmlType(Namespace = "http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public enum FileSystemType
    {
        ext4
    }
}
