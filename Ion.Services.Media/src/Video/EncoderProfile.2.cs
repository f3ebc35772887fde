/*
 * Holds one video encoding profile's settings, each published as an administrator-only attribute
 * of the "media" service, and registers each instance in the global service directory with a
 * one-second refresh timer. Each of the three constructors fills in the settings, from an instance
 * number, from a configuration wrapped in DefaultEncoderProfile, or by copying another profile. It
 * then calls RegisterDataObject, which derives the directory Id as InstanceId plus one.
 * InitializeConfiguration does the copying and never touches Resolution or Profile. A static
 * counter starts at 1 and can be overwritten through UpdateMaxUniqueId.
 */
using System;
using System.Text;
using Ion.Services.Media.Data;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Common.Data.Timer;
using System.IO;
using Ion.Framework.Log;
using Ion.Services.Core;
using Ion.Framework.Component;

namespace Ion.Services.Media.Video {
    /// <summary>
    /// Summary description for Video Encoding Profile
    /// (described in the Video Encoder Owners Manual)
    /// </summary>
    public class EncoderProfile : DataObject, IEncoderProfile {

        /// <summary>
        /// Zero-based instance number. RegisterDataObject derives the public Id from it, so it must
        /// be set before registration.
        /// </summary>
        private int m_InstanceId;

        #region --Constructors--

        /// <summary>
        /// Runs once per type before first use. The static counter starts at 1 until
        /// UpdateMaxUniqueId replaces it.
        /// </summary>
        static EncoderProfile() {
            s_Id = 1;
        }

        #region EncoderProfile(int id)
        /// <summary>
        /// Initializes All Generic Members with corresponding Default Values
        /// NOTE: This constructor must be called only once during the lifetime of the client-program.
        /// </summary>
        /// <param name="id">The intended Instance Identifier for this Video Input (should FOLLOW ORDINAL convention)</param>
        public EncoderProfile(int id) {
            // The instance number must be stored before RegisterDataObject runs, because
            // registration computes Id from it. Instance 0, for example, registers under Id 1.
            m_InstanceId = id;
            RegisterDataObject();
        }
        #endregion

        #region EncoderProfile(EncoderProfileConfiguration epc)
        /// <summary>
        /// Initializes The Configuration Members with corresponding values designated
        /// by the Client Programs Configuration File.
        /// </summary>
        /// <param name="epc">Object of type 'EncoderProfileConfiguration', housing Client-Program instance values</param>
        public EncoderProfile(EncoderProfileConfiguration epc) {
            
            // The configuration is first wrapped in a DefaultEncoderProfile and then copied. The
            // instance number therefore comes from that wrapper's InstanceId rather than being
            // passed in.
            InitializeConfiguration(new DefaultEncoderProfile(epc));
            RegisterDataObject();
        }
        #endregion

        #region EncoderProfile(int instanceId, EncoderProfile defaultEP)
        /// <summary>
        /// Initializes This Object identically to the Device Profile "Default_Encoder".
        /// This is used when an external request is made of EP0, yet, it is virtual.
        /// NOTE: The Instance IS NOT 0
        /// </summary>
        public EncoderProfile(int instanceId, EncoderProfile defaultEP) {
            // InitializeConfiguration also copies defaultEP's InstanceId. The next line replaces
            // it, so this object takes every setting from defaultEP except its identity.
            InitializeConfiguration(defaultEP);
            m_InstanceId = instanceId;
            // RegisterDataObject reassigns Id as InstanceId + 1, so the Id that ends up registered
            // is one above instanceId; instance 3, for example, registers as 4.
            Id = instanceId;
            RegisterDataObject();
        }

        #endregion


        #region RegisterDataObject()
        /// <summary>
        /// Order matters here. Id is computed, the object is added to the directory under it, and
        /// the one-second interval and the Update handler are in place before Start, so the first
        /// tick already reaches Update.
        /// </summary>
        private void RegisterDataObject() {
            try {
                //Add this service to the ion list of services handled by this client program
                Id = InstanceId + 1;
                // If this Add throws, the timer setup and Start below are skipped.
                GlobalServices.TheServiceDirectory.Add(this.Id, this);
                RefreshTimerInMilliseconds = 1000;
                // Update runs on every Refresh tick, here once per 1000 milliseconds.
                Refresh.Tick += Update;
                Start();
                Log.Write(LogLevel.INFORMATION, "Created EncoderProfile {0} ", this);
            }
            catch (Exception e) {
                // Failures are only logged, with the instance number and message. The constructor
                // still returns an object, which may not be in the directory or may have no
                // running timer.
                Log.Write(LogLevel.ERROR, "Failed to Create EncoderProfile {0} :  {1}", InstanceId, e.Message);
            }
        }
        #endregion


        #region InitializeConfiguration(EncoderProfile defaultEP)

        /// <summary>
        /// Copies the instance number and seven settings from defaultEP. Resolution and Profile are
        /// not copied, so they keep whatever values they already had.
        /// </summary>
        private void InitializeConfiguration(EncoderProfile defaultEP) {
            // Overwrites any instance number set earlier. The copy constructor depends on
            // reassigning it afterwards.
            m_InstanceId = defaultEP.InstanceId;
            SkipRate = defaultEP.SkipRate;
            Quality = defaultEP.Quality;
            BitRate = defaultEP.BitRate;
            IntraInterval = defaultEP.IntraInterval;
            Name = defaultEP.Name;
            Description = defaultEP.Description;
            // This assignment has no effect, because FixedCodec's setter discards its value.
            FixedCodec = defaultEP.FixedCodec;
            Codec = defaultEP.Codec;
        }
        #endregion


        #region  UpdateMaxUniqueId(int NewMaxUniqId)
        /// <summary>
        /// Replaces the static counter outright with the given value. No comparison is made, so a
        /// smaller number lowers it.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId) {
            s_Id = NewMaxUniqId;
        }
        #endregion

        #endregion

        #region --Properties (IEncoderProfile)--

        #region  int InstanceId

        public int InstanceId {
            get { return m_InstanceId; }
        }

        #endregion

        #region  string Name

        [Property(
            ComponentAttributeName = "#.name",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MaxSize = 32)]
        public string Name { get; set; }
        #endregion

        #region  string Description

        [Property(
            ComponentAttributeName = "#.description",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MaxSize = 255)]
        public string Description { get; set; }
        #endregion

        #region  bool FixedCodec

        [Property(
            ComponentAttributeName = "#.fixedcodec",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public bool FixedCodec {
            // Always reports true regardless of any write, and InitializeConfiguration's copy of
            // it is discarded.
            get {
                return true;
            }
            set { }
        }
        #endregion

        #region  string Codec

        /// <summary>
        /// Only the two values listed in PossibleValues, "H264" and "MJPEG", are offered. The P2P
        /// connection compares the H264 value case-insensitively.
        /// </summary>
        [Property(ComponentAttributeName = "#.codec",
            PossibleValues = "H264,MJPEG",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public string Codec { get; set; }
        #endregion

        #region  string Resolution

        /// <summary>
        /// Offers nine fixed sizes, from 1920x1080 down to 352x240. InitializeConfiguration does
        /// not copy this value, so a copied profile starts without the source's resolution.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.resolution",
            PossibleValues = "1920x1080,1280x720,1024x768,800x600,720x480,704x480,640x480,704x240,352x240",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual string Resolution { get; set; }
        #endregion
        #region  int SkipRate

        /// <summary>
        /// Limited by the attribute to 1 through 250, so 0 is not an allowed value.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.skiprate",
            MinValue = 1,
            MaxValue = 250,
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int SkipRate { get; set; }
        #endregion

        #region  int Quality

        [Property(
            ComponentAttributeName = "#.quality",
            MinValue = 0,
            MaxValue = 100,
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int Quality { get; set; }
        #endregion

        #region  int BitRate

        /// <summary>
        /// The allowed range is given as a PossibleValues text, "10000 - 10000000", rather than
        /// through MinValue and MaxValue.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.bitrate",
            PossibleValues = "10000 - 10000000",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int BitRate { get; set; }
        #endregion

        #region  int IntraInterval

        /// <summary>
        /// Limited by the attribute to 0 through 1000. Unlike SkipRate, this range includes 0.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.intrainterval",
            MinValue = 0,
            MaxValue = 1000,
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int IntraInterval { get; set; }
        #endregion

        #region  string Profile

        [Property(
            ComponentAttributeName = "#.profile",
            PossibleValues = "baseline,main,high",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual string Profile { get; set; }
        #endregion


        #endregion

        #region  --Methods--


        #region ToString()
        /// <summary>
        /// RegisterDataObject's success log formats the profile through this method. The text shows
        /// Id rather than InstanceId, for example "Id: 1" for instance 0, and it leaves out
        /// Profile.
        /// </summary>
        public override string ToString() {
            return
                String.Format(
                    "[ Id: {0} Name: {1} Descr: {2} FC: {3} Codec: {4} Resolution: {5} Skiprate: {6} Quality: {7} Bitrate: {8} IntraInterval: {9}",
                    Id, Name, Description, FixedCodec, Codec, Resolution,
                    SkipRate, Quality, BitRate, IntraInterval);
        }
        #endregion

        #endregion
    }
}
