/*
 * Exposes one video output's settings as properties described by PropertyAttribute metadata, while
 * the values themselves belong to the owning VideoOutputBase. Every attributed property reads
 * through GetNamedPathValue, and the writable ones write through SetNamedPathValue, each passing a
 * "$"-prefixed path name and the Owner. The class declares no fields of its own. List-valued
 * properties pair with a companion property, named in the attribute's PossibleValues, that fetches
 * the allowed choices through GetPossibleValues. Identity, board number, remote CPU and the
 * decoder list are taken directly from the owner by casting it to VideoOutputBase, so the
 * constructor must set the owner before any of these are read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Data;
using Ion.Services.Media.Native;
using Ion.Services.Media.Util;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// The casts to VideoOutputBase in this class assume Owner is that type, and the constructor is
    /// the only place in this class that sets it.
    /// </summary>
    public class VideoOutput : DataObject, IVideoOutput
    {
        /// <summary>
        /// The owner is set first, so the property-owner list and the setup hook both run with
        /// Owner already in place.
        /// </summary>
        public VideoOutput(VideoOutputBase videoOutputBase, IntPtr unmanagedInst)
            : base()
        {
            this.SetOwner(videoOutputBase);
            // The comma-separated names are the properties handed to SetPropertyOwner. Connected
            // appears in this list even though it has no setter, while OutputConnector,
            // OutputFormat, OutputHdFormat, BgColor, Codecs and ConnectionType are not listed.
            this.SetPropertyOwner(new PropertyNameList("Brightness,Contrast,EnableContrastDivider,Hue,Connected,Layout,Saturation,DecoderSequence,DecoderSequenceDuration"));
            this.InitialSetupCompleted();
        }

        /// <summary>
        /// Called when the initial component setup is completed.
        /// </summary>
        private void InitialSetupCompleted()
        {
        }

        #region Changes to this component must ONLY be made on the host.



        /// <summary>
        /// A null Owner yields null, because casting null to a class gives null. An Owner of any
        /// other type throws InvalidCastException.
        /// </summary>
        public IVideoOutputBase Base
        {
            get { return (VideoOutputBase)this.Owner; }
        }

        public string VideoOutputId
        {
            // This getter has no null check, unlike BoardInput, so reading it before an owner is
            // set throws NullReferenceException.
            get { return ((VideoOutputBase)this.Owner).InstanceName; }
        }

        public int BoardInput
        {
            // Returns 0 when there is no owner; otherwise it returns the Board part of the owner's
            // BoardId, which must itself be non-null.
            get { return this.Owner != null ? ((VideoOutputBase)this.Owner).BoardId.Board : 0; }
        }

        /// <summary>
        /// PossibleValues refers by name to the companion property OutputConnectorPossibleValues,
        /// so renaming either property means updating this string too. No WriteAccess is given
        /// here, unlike on Connected.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.outputconnector",
            PossibleValues = "OutputConnectorPossibleValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService",
            IsCodeDefined = true
        )]
        public string OutputConnector
        {
            get
            {
                // The path key "$Outputconnector" differs in letter case from both the property
                // name and the "#.outputconnector" attribute name, so keep its exact spelling when
                // editing. The same holds for every other path key in this class.
                return this.GetNamedPathValue<string>("$Outputconnector", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<string>("$Outputconnector", this.Owner, value);
            }
        }
        /// <summary>
        /// This is private, yet it is still referenced by name from the attribute. It asks for the
        /// list using the public property's name, "OutputConnector".
        /// </summary>
        private string OutputConnectorPossibleValues { get { return this.GetPossibleValues("OutputConnector"); } }
        
        /// <summary>
        /// Follows the same pattern as OutputConnector, with OutputFormatPossibleValues supplying
        /// the allowed values.
        /// </summary>
        [PropertyAttribute(
          ComponentAttributeName = "#.outputformat",
          PossibleValues = "OutputFormatPossibleValues",
          IsPossibleValuesDynamic = true,
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "media",
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public string OutputFormat
        {
            get
            {
                return this.GetNamedPathValue<string>("$Outputformat", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<string>("$Outputformat", this.Owner, value);
            }
        }
        private string OutputFormatPossibleValues { get { return this.GetPossibleValues("OutputFormat"); } }
        
        [PropertyAttribute(
          ComponentAttributeName = "#.outputhdformat",
          PossibleValues = "OutputHdFormatPossibleValues",
          IsPossibleValuesDynamic = true,
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "media",
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public string OutputHdFormat
        {
            get
            {
                return this.GetNamedPathValue<string>("$Outputhdformat", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<string>("$Outputhdformat", this.Owner, value);
            }
        }
        private string OutputHdFormatPossibleValues { get { return this.GetPossibleValues("OutputHdFormat"); } }


        /// <summary>
        /// This property has a getter only, so it can change only through the owner's "$Connected"
        /// path. It is the one property here that sets WriteAccess, at 1000.
        /// </summary>
        [PropertyAttribute(
          ComponentAttributeName = "#.connected",
          MinValue = 0,
          MaxValue = 100,
          IsPublic = true,
          ReadAccess = 4,
          WriteAccess = 1000,
          HttpServiceName = "media",
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public bool Connected
        {
            get
            {
                return this.GetNamedPathValue<bool>("$Connected", this.Owner);
            }
        }    
               
        /// <summary>
        /// Brightness, Contrast and Saturation all declare the range 0 to 100 through MinValue and
        /// MaxValue, rather than through a possible-values list.
        /// </summary>
        [PropertyAttribute(
          ComponentAttributeName = "#.brightness",
          MinValue = 0,
          MaxValue = 100,
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "media",
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public int Brightness
        {
            get
            {
                return this.GetNamedPathValue<int>("$Brightness", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<int>("$Brightness", this.Owner, value);
            }
        }

        [PropertyAttribute(
          ComponentAttributeName = "#.contrast",
          MinValue = 0,
          MaxValue = 100,
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "media",
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public int Contrast
        {
            get
            {
                return this.GetNamedPathValue<int>("$Contrast", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<int>("$Contrast", this.Owner, value);
            }
        }

        [PropertyAttribute(
          ComponentAttributeName = "#.saturation",
          MinValue = 0,
          MaxValue = 100,
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "media",
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public int Saturation
        {
            get
            {
                return this.GetNamedPathValue<int>("$Saturation", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<int>("$Saturation", this.Owner, value);
            }
        }

        /// <summary>
        /// Hue uses a dynamic possible-values list, supplied by HueRange, instead of fixed MinValue
        /// and MaxValue bounds.
        /// </summary>
        [PropertyAttribute(
          ComponentAttributeName = "#.hue",
          PossibleValues = "HueRange",
          IsPossibleValuesDynamic = true,
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "media",
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public int Hue
        {
            get
            {
                return this.GetNamedPathValue<int>("$Hue", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<int>("$Hue", this.Owner, value);
            }
        }
        /// <summary>
        /// Unlike the OutputConnector and OutputFormat companions, this one is public.
        /// </summary>
        public string HueRange { get { return this.GetPossibleValues("Hue"); } }



        [PropertyAttribute(
         ComponentAttributeName = "#.bgcolor",
         PossibleValues = "BgColorPossibleValues",
         IsPossibleValuesDynamic = true,
         IsPublic = true,
         ReadAccess = 4,
         HttpServiceName = "media",
         ServiceName = "VideoOutputManagerService",
         IsCodeDefined = true
        )]
        public string BgColor
        {
            get
            {
                return this.GetNamedPathValue<string>("$Bgcolor", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<string>("$Bgcolor", this.Owner, value);
            }
        }
        public string BgColorPossibleValues { get { return this.GetPossibleValues("BgColor"); } }

        [PropertyAttribute(
         ComponentAttributeName = "#.enablecontrastdivider",
         IsPublic = true,
         ReadAccess = 4,
         HttpServiceName = "media",
         ServiceName = "VideoOutputManagerService",
         IsCodeDefined = true
        )]
        public bool EnableContrastDivider
        {
            get
            {
                return this.GetNamedPathValue<bool>("$Enablecontrastdivider", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<bool>("$Enablecontrastdivider", this.Owner, value);
            }
        }
        
        [PropertyAttribute(
	        ComponentAttributeName = "#.layout",
            PossibleValues = "LayoutPossibleValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService",
            IsCodeDefined = true
        )]
        public string Layout
        {
            get
            {
                return this.GetNamedPathValue<string>("$Layout", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<string>("$Layout", this.Owner, value);
            }
        }
        public string LayoutPossibleValues { get { return this.GetPossibleValues("Layout"); } }



        /// <summary>
        /// MaxSize caps the sequence text at 255 characters. The getter and setter themselves apply
        /// no limit.
        /// </summary>
        [PropertyAttribute(
          ComponentAttributeName = "#.decodersequence",
          IsPublic = true,
          ReadAccess = 4,
          HttpServiceName = "media",
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true,
          MaxSize = 255
        )]
        public string DecoderSequence
        {
            get
            {
                return this.GetNamedPathValue<string>("$Decodersequence", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<string>("$Decodersequence", this.Owner, value);
            }
        }

        /// <summary>
        /// The duration is measured in seconds and must lie between 5 and 600. For example, a value
        /// of 30 means thirty seconds.
        /// </summary>
        [PropertyAttribute(
	        ComponentAttributeName = "#.decodersequenceduration",
	        MinValue = 5,
	        MaxValue = 600,
            MeasuringUnit = "sec",
	        IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService",
            IsCodeDefined = true
        )]
        public int DecoderSequenceDuration
        {
            get
            {
                return this.GetNamedPathValue<int>("$Decodersequenceduration", this.Owner);
            }
            set
            {
                this.SetNamedPathValue<int>("$Decodersequenceduration", this.Owner, value);
            }
        }
        

        /// <summary>
        /// This is marked non-public and has no setter. ConnectionType below follows the same
        /// pattern.
        /// </summary>
        [PropertyAttribute(
	        ComponentAttributeName = "#.codecs",
	        IsPublic = false,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService",
            IsCodeDefined = true
        )]
        public string Codecs
        {
            get
            {
                return this.GetNamedPathValue<string>("$Codecs", this.Owner);
            }
        }


        [PropertyAttribute(
	        ComponentAttributeName = "#.connectiontype",
	        IsPublic = false,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService",
            IsCodeDefined = true
        )]
        public string ConnectionType
        {
            get
            {
                return this.GetNamedPathValue<string>("$Connectiontype", this.Owner);
            }
        }

        /// <summary>
        /// Returns null when there is no owner, and otherwise returns the owner's RemoteCpu as it
        /// stands.
        /// </summary>
        public BoardInfoBoardCpuInfo RemoteCpu { get {  return this.Owner != null ? ((VideoOutputBase)this.Owner).RemoteCpu: null; } }


        public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        #endregion//changes to this component must only be made on the host

        /// <summary>
        /// Returns null for any property list, so callers must handle a null result.
        /// </summary>
        public VariantList GetStatus(PropertyNameList propNameList)
        {
            VariantList returnValue = null;
            return returnValue;
        }

        /// <summary>
        /// Each read calls GetDecoderList on the owner again. Because the as-cast gives null when
        /// there is no owner, the call then throws NullReferenceException.
        /// </summary>
        public List<Ion.Services.Media.IVideoDecoder> VideoDecoderList { get { return (this.Owner as VideoOutputBase).GetDecoderList(); } }

        /// <summary>
        /// Returns an empty string when there is no owner. Otherwise it formats the board id
        /// followed by the connector in parentheses, for example "&lt;board&gt;
        /// (&lt;connector&gt;)", reading OutputConnector through the owner's path.
        /// </summary>
        public override string ToString()
        {
            StringBuilder Str = new StringBuilder();
            if(this.Owner != null)
            { 
                Str.AppendFormat("{0} ({1})", ((VideoOutputBase)this.Owner).BoardId, this.OutputConnector);
            }
            return Str.ToString(); 
        }   
    }
}
