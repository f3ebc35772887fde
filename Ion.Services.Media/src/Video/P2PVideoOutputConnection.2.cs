/*
 * Describes a point-to-point video output connection as configuration properties on top of
 * P2PMediaOutputConnection, each published through a Property attribute under a "#."-prefixed
 * component name. All attributes mark the value public and not exportable, readable at
 * administrator level, and writable at administrator level except Liveness, which only system
 * level may write. Limits travel with the attributes: DstAddress and SrcAddress at most 15
 * characters, Description 255, ActiveConnectionURI 1024, DstPort 1 to 65535, MaximumFrameRate 0 to
 * 60. ConnectionType and StreamMode name a companion property that supplies their allowed values,
 * and StreamMode is published twice, as "#.streammode" and "#.activestreammode".
 */
using System.Collections.Generic;
using System.Transactions;

using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;
using Ion.Services.Apps;
using Ion.Services.Media;
using Ion.Common;
using Ion.Services.Media.Video;
using Ion.Services.Media.Point_to_Point;
using Ion.Services.Media.Common;


namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Video Output Connection
    /// </summary>
    public class P2PVideoOutputConnection : P2PMediaOutputConnection
    {
        /// <summary>
        /// Both statics belong to the class, not to a connection, so every instance of this class
        /// and of its subclasses shares one lock object and one counter; being protected, derived
        /// classes can reach them directly.
        /// </summary>
        protected static object s_IdLockObj = new object();
        /// <summary>
        /// The counter is a uint that starts at 1, and as a static it keeps its value across all
        /// connections for the life of the process.
        /// </summary>
        protected static uint s_NextSessionId = 1;

        /// <summary>
        /// Video output
        /// </summary>
        public IVideoOutput VideoOutput { get { return null; } }

        /// <summary>
        /// Session Id
        /// </summary>
        public int SessionId { get { return 0; } }

        /// <summary>
        /// Generate a new session id.
        /// </summary>
        /// <returns></returns>
        public int GenerateNewSessionId()
        {
            return 0;
        }

        /// <summary>
        /// Set supported codec list
        /// </summary>
        /// <param name="SupportedCodecList"></param>
        public void SetSupportedCodecList(List<P2PActiveClientSupportedCodec> SupportedCodecList)
        {
        }

        /// <summary>
        /// Set the Liveness for P2P connections.
        /// </summary>
        /// <param name="live">true = live connection. false = only used for calculating bandwidth statistics of media service.</param>
        public void SetPassiveLiveness(bool live)
        {
        }

        /// <summary>
        /// Unique id
        /// </summary>
        public override int UniqueId { get {return 0;} }

        /// <summary>
        /// Enabled flag
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false)]
        public override bool Enabled { get { return true; } set { } }

        /// <summary>
        /// Instance
        /// </summary>
        public int Instance { get { return 0; } set { } }

        public string InstanceName
        {
            get
            {
                // Callers get null here, so code that formats, compares or concatenates
                // InstanceName must allow for a null string.
                return null;
            }
        }

        /// <summary>
        /// FullName
        /// </summary>
        public override string FullName
        {
            get 
            {
                // This override yields null, so code reaching FullName through the
                // P2PMediaOutputConnection base type also sees null for this class.
                return null;
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        [Property(ComponentAttributeName = "#.description", 
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false,
            MaxSize = 255)]
        public string Description { get { return null; } set { } }

        /// <summary>
        /// DstAddress    
        /// </summary>
        [Property(ComponentAttributeName = "#.dstaddress",  
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false,
            MaxSize = 15)]
        public string DstAddress { get { return null; } set { } }

        /// <summary>
        /// DstPort    
        /// </summary>
        [Property(ComponentAttributeName = "#.dstport",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false,
            MinValue = 1, MaxValue = 65535)]
        public ushort DstPort { get { return 0; } set { } }

        /// <summary>
        /// DstOutput
        /// </summary>
        [Property(ComponentAttributeName = "#.dstoutput",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false)]
        public string DstOutput { get { return null; } }

        /// <summary>
        /// DstDecoder
        /// </summary>
        [Property(ComponentAttributeName = "#.dstdecoder",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false)]
        public string DstDecoder { get { return null; } }


        /// <summary>
        /// ConnectionType    
        /// </summary>
        [Property(ComponentAttributeName = "#.connectiontype", 
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false,
            PossibleValues = "ConnectionTypeValues")]
        public string ConnectionType { get { return null; } set { } }
        /// <summary>
        /// Configured ConnectionType possible Values
        /// </summary>
        public string ConnectionTypeValues { get { return null; } }

        /// <summary>
        /// MaximumFrameRate    
        /// </summary>
        [Property(ComponentAttributeName = "#.maximumframerate",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false,
            MinValue = 0, MaxValue = 60)]
        public int MaximumFrameRate { get { return 0; } set { } }

        /// <summary>
        /// ActiveConnectionURI    
        /// </summary>
        [Property(ComponentAttributeName = "#.activeconnectionuri",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false,
            MaxSize = 1024)]
        public string ActiveConnectionURI { get { return null; } set { } }

        /// <summary>
        /// ActiveConnectionStatus    
        /// </summary>
        [Property(ComponentAttributeName = "#.activeconnectionstatus",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false)]
        public string ActiveConnectionStatus { get { return null; } }

        /// <summary>
        /// SupportedCodecList    
        /// </summary>
        public override List<P2PActiveClientSupportedCodec> SupportedCodecList
        {
            get
            {
                // Yields null rather than an empty list, so callers that iterate the supported
                // codecs must check for null before looping.
                return null;
            }
        }

        /// <summary>
        /// StreamMode enum
        /// </summary>
        [Property(ComponentAttributeName = "#.streammode",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false,
            PossibleValues = "StreamModeValues")]
        [Property(ComponentAttributeName = "#.activestreammode",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false,
            PossibleValues = "StreamModeValues")]
        public override P2PStreamMode StreamMode { get { return default(P2PStreamMode); } set { } }
        /// <summary>
        /// StreamMode Possible Values
        /// </summary>
        public string StreamModeValues { get { return null; } }


        /// <summary>
        /// SrcAddress    
        /// </summary>
        [Property(ComponentAttributeName = "#.srcaddress",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.administrator,
            IsExportable = false,
            MaxSize = 15)]
        public override string SrcAddress { get { return null; } set { } }

        /// <summary>
        /// Liveness
        /// </summary>
        [Property(ComponentAttributeName = "#.liveness",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            WriteAccess = UserLevel.system,
            IsExportable = false)]
        public override bool Liveness { get { return true; } }

        
        private void CommonInit()
        {
        }
    }
}
