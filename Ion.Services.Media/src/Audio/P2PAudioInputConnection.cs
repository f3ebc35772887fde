/*
 * Specializes the point-to-point media input connection for audio. It adds the owning audio input,
 * the MediaType and SrcInput values, and attribute metadata on pass-through overrides. Every
 * constructor marks the object as an input connection and ends with CommonInit, which names five
 * properties for registration and then registers the data object. SrcInput is read-only through
 * this class, and the DstPort setter is validated before the base class stores the value.
 */
using Ion.Services.Core.Common;
using System;

using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Point_to_Point;
using Ion.Services.Media.Common;



namespace Ion.Services.Media.Audio
{
    public class P2PAudioInputConnection : Ion.Services.Media.Point_to_Point.P2PMediaInputConnection
    {
        IAudioInput m_AudioInput;

        /// <summary>
        /// Connections built this way get no audio input, so AudioInput stays null and FullName
        /// falls back to the instance name.
        /// </summary>
        public P2PAudioInputConnection(Int32 id) : base(id)
        {
            m_isInputConnection = true;
            CommonInit();
        }

        public P2PAudioInputConnection(IAudioInput ai, Ion.Services.Media.Data.P2PMediaInputConnectionConfiguration config)
            : base(config)
        {
            m_isInputConnection = true;
            m_AudioInput = ai;
            CommonInit();
        }

        public P2PAudioInputConnection(IAudioInput ai, Ion.Services.Media.Data.P2PMediaInputConnectionConfiguration template, Int32 uniqueId, Int32 instance)
            : base(template, uniqueId, instance)
        {
            m_isInputConnection = true;
            m_AudioInput = ai;
            // Marks the configuration as an audio packet connection and records the owning input's
            // id as the source input.
            m_Configuration["MediaType"] = Framework.Point_to_Point.P2PConnectionMediaType.MEDIA_AUDIO_PACKET_TYPE.ToString();

            m_Configuration["SrcInput"] = ai.AudioInputId;
            CommonInit();
        }

        public IAudioInput AudioInput { get { return m_AudioInput; } }

        public override int UniqueId
        {
            get
            {
                return base.UniqueId;
            }
        }

        /// <summary>
        /// The override only adds the registration attribute; reads and writes go straight to the
        /// base class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled",
            ReadAccess = IonRole.User, HttpServiceName = HttpServerNames.MEDIA, ServiceName = MediaServiceIdentifiers.AudioInputManagerService, IsExportable = false)]
        public override Boolean Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        public override Int32 Instance
        {
            get
            {
                return base.Instance;
            }
            set
            {
                base.Instance = value;
            }
        }

        public override string InstanceName
        {
            get
            {
                return base.InstanceName;
            }
        }

        public override String FullName
        {
            get
            {
                // A connection built with the id-only constructor has no audio input assigned,
                // so only the instance name is available for it.
                if (this.AudioInput == null)
                    return InstanceName;
                // Joins the audio input's ToString text and the instance name with a dot.
                return String.Format("{0}.{1}", this.AudioInput.ToString(), InstanceName);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.description",
            MinSize = 0, MaxSize = 255,
            ReadAccess = IonRole.User, HttpServiceName = HttpServerNames.MEDIA, ServiceName = MediaServiceIdentifiers.AudioInputManagerService, IsExportable = false)]
        public override String Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.srcinput",
            ReadOnly = true,
            ReadAccess = IonRole.User, HttpServiceName = HttpServerNames.MEDIA, ServiceName = MediaServiceIdentifiers.AudioInputManagerService, IsExportable = false)]
        public override String SrcInput
        {
            get
            {
                return base.SrcInput;
            }
            set
			{
                // Every write throws InvalidRangeException; the source input is set through
                // m_Configuration in the template constructor instead.
                throw new Ion.Framework.InvalidRangeException();
            }
        }

        /// <summary>
        /// 15 characters is the length of the longest dotted IPv4 address, 255.255.255.255.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.dstaddress",
            MinSize = 0, MaxSize = 15,
            ReadAccess = IonRole.User, HttpServiceName = HttpServerNames.MEDIA, ServiceName = MediaServiceIdentifiers.AudioInputManagerService, IsExportable = false)]
        public override String DstAddress
        {
            get
            {
                return base.DstAddress;
            }
            set
			{
                base.DstAddress = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.dstport",
            MinValue = 1, MaxValue = 65535,
            ReadAccess = IonRole.User, HttpServiceName = HttpServerNames.MEDIA, ServiceName = MediaServiceIdentifiers.AudioInputManagerService, IsExportable = false)]
        public override UInt16 DstPort
        {
            get
            {
                return base.DstPort;
            }
            set
			{
                // Validation runs before the base setter and is keyed by FullName plus ".dstport";
                // for a connection without an audio input, that key starts with the bare instance
                // name.
                Ion.Framework.Helpers.AttributeValidation.Validate(this, this.FullName + ".dstport", value);
                base.DstPort = value;
            }
        }

        /// <summary>
        /// Runs last in each constructor, after the audio input and configuration values have been
        /// set. It names Enabled, Description, SrcInput, DstAddress and DstPort for registration,
        /// then registers the object.
        /// </summary>
        private void CommonInit()
        {
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Description");

            AddPropertyRegInfo("SrcInput");
            AddPropertyRegInfo("DstAddress");
            AddPropertyRegInfo("DstPort");

            RegisterDataObject();
        }
    }
}
