using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

using Ion.Framework;
using Ion.Framework.Log;
using Ion.Framework.Service;

using Ion.Services.Core;
using Ion.Services.Ports.Serial;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using Ion.Services.Ports.Properties;
using System.Transactions;

namespace Ion.Services.Ports.Payload
{
    /// <summary>
    /// A port module as a data object. Every property below is published under
    /// PayloadManagerService with User read access, and none of them declares WriteAccess. Name is
    /// limited to 20 characters and Source to 32 by MaxSize. The three constructors build the
    /// object from a board id, from a parsed PayloadConfiguration, or from a unique id plus a
    /// default payload. In each case registerProperties is the flag passed through to property
    /// registration.
    /// </summary>
    public class Payload : DataObject, IPayload, IPayloadCommon
    {
        /// <summary>
        /// Static, so one counter is shared by every Payload in the process rather than kept per
        /// instance, and it starts at -1. Any code that advances it from several threads at once
        /// must synchronize, because a plain int field gives no atomicity.
        /// </summary>
        static int s_Id = -1;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Board Id</param>
        public Payload(int id, bool registerProperties)
        {
        }

        /// <summary>
        /// Constructor used when parsing the service configuration
        /// </summary>
        /// <param name="configuration">Configuration to parse</param>
        public Payload(PayloadConfiguration configuration, bool registerProperties)
        {
        }

        /// <summary>
        /// Constructor used to create a payload from the default payload
        /// </summary>
        public Payload(int uniqueId, Payload defaultPayload, bool registerProperties)
        {
        }

        /// <summary>
        /// Register this Data Object.
        /// Each property must have already been defined using the PropertyAttribute.
        /// </summary>
        /// <param name="register">True to register all properties</param>
        private void RegisterDataObject(bool register)
        {

        }

        /// <summary>
        /// Payload identifier - Used if a slot must be found to update this payload
        /// </summary>
        public string PayloadId
        {
            // Get-only auto property, so it can only be assigned inside a constructor. The slot
            // lookup that updates this payload relies on it, so it must be set before the payload
            // is handed to that lookup.
            get;
        }

        /// <summary>
        /// Backplane location
        /// </summary>
        [Property(ComponentAttributeName = "#.boardid",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public override int BoardId { get; set; }

        /// <summary>
        /// Returns the configuration of this payload
        /// </summary>
        public IConfiguration InternalConfiguration
        {
            // Get-only, so the configuration can be assigned only at construction. Callers get the
            // same reference for the object's whole lifetime.
            get;
        }

        /// <summary>
        /// Payload name
        /// </summary>
        [Property(ComponentAttributeName = "#.name",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true,
            MaxSize = 20)]
        public virtual string Name { get; set; }

        /// <summary>
        /// Port Id
        /// </summary>
        [Property(ComponentAttributeName = "#.portid",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public ushort PortId { get; set; }

        /// <summary>
        /// Payload Type
        /// </summary>
        [Property(ComponentAttributeName = "#.payloadtype",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public ushort PayloadType { get; set; }

        /// <summary>
        /// Serial Port Mode
        /// </summary>
        [Property(ComponentAttributeName = "#.serialmode",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public SerialPortMode SerialMode { get; set; }

        /// <summary>
        /// Serial Port communication Baud Rate.
        /// </summary>
        [Property(ComponentAttributeName = "#.baudrate",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int BaudRate { get; set; }

        /// <summary>
        /// Serial Port communication Data Bits.
        /// </summary>
        [Property(ComponentAttributeName = "#.databits",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int DataBits { get; set; }

        /// <summary>
        /// Serial Port communication Stop Bits.
        /// </summary>
        [Property(ComponentAttributeName = "#.stopbits",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int StopBits { get; set; }

        /// <summary>
        /// Serial Port communication Parity.
        /// </summary>
        [Property(ComponentAttributeName = "#.parity",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public string Parity { get; set; }

        /// <summary>
        /// Serial Port communication Read Timeout.
        /// </summary>
        [Property(ComponentAttributeName = "#.readtimeout",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int ReadTimeout { get; set; }

        /// <summary>
        /// Serial Port communication Write Timeout.
        /// </summary>
        [Property(ComponentAttributeName = "#.writetimeout",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int WriteTimeout { get; set; }

        /// <summary>
        /// Serial Port communication Ptz Protocol.
        /// </summary>
        [Property(ComponentAttributeName = "#.protocol",
           IsPublic = true,
           ReadAccess = ClaimKind.User,
           HttpServiceName = "io",
           ServiceName = "PayloadManagerService",
           IsCodeDefined = true)]
        public PtzProtocol PtzProtocol { get; set; }

        /// <summary>
        /// Source Port
        /// </summary>
        [Property(ComponentAttributeName = "#.source",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true,
            MaxSize = 32)]
        public string Source { get; set; }

        /// <summary>
        /// Analog 1 Type
        /// </summary>
        [Property(ComponentAttributeName = "#.analog1type",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public AnalogType Analog1Type { get; set; }

        /// <summary>
        /// Analog 1 Minimum speed value
        /// </summary>
        [Property(ComponentAttributeName = "#.analog1minspeed",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int Analog1MinSpeed { get; set; }

        /// <summary>
        /// Analog 1 Maximum speed value
        /// </summary>
        [Property(ComponentAttributeName = "#.analog1maxspeed",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int Analog1MaxSpeed { get; set; }

        /// <summary>
        /// Analog 2 Type
        /// </summary>
        [Property(ComponentAttributeName = "#.analog2type",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public AnalogType Analog2Type { get; set; }

        /// <summary>
        /// Analog 2 Minimum speed value
        /// </summary>
        [Property(ComponentAttributeName = "#.analog2minspeed",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int Analog2MinSpeed { get; set; }

        /// <summary>
        /// Analog 2 Maximum speed value
        /// </summary>
        [Property(ComponentAttributeName = "#.analog2maxspeed",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int Analog2MaxSpeed { get; set; }

        /// <summary>
        /// Analog 3 Type
        /// </summary>
        [Property(ComponentAttributeName = "#.analog3type",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public AnalogType Analog3Type { get; set; }

        /// <summary>
        /// Analog 3 Minimum speed value
        /// </summary>
        [Property(ComponentAttributeName = "#.analog3minspeed",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int Analog3MinSpeed { get; set; }

        /// <summary>
        /// Analog 3 Maximum speed value
        /// </summary>
        [Property(ComponentAttributeName = "#.analog3maxspeed",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int Analog3MaxSpeed { get; set; }

        /// <summary>
        /// Analog 4 Type
        /// </summary>
        [Property(ComponentAttributeName = "#.analog4type",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public AnalogType Analog4Type { get; set; }

        /// <summary>
        /// Analog 4 Minimum speed value
        /// </summary>
        [Property(ComponentAttributeName = "#.analog4minspeed",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int Analog4MinSpeed { get; set; }

        /// <summary>
        /// Analog 4 Maximum speed value
        /// </summary>
        [Property(ComponentAttributeName = "#.analog4maxspeed",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int Analog4MaxSpeed { get; set; }

        /// <summary>
        /// Number of presets supported
        /// </summary>
        [Property(ComponentAttributeName = "#.presetscount",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int PresetsCount { get; }

        /// <summary>
        /// Number of parameters supported
        /// </summary>
        [Property(ComponentAttributeName = "#.parameterscount",
            IsPublic = true,
            ReadAccess = ClaimKind.User,
            HttpServiceName = "io",
            ServiceName = "PayloadManagerService",
            IsCodeDefined = true)]
        public int ParametersCount { get; }

        /// <summary>
        /// Give the next id of the payload
        /// </summary>
        public static int NextUniqueId { get; }

        /// <summary>
        /// Add a parameter to the payload
        /// </summary>
        /// <param name="payloadParameter"></param>
        public void AddParameter(PayloadParameter payloadParameter)
        {
            
        }

        /// <summary>
        /// Get a list of payload parameters.
        /// </summary>
        /// <returns>List of payload parameters;</returns>
        public IList<IPayloadParameter> GetParameters()
        {
            // Returns null, not an empty list, so callers must check for null before iterating or
            // reading Count. Parameters passed to AddParameter do not show up here.
            return null;
        }

        /// <summary>
        /// Get all supported presets
        /// </summary>
        /// <returns></returns>
        public IList<IPtzPreset> GetPresets()
        {
            // Returns null rather than an empty list, so enumerating it without a null check
            // throws. This is independent of PresetsCount, which is a separate getter.
            return null;
        }

        /// <summary>
        /// Get a preset by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IPtzPreset GetPreset(int id)
        {
            // Returns null for every id, including ids in range of PresetsCount. Callers have to
            // treat null as "no such preset" and cannot assume a lookup succeeds.
            return null;
        }

        /// <summary>
        /// Clear custom label names of all presets
        /// </summary>
        public void ClearPresetsLabel()
        {
           
        }

        /// <summary>
        /// Load the available presets
        /// </summary>
        private void LoadPresets()
        {
           
        }
    }
}
