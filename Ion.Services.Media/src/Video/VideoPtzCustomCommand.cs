/*
 * Exposes one stored custom PTZ raw command to the framework as a registered data object. Name,
 * RawCommand and NeedConfirmation are forwarded to a VideoPtzCustomCommandBase that holds the
 * configuration. The constructor names the object after the referenced video input and the 1-based
 * command number, lists the four attribute properties, and then registers them with the service
 * manager.
 */
using Ion.Services.Core.Common;
using System;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoPtzCustomCommand : DataObject, IVideoPtzCustomCommand
    {
		VideoPtzCustomCommandBase m_Base;

		/// <summary>
		/// Both the base name and BoardId come from ReferencedVideoInput, so the video input must
		/// be resolvable before construction; an InternalId of 0 gives the suffix ptzrawcommand_1.
		/// </summary>
		public VideoPtzCustomCommand(VideoPtzCustomCommandBase videoPtzCustomCommandBase)
			: base(String.Format("{0}.ptzrawcommand_{1}", videoPtzCustomCommandBase.ReferencedVideoInput().ToString(), videoPtzCustomCommandBase.InternalId + 1),
				   videoPtzCustomCommandBase.ReferencedVideoInput().BoardId, videoPtzCustomCommandBase.DataConfiguration, false)
		{
			m_Base = videoPtzCustomCommandBase;

            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Name");
            AddPropertyRegInfo("RawCommand");
            AddPropertyRegInfo("NeedConfirmation");

			ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

		public IVideoPtzCustomCommandBase Base
		{
			get { return m_Base; }
		}

		public int VideoInputUniqueId
		{
			get { return m_Base.VideoInputUniqueId; }
		}

		public int InternalId
		{
			get { return m_Base.InternalId; }
		}

		/// <summary>
		/// Uses the same 1-based numbering as the constructor's name: an InternalId of 2 gives
		/// "ptzrawcommand_3".
		/// </summary>
		public string InstanceName
		{
			get { return "ptzrawcommand_" + (InternalId + 1).ToString(); }
		}

		public string FullName
		{
			// Uses the input's VideoInputId, while the name passed to the constructor uses the
			// input's ToString text.
			get { return String.Format("videoinput_{0}.ptzrawcommand_{1}", m_Base.ReferencedVideoInput().VideoInputId, InternalId + 1); }
		}

        [PropertyAttribute(ComponentAttributeName = "#.enabled",
                            ReadAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override bool Enabled
		{
			// Goes to the inherited DataObject Enabled, unlike the other attributes, which go
			// through m_Base.
			get { return base.Enabled; }
			set { base.Enabled = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.name",
                            ReadAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
                            MaxSize = 32)]
		public string Name
		{
			get { return m_Base.Name; }
			set { m_Base.Name = value; }
		}

        [PropertyAttribute(ComponentAttributeName = "#.rawcommand",
                            ReadAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
                            MaxSize = 1024)]
		public string RawCommand
		{
            get { return m_Base.RawCommand; }
            // Throws ArgumentException before anything is stored when HexEncoding.InHexFormat
            // rejects the text, so the stored command changes only on accepted input.
            set { if (!HexEncoding.InHexFormat(value)) throw new ArgumentException(); m_Base.RawCommand = value; }
		}

        [PropertyAttribute(ComponentAttributeName = "#.needconfirmation",
                            ReadAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public bool NeedConfirmation
		{
			get { return m_Base.NeedConfirmation; }
			set { m_Base.NeedConfirmation = value; }
		}

        public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

		public override String ToString()
		{
			return FullName;
		}
	}
}
