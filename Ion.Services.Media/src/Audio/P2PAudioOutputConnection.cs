/*
 * Wraps the point-to-point output connection base for one audio output and exposes its settings as
 * attribute-tagged properties for the media and AudioOutputManagerService names. Every constructor
 * marks the object as an output connection and then calls CommonInit, which registers seven
 * property names and, last, the data object itself. Most properties only forward to the base
 * class. The state this class adds is the audio output reference, a per-connection session id and
 * a session counter shared by all instances.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Audio
{
    public partial class P2PAudioOutputConnection : Point_to_Point.P2PMediaOutputConnection
    {
        /// <summary>
        /// Audio output this connection feeds. It stays null after the id-only constructor, and
        /// FullName handles that case.
        /// </summary>
        private IAudioOutput m_AudioOutput;
        /// <summary>
        /// -1 means no session id has been generated yet; only GenerateNewSessionId changes it.
        /// </summary>
        private int m_SessionId = -1;
        /// <summary>
        /// Guards s_NextSessionId, which is static and so shared by every connection in the
        /// process.
        /// </summary>
        private static object s_IdLockObj = new object();
        /// <summary>
        /// Next value to hand out. It starts at 1, so the first generated id differs from the -1
        /// unset marker.
        /// </summary>
        private static int s_NextSessionId = 1;

        /// <summary>
        /// Builds from an id alone. No audio output is attached and m_BootConnectionType is left
        /// unset, unlike in the other two constructors.
        /// </summary>
        public P2PAudioOutputConnection(int id)
            : base(id)
        {
            m_isOutputConnection = true;
            CommonInit();
        }

        public P2PAudioOutputConnection(IAudioOutput ao,
                                        P2PMediaOutputConnectionConfiguration config)
            : base(config)
        {
            m_isOutputConnection = true;
            m_AudioOutput = ao;
            m_BootConnectionType = this.ConnectionType;
            CommonInit();
        }

        /// <summary>
        /// Builds from a template plus a unique id and instance, then overwrites the media type and
        /// destination output in the configuration to match this audio output.
        /// </summary>
        public P2PAudioOutputConnection(IAudioOutput ao,
                                        P2PMediaOutputConnectionConfiguration template,
                                        int uniqueId,
                                        int instance)
            : base(template, uniqueId, instance)
        {
            m_isOutputConnection = true;
            m_AudioOutput = ao;

            // These writes come before ConnectionType is read and before CommonInit runs, so both
            // see the audio values. ao must not be null here, since its AudioOutputId is read.
            m_Configuration["MediaType"] = Framework.Point_to_Point.P2PConnectionMediaType.Audio.ToString();
            m_Configuration["DstOutput"] = ao.AudioOutputId;
            m_BootConnectionType = this.ConnectionType;
            CommonInit();
        }

        public IAudioOutput AudioOutput
        {
            get { return m_AudioOutput; }
        }

        public int SessionId
        {
            get { return m_SessionId; }
        }

        /// <summary>
        /// Takes the next value from the shared counter and stores it as this connection's session
        /// id. For example, if two connections each call this once after start-up, they get 1 and 2
        /// in call order. The increment runs under the lock, so concurrent callers on different
        /// connections never draw the same number.
        /// </summary>
        public int GenerateNewSessionId()
        {
            lock (s_IdLockObj)
            {
                m_SessionId = s_NextSessionId++;
            }
            return m_SessionId;
        }

        public override int UniqueId
        {
            get { return base.UniqueId; }
        }

        /// <summary>
        /// Enabled, BackChannelControl, Instance, Description, DstAddress, DstPort and DstOutput
        /// are the seven names registered in CommonInit. Each forwards to the base and carries its
        /// attribute metadata here.
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled",
             IsPublic = true,
             ReadAccess = IonRole.Administrator,
             HttpServiceName = "media",
             ServiceName = "AudioOutputManagerService",
             IsExportable = false)]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        [Property(ComponentAttributeName = "#.backchannelcontrol",
           IsPublic = true,
           ReadAccess = IonRole.Administrator,
           HttpServiceName = "media",
           ServiceName = "AudioOutputManagerService",
           IsExportable = false)]
        public bool BackChannelControl
        {
            get { return base.BackChannelControl; }
            set { base.BackChannelControl = value; }
        }

        [Property(ComponentAttributeName = "#.instance",
            IsPublic = true,
            ReadAccess = IonRole.Administrator,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsExportable = false)]
        public int Instance
        {
            get { return base.Instance; }
            set { base.Instance = value; }
        }

        public String InstanceName
        {
            get { return base.InstanceName; }
        }

        public override string FullName
        {
            // With no audio output the name is just InstanceName. Otherwise the output's ToString
            // and the instance name are joined by a dot, so "out1" and "p2p0" give "out1.p2p0".
            get { return this.AudioOutput == null ? InstanceName : String.Format("{0}.{1}", this.AudioOutput.ToString(), InstanceName); }
        }

        [Property(ComponentAttributeName = "#.description",
            IsPublic = true,
            ReadAccess = IonRole.Administrator,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsExportable = false,
            MinSize = 0,
            MaxSize = 255)]
        public String Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        [Property(ComponentAttributeName = "#.dstaddress",
            IsPublic = true,
            ReadAccess = IonRole.Administrator,
            HttpServiceName = "media",
             ServiceName = "AudioOutputManagerService",
            IsExportable = false,
            MinSize = 0,
            MaxSize = 15)]
        public String DstAddress
        {
            get { return base.DstAddress; }
            set { base.DstAddress = value; }
        }

        [Property(MinValue = 1,
             MaxValue = 65535,
             ComponentAttributeName = "#.dstport",
             IsPublic = true,
             ReadAccess = IonRole.Administrator,
             HttpServiceName = "media",
             ServiceName = "AudioOutputManagerService",
             IsExportable = false)]
        public ushort DstPort
        {
            get { return base.DstPort; }
            set
            {
                // Validation under the key FullName + ".dstport" runs only when back-channel
                // control is off, and it runs before the base value is assigned. With back-channel
                // control on, any ushort is stored as given.
                if (!this.BackChannelControl)
                {
                    AttributeValidation.Validate(this, this.FullName + ".dstport", value);
                }
                base.DstPort = value;
            }
        }

        [Property(ComponentAttributeName = "#.dstoutput",
            IsPublic = true,
            ReadAccess = IonRole.Administrator,
            HttpServiceName = "media",
            ServiceName = "AudioOutputManagerService",
            IsExportable = false)]
        public String DstOutput
        {
            get { return base.DstOutput; }
            set { base.DstOutput = value; }
        }

        public String DstDecoder
        {
            get { return base.DstDecoder; }
        }

        public override List<P2PActiveClientSupportedCodec> SupportedCodecList
        {
            get
            {
                // A new list is built on every read, so a caller can change the returned list
                // without affecting later reads. It always holds the same three codecs.
                return new List<P2PActiveClientSupportedCodec> { P2PActiveClientSupportedCodec.AUDIO_G711U, P2PActiveClientSupportedCodec.AUDIO_MPA, P2PActiveClientSupportedCodec.AUDIO_MPA_L1 };
            }
        }

        /// <summary>
        /// Registers the property names first and the data object last. Constructors call it only
        /// after setting m_isOutputConnection and any audio output fields.
        /// </summary>
        private void CommonInit()
        {
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Instance");
            AddPropertyRegInfo("Description");
            AddPropertyRegInfo("DstAddress");
            AddPropertyRegInfo("DstPort");
            AddPropertyRegInfo("DstOutput");
            AddPropertyRegInfo("BackChannelControl");
            RegisterDataObject();
        }
    }
}
