/*
 * Sets up the video sensor handlers that share this base. The constructor links each sensor to its
 * image-configuration persistence service. If an exported image configuration exists it is
 * imported; otherwise one is built from the sensor's own mapped properties. The constructor then
 * decides whether the result is propagated to the sensor and saved. Every configuration built here
 * has OpZoom forced to the app's backup zoom level, and construction ends by registering events
 * and seeding the database through the service stored on the sensor base. Most PTZ, preset,
 * privacy, text and ICR operations here only report NotImplemented, while capability queries read
 * the PTZ command list passed in at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.ServiceIntegration;
using Ion.Services.Media.Common;
using System.Xml.Serialization;
using Ion.Services.Media.Data;
using Ion.Services.Media.Video.Domain;
using Ion.Services.Media.Common.ImageProcessing.Domain;
using Ion.Services.Media.Common.ImageProcessing.DataPersistence;

namespace Ion.Services.Media.Video
{
    public abstract partial class VideoSensorCommon : DataObject, IVideoSensor, ICommonVideoSensor, IImagingFeatures
    {
        /// <summary>
        /// PTZ commands this handler accepts, as passed to the constructor. SupportPtzCommand,
        /// SupportPtzPrivacy and SupportText all look commands up in this list.
        /// </summary>
        protected IList<PtzCommandType> SupportedPtzCommands { get; }

        /// <summary>
        /// The order of steps matters. The service is created from the sensor base's type and
        /// linked to the app. It then receives imageConfig and, in most paths, initializes
        /// properties from it, and its events are registered. Only then is it stored on the sensor
        /// base and asked to fill the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands)
            : base("VideoSensor", typeof(VideoSensorCommon), true)
        {
            // Cleared only in the branches below that refresh from the current sensor state. Its
            // final value goes to InitDbContent to say whether to save and propagate.
            bool saveAndPropagate = true;
            ExportImageConfiguration exportedImageConfig = null;
            DataObject imageConfig = null;
            // Mapping from property names to image-configuration entries, used by both branches
            // below. Only data elements whose names appear in it are copied into imageConfig.
            DataElementCollection map = MapImageConfig();
            // Set only when no exported configuration exists. In the other branch null reaches
            // InitDbContent.
            string errorMessage = null;
            this.Base = videoSensorBase;
            this.SupportedPtzCommands = supportedPtzCommands;

            // Activator.CreateInstance builds the service from the type named by the sensor base,
            // using its parameterless constructor. The as-cast succeeds only for types derived
            // from Old_HttpSensorImageConfigPersistenceService.
            Old_HttpSensorImageConfigPersistenceService oldImageConfigPersistenceService = Activator.CreateInstance((videoSensorBase.HttpSensorImageConfigPersistenceServiceType)) as Old_HttpSensorImageConfigPersistenceService;
            // A type that does not derive from the expected base class is reported as InvalidState
            // through the exception framework.
            if (oldImageConfigPersistenceService == null)
            {
                ExceptionFramework.Instance.ForwardException(ExceptionCode.InvalidState, Common.Constants.MediaId, String.Format("http://testing:21/VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): HttpSensorImageConfigPersistenceServiceType type has not been derived from Old_HttpSensorImageConfigPersistenceService"), true);
            }
            // Gives the service the running media application, which is the kernel's bootstrap app
            // cast to MediaApp.
            oldImageConfigPersistenceService.Media = ((MediaApp)(Kernel.Instance.BootStrapApp));

            #region import and migrimate image configuration

            //import Exported image config
            Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): Counter = '{0}': Previous values imported from exported image configuration '{1}': Importing exported image configuration.", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString());
            // A null result selects the branch that builds the configuration from the sensor's
            // current property values. A non-null result is stored on the service and applied as
            // the starting configuration.
            exportedImageConfig = oldImageConfigPersistenceService.ImportExportedImageConfig();
            if (exportedImageConfig == null)
            {
                /****************************************************************************************/
                /* 
                    Scenarios which reach the following section:
                    1. The sensor is supported on first boot of this firmware version.
                       In this case, the sensor image configuration is saved in the image configuration DB immediately.

                    2. A hardware revision change.

                    3. Database deleted as a result of firmware upgrade.
                    The DB gets deleted on firmware update as the media APP needs to be rebooted only if DB deleted.
                    The DB should also be deleted if upgrade require a DB migration. The media APP will need to rebooted in this case.
                    Therefore, nothing special need to be done on the media APP version upgrade except deleting the DB (by increasing the update version of the media APP).
                    The updates of the media APP, compared to the previous version, running on IP cameras or encoders, should always cause the APP to reboot   
                     
                    4. COM2 hardware of the video sensor changed as a result of upgrade or downgrade.
                */
                

                Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): Counter = '{0}': Exported image configuration could not be retrieved. Online sensor property values will be used.", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1));

                // A fresh ImageConfig data object, typed to the concrete sensor class rather than
                // to VideoSensorCommon.
                imageConfig = new DataObject("ImageConfig", this.GetType());
                // Copies each data element that has an entry in the map, carrying over both
                // NewValue and Value. The element type is the runtime type of the mapped Value, so
                // that Value must be non-null.
                foreach (DataElement imageProp in this.DataElements)
                {
                    if (map.Get(imageProp.Name) != null)
                        imageConfig.AddDataElement(map.Get(imageProp.Name).Value.GetType(), new DataElement(map.Get(imageProp.Name).NewValue, map.Get(imageProp.Name).Value, map.Get(imageProp.Name).Name));
                }
                // Update runs before the OpZoom override below, so the override is the last write
                // to that element.
                imageConfig.Update();
                // Only persistence is switched off in this branch. PropagateSaveOnOff is left as
                // the service had it, unlike the exported-configuration branch.
                oldImageConfigPersistenceService.PersistConfigurations = false;

                //this is the VOP zoom value before being converted
                imageConfig.Get("OpZoom").Value = MediaApp.Instance.BackupSensorZoomLevel;

                Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): Counter = '{0}': Sensor handler: '{1}': Exported image configuration could not be retrieved. Online sensor property values will be used: ImageConfiguration='{2}'.", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), imageConfig.ToString());

                //Set the init procedure result for the backup camera. This errorMessage will be notified to the handlers if this sensor propagation failure in the video input manager
                errorMessage = oldImageConfigPersistenceService.GetErrorMessageOnCdbNotFound();

                // The per-type initialization below runs only when the service raises the
                // migration flag and is an HttpImageCdbPersistence, whose Location the replacement
                // services need. The remaining clauses compare the sensor with MediaApp's primary
                // and secondary sensors and their saved flags.
                if (oldImageConfigPersistenceService.NewSensorsMigratingToV4SWManageConfiguarion && oldImageConfigPersistenceService is HttpImageCdbPersistence && (videoSensorBase != MediaApp.Instance.PrimarySensor || videoSensorBase != MediaApp.Instance.SecondarySensor || !MediaApp.Instance.PrimarySensorSaved || !MediaApp.Instance.SecondarySensorSaved))
                {
                    Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): Counter = '{0}': Sensor handler: '{1}': {2} sensor in attendance.", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), this.GetType());

                    // On-chip sensors get the on-chip persistence service. The CameraWorks and
                    // Tamron kinds are excluded and fall to the analog service, together with
                    // every sensor that is not on-chip.
                    if (videoSensorBase is VideoSensorOnChip && !(videoSensorBase is VideoSensorCameraWorks) && !(videoSensorBase is VideoSensorTamron))
                    {
                        // Local service built on the CDB persistence's Location. With saving and
                        // save propagation off, it is used only for
                        // InitializeProperties(imageConfig) and is not stored anywhere afterwards.
                        SensorOnChipImageConfigPersistenceService tripleOPersistenceService0 = new SensorOnChipImageConfigPersistenceService((videoSensorBase as VideoSensorOnChip), ((HttpImageCdbPersistence)(oldImageConfigPersistenceService)).Location);
                        tripleOPersistenceService0.PersistConfigurations = false;
                        tripleOPersistenceService0.PropagateSaveOnOff = false;

                        tripleOPersistenceService0.InitializeProperties(imageConfig);
                    }
                    else
                    {
                        // Same steps as the on-chip case, but using the analog persistence service
                        // built on the same Location.
                        SensorAnalogImageConfigPersistenceService tripleOPersistenceService0 = new SensorAnalogImageConfigPersistenceService((videoSensorBase), ((HttpImageCdbPersistence)(oldImageConfigPersistenceService)).Location);
                        tripleOPersistenceService0.PersistConfigurations = false;
                        tripleOPersistenceService0.PropagateSaveOnOff = false;

                        tripleOPersistenceService0.InitializeProperties(imageConfig);
                    }

                    // Propagation decision. A saved primary sensor is pushed by MediaApp. A saved
                    // secondary sensor runs its own PropagateConfiguration. Any other sensor only
                    // refreshes, which clears saveAndPropagate.
                    if (videoSensorBase == MediaApp.Instance.PrimarySensor && MediaApp.Instance.PrimarySensorSaved)
                    {
                        Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): Counter = '{0}': Sensor handler: '{1}': Propagating saved configuration to sensor.", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString());
                        MediaApp.Instance.PropagatePrimarySensorConfiguration();
                    }
                    else if (videoSensorBase == MediaApp.Instance.SecondarySensor && MediaApp.Instance.SecondarySensorSaved)
                    {
                        Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): Counter = '{0}': Sensor handler: '{1}': Propagating saved configuration to sensor.", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString());
                        // The secondary sensor's propagation is wrapped in an Action and handed to
                        // StartThenAbortAfterMic with 3500. The primary case instead calls
                        // MediaApp directly on the constructor's path.
                        new Action(() =>
                        {
                            PropagateConfiguration();
                        }).StartThenAbortAfterMic(3500);
                    }
                    else
                    {
                        Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): Counter = '{0}': Sensor handler: '{1}': Refreshing configuration to exported configuration (from current sensor state).", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString());
                        // With false, the final InitDbContent call is told not to save and
                        // propagate this configuration.
                        saveAndPropagate = false;
                    }
                }
            }
            else
            {
                Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): Counter = '{0}': Previous values imported from exported image configuration '{1}': Applying exported image config.", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), exportedImageConfig.ToString());

                // The imported configuration is stored on the service before the
                // InitializeProperties call below.
                oldImageConfigPersistenceService.ExportedImageConfig = exportedImageConfig;

                oldImageConfigPersistenceService.PersistConfigurations = false; //no need to save during propagation
                // Save propagation is also switched off here. The no-export branch switches off
                // only persistence on this service.
                oldImageConfigPersistenceService.PropagateSaveOnOff = false;

                //needed to determine value type to save to db
                imageConfig = new DataObject("ImageConfig", this.GetType());
                // Same name-filtered copy as in the other branch. The mapped values' runtime types
                // decide the element types stored in the database.
                foreach (DataElement imageProp in this.DataElements)
                {
                    if (map.Get(imageProp.Name) != null)
                        imageConfig.AddDataElement(map.Get(imageProp.Name).Value.GetType(), new DataElement(map.Get(imageProp.Name).NewValue, map.Get(imageProp.Name).Value, map.Get(imageProp.Name).Name));
                }
                imageConfig.Update();

                //this is the VOP zoom value before being converted
                imageConfig.Get("OpZoom").Value = MediaApp.Instance.BackupSensorZoomLevel;

                // Unlike the no-export branch, the constructor's own service initializes the
                // properties here, with both persistence and save propagation off.
                oldImageConfigPersistenceService.InitializeProperties(imageConfig);

                Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.VideoSensorCommon(VideoSensorBase videoSensorBase, IList<PtzCommandType> supportedPtzCommands): Counter = '{0}':Image configuration retrieved '{1}', ImageConfiguration='{2}':Importing exported image config.", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), imageConfig.ToString());

                // Same primary, secondary or refresh decision as in the no-export branch, but
                // without trace lines for the two saved cases.
                if (videoSensorBase == MediaApp.Instance.PrimarySensor && MediaApp.Instance.PrimarySensorSaved)
                {
                    MediaApp.Instance.PropagatePrimarySensorConfiguration();
                }
                else if (videoSensorBase == MediaApp.Instance.SecondarySensor && MediaApp.Instance.SecondarySensorSaved)
                {
                    // Same deferred PropagateConfiguration call through StartThenAbortAfterMic
                    // with 3500 as in the other branch.
                    new Action(() =>
                    {
                        PropagateConfiguration();
                    }).StartThenAbortAfterMic(3500);
                }
                else
                {
                    Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorBase.VideoSensorBase(): Counter = '{0}': Sensor handler: '{1}': Refreshing configuration to exported configuration (from current sensor state).", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString());
                    saveAndPropagate = false;
                }

            }
            #endregion

            // imageConfig is non-null here because both branches build it. Events are registered
            // on it before the service is attached to the sensor base. InitDbContent runs last and
            // receives the saveAndPropagate decision and any CDB-not-found error message.
            oldImageConfigPersistenceService.RegisterEvents(imageConfig);
            videoSensorBase.HttpSensorImageConfigPersistenceService = oldImageConfigPersistenceService;
            videoSensorBase.HttpSensorImageConfigPersistenceService.InitDbContent(imageConfig, saveAndPropagate, errorMessage);
        }

        /// <summary>
        /// Callback that Initialize registers for ConfigurationUpdateEvent. It writes one verbose
        /// trace line per updated property name and has no other effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConfigurationUpdated(List<String> updateProperties)
        {
            foreach (string updateProperty in updateProperties)
            {
                Logger.TraceVerbose(Common.Constants.MediaTraceGroup.SENSOR, ref Common.Constants.MediaId, "VideoSensorCommon.videoSensor_PropertyUpdated(): Counter '{0}': Sensor handler: '{1}': name '{2}' update notification received.", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), updateProperty);
            }
        }

        /// <summary>
        /// Until IsInitialized is true, the base DataObject text is returned. Afterwards it returns
        /// a summary of app version, device, sensor type, versions and sensor format, which most
        /// trace and exception messages in this class embed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            if (!IsInitialized())
                return base.ToString();
            else
                return String.Format("AppVersion='{0}', I/O URI='VideoInput:/Device[@type = '{1}']', SensorType='{2}', Version='{3}', HardwareVersion='{4}', SensorFormat='{5}'", MediaApp.Instance.Version, Base.Device, SensorType, Version, Base.BoardVersion, SensorFormat);
        }

        /// <summary>
        /// Starts observing nine names through the DataObject base. Most match properties declared
        /// below, such as PreciseZoom, ShutterSpeed and AutomaticExposure, while TriggerFocus and
        /// TriggerWhiteBalance are methods in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterProperties()
        {
            base.StartObserving("PreciseZoom");
            base.StartObserving("PreciseFocus");
            base.StartObserving("PreciseIris");
            base.StartObserving("CurrentAutoFocus");
            base.StartObserving("CurrentAutoIris");
            base.StartObserving("AutomaticExposure");
            base.StartObserving("TriggerFocus");
            base.StartObserving("TriggerWhiteBalance");
            base.StartObserving("ShutterSpeed");
        }

        #region IVideoSensor Members

        /// <summary>
        /// Subscribes OnConfigurationUpdated to ConfigurationUpdateEvent for this object's Fqn
        /// under the media object id. The subscription goes through the configuration provider with
        /// the app's RPC set timeout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Initialize()
        {
            DataCallbackObject dataCallbackObject = new DataCallbackObject(OnConfigurationUpdated, Constants.MediaOid, this.Fqn, "ConfigurationUpdateEvent");
            MediaApp.Instance.ConfigurationProvider.DataCallbackProviderRegister(MediaApp.Instance.RpcSetTimeoutSec, true, true, null, dataCallbackObject);
        }

        /// <summary>
        /// Fixed 30.0 frames per second at this level. VideoSensorCustom overrides it with a
        /// frame-rate comparison.
        /// </summary>
        public virtual double SourceFrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 30.0;
            }
        }

        //NOTE: this property is updated only for online camera
        public global::Ion.Services.Media.IVideoSensorBase Base
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        //NOTE: this property is updated only for online camera
        public Ion.Services.Media.Common.CameraImageType CameraImageType
        {
            // Read directly from the sensor base's CameraType each time.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Base.CameraType;
            }
        }

        //NOTE: this property is updated only for online camera
        [PropertyAttribute(ComponentAttributeName = "#.sensortype", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", IsCodeDefined = true, ServiceName = "VideoInputManagerService")]
        public virtual VideoSensorType SensorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        //NOTE: this property is updated only for online camera
        [PropertyAttribute(ComponentAttributeName = "#.sensordetected", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", IsCodeDefined = true, ServiceName = "VideoInputManagerService")]
        public virtual bool SensorDetected
        {
            // Always reports a detected sensor at this level.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        //NOTE: this property is updated only for online camera
        [PropertyAttribute(ComponentAttributeName = "#.isalive", IsPublic = false, ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", IsCodeDefined = true, ServiceName = "VideoInputManagerService")]
        public virtual bool IsAlive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        //NOTE: this property is updated only for online camera
        [PropertyAttribute(ComponentAttributeName = "#.version", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", ReadOnly = true, IsCodeDefined = true, ServiceName = "VideoInputManagerService")]
        public virtual string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        //NOTE: this property is updated only for online camera
        [PropertyAttribute(ComponentAttributeName = "#.sensorformat", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", PossibleValues = "SensorFormatPossibleValues", IsPossibleValuesDynamic = true, IsCodeDefined = true, ServiceName = "VideoInputManagerService")]
        public virtual string SensorFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        //NOTE: this property is updated only for online camera
        [PropertyAttribute(ComponentAttributeName = "#.managedsensorformat", ReadAccess = AccessRoleType.Administrator, HttpServiceName = "media", ReadOnly = true, IsCodeDefined = true, ServiceName = "VideoInputManagerService")]
        public virtual string SensorFormatInternal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public virtual int VideoInputUniqueId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Membership test on the list given to the constructor. Duplicates in that list change
        /// nothing, and an empty list rejects every command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SupportPtzCommand(PtzCommandType Command)
        {
            if (SupportedPtzCommands.Contains(Command))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts every command at this level without consulting the supported-command list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool PtzCommandValid(PtzCommandType Command)
        {
            return true;
        }

        //NOTE: this property is updated only for online camera
        public virtual bool UseForPtz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Virtual lens and exposure properties. Several of their names are the ones
        /// RegisterProperties observes.
        /// </summary>
        public virtual int PreciseZoom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public virtual int PreciseFocus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public virtual int PreciseIris
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public virtual bool CurrentAutoFocus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public virtual bool CurrentAutoIris
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public virtual ExposureMode AutomaticExposure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public virtual string ShutterSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public virtual String ShutterSpeedPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Forwards to the two-argument overload with speed 0, the nominal speed, so overriding
        /// that overload covers both calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Zoom(PtzZoomCommand Command)
        {
            this.Zoom(Command, /*nominal speed*/0);
        }

        /// <summary>
        /// At this level it only reports NotImplemented, putting the command and speed in the
        /// message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Zoom(PtzZoomCommand Command, int Speed)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:5/Zoom(PtzZoomCommand Command, int Speed = 0): Counter '{0}': Sensor handler: '{1}': Command: '{2}', Speed: '{3}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), Command, Speed), true);
        }

        /// <summary>
        /// Same pattern as Zoom: forwards to the speed overload with 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Focus(PtzFocusCommand Command)
        {
            this.Focus(Command, /*nominal speed*/0);
        }

        /// <summary>
        /// Reports NotImplemented with the focus command and speed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Focus(PtzFocusCommand Command, int Speed)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:7/ Focus(PtzFocusCommand Command, int Speed = 0): Counter '{0}': Sensor handler: '{1}': Command '{2}', Speed '{3}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), Command, Speed), true);
        }

        /// <summary>
        /// Reports NotImplemented with the iris command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Iris(PtzIrisCommand Command)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:34/Iris(PtzIrisCommand Command): Counter '{0}': Sensor handler: '{1}': Command '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), Command), true);
        }

        /// <summary>
        /// Combined zoom, focus and iris move. Here it only reports NotImplemented, with all five
        /// arguments in the message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Move(PtzZoomCommand ZoomCommand, int ZoomSpeed, PtzFocusCommand FocusCommand, int FocusSpeed, PtzIrisCommand IrisCommand)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:9/ Move(PtzZoomCommand ZoomCommand, int ZoomSpeed, PtzFocusCommand FocusCommand, int FocusSpeed, PtzIrisCommand IrisCommand): Counter '{0}': Sensor handler: '{1}': ZoomCommand '{2}', ZoomSpeed '{3}', FocusCommand '{4}', FocusSpeed '{5}', IrisCommand '{6}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), ZoomCommand, ZoomSpeed, FocusCommand, FocusSpeed, IrisCommand), true);
        }

        /// <summary>
        /// relative selects the label "Shift", otherwise "Go To Position". Each dictionary entry is
        /// appended as "key -&gt; value" between space padding, so {AF: 1} gives "AF -&gt; 1". An
        /// empty dictionary leaves the message empty, and the text always ends in a NotImplemented
        /// report.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
        {
            string action = "Go To Position";
            if (relative)
                action = "Shift";
            string message = "";
            foreach (KeyValuePair<VideoSensorCommand, int> item in Values)
                message += "              " + item.Key + " -> " + item.Value + "                  ";

            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:11/GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values): Counter '{0}': Sensor handler '{1}': Error performing '{2}' with Command to Values from Command map: '{3}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), action, message), true);
        }

		/// <summary>
		/// Reports NotImplemented with only the sensor counter and description.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void TriggerFocus()
		{
			ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:36/ TriggerFocus: Counter '{0}': Sensor handler: '{1}':", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString()), true);
		}

		/// <summary>
		/// Same NotImplemented report as TriggerFocus, under its own name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void TriggerWhiteBalance()
		{
			ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:36/ TriggerWhiteBalance: Counter '{0}': Sensor handler: '{1}':", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString()), true);
		}

		/// <summary>
		/// Expressed as an absolute GotoPosition with AF set to 1 for on and 0 for off. A subclass
		/// that implements GotoPosition therefore gets this without overriding it; at this level it
		/// ends in GotoPosition's NotImplemented report.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetAutoFocus(bool On)
        {
            Dictionary<VideoSensorCommand, int> values = new Dictionary<VideoSensorCommand, int>();
            values[VideoSensorCommand.AF] = On ? 1 : 0;

            GotoPosition(false, values);
        }

        /// <summary>
        /// Same as SetAutoFocus, but using the AS command key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetAutoIris(bool On)
        {
            Dictionary<VideoSensorCommand, int> values = new Dictionary<VideoSensorCommand, int>();
            values[VideoSensorCommand.AS] = On ? 1 : 0;

            GotoPosition(false, values);
        }

        /// <summary>
        /// Preset and home operations below all report NotImplemented at this level, passing the
        /// preset number where there is one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void GotoPreset(int Preset)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:15/GotoPreset(int Preset): Counter '{0}': Sensor handler: '{1}': Preset '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), Preset), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetPreset(int Preset)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:16/SetPreset(int Preset): Counter '{0}': Sensor handler: '{1}': Preset '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), Preset), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ClearPreset(int Preset)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:17/ClearPreset(int Preset): Counter '{0}': Sensor handler: '{1}': Preset '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), Preset), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void GotoHome()
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:18/GotoHome(): Counter '{0}': Sensor handler: '{1}':", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString()), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetHome()
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:19/SetHome(): Counter '{0}': Sensor handler: '{1}':", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString()), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ClearHome()
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:20/ClearHome(): Counter '{0}': Sensor handler: '{1}':", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString()), true);
        }

        /// <summary>
        /// True only when both SetPrivacyZone and ClearPrivacyZone are in the supported list;
        /// either one alone gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool SupportPtzPrivacy()
        {
            if (SupportPtzCommand(PtzCommandType.ClearPrivacyZone) &&
                SupportPtzCommand(PtzCommandType.SetPrivacyZone))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetPrivacyZone(int Zone, Dictionary<string, object> Commands)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:22/SetPrivacyZone(int Zone,...): Counter '{0}': Sensor handler: '{1}': Zone '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), Zone), true);
        }

        /// <summary>
        /// If the NotImplemented report returns, the caller gets a count of 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int PrivacyZoneCount()
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:23/PrivacyZoneCount(): Counter '{0}': Sensor handler: '{1}':", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString()), true);
            return 0;
        }

        /// <summary>
        /// Reports NotImplemented without including the pan and tilt values in the message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetPanTilt(int Pan, int Tilt)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:35/SetPanTilt(int Pan, int Tilt) is not supported: Counter '{0}': Sensor handler: '{1}':", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString()), true);
        }

        /// <summary>
        /// Requires all three of SetLine, ClearLine and TextLineCount to be in the supported list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool SupportText()
        {
            if (SupportPtzCommand(PtzCommandType.SetLine)
                && SupportPtzCommand(PtzCommandType.ClearLine)
                && SupportPtzCommand(PtzCommandType.TextLineCount))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns 0 lines if the NotImplemented report returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int TextLineCount()
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:27/TextLineCount(): Counter '{0}': Sensor handler: '{1}':", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString()), true);
            return 0;
        }

        /// <summary>
        /// The message names only the line; the Commands dictionary is not included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetSensorText(int Line, Dictionary<string, object> Commands)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:28/SetLine(int Line): Counter '{0}': Sensor handler: '{1}': Line '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), Line), true);
        }

        /// <summary>
        /// Turns the ICR command on or off.
        /// </summary>
        public virtual bool ICR
        {
            // The getter always reads on. The setter accepts true silently and reports
            // NotImplemented only for false.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!value)
                {
                    ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:38/ICR(bool value): Counter '{0}': Sensor handler: '{1}': ICRCommand '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), value), true);
                }
            }
        }

        public virtual bool AutoICR
        {
            // Mirror of ICR: it reads false, and only an attempt to switch it on is reported.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value)
                {
                    ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:39/AutoICR(PtzICRCommand Command): Counter '{0}': Sensor handler: '{1}': ICRCommand '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), value), true);
                }
            }
        }

        public virtual int AutoICRThresholdLevel
        {
            // Reads 0, and every write is reported as NotImplemented whatever the level.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:40/AutoICR(PtzICRCommand Command): Counter '{0}': Sensor handler: '{1}': ICRCommand '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), value), true);
            }
        }

        /// <summary>
        /// Default capability at this level: on-chip zoom only.
        /// </summary>
        public virtual VideoSensorAvailableZoomModes AvailableZoomModes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return VideoSensorAvailableZoomModes.OnChipZoom;
            }
        }

        /// <summary>
        /// Default focus capability at this level: contrast-detecting focus.
        /// </summary>
        public virtual VideoSensorAvailableFocusModes AvailableFocusModes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return VideoSensorAvailableFocusModes.ContrastDetectingFocus;
            }
        }

        public virtual bool DigitalZoomEnable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Plain virtual auto-property. VideoSensorCustom.SetConfigToDestination assigns ZoomLevel
        /// to itself.
        /// </summary>
        public virtual int ZoomLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public virtual bool BootLastZoomLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Reports NotImplemented with the ROM version in the message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateVersion(int romVersion)
        {
            ExceptionFramework.Instance.ForwardException(ExceptionCode.NotImplemented, Common.Constants.MediaId, string.Format("http://testing:42/UpdateVersion(int romVersion): Counter '{0}': Sensor handler: '{1}': RomVersion '{2}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), romVersion), true);
        }

        /// <summary>
        /// Does nothing at this level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetLastZoomPosition()
        {
        }

        /// <summary>
        /// Ignores enable at this level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SlowCapture(bool enable)
        {
        }

        /// <summary>
        /// Rebuilds the image configuration from every data element, choosing the stored type by
        /// property kind. It pushes the result through the sensor base's persistence service with
        /// forced reinitialization, then reinitializes the properties and saves to flash. Unlike
        /// the constructor, it reads each mapped entry through the indexer without a null test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ForceConfiguration(BoardInfoBoardType boardType)
        {
            DataObject imageConfig = new DataObject("ImageConfig", this.GetType());
            DataElementCollection mappedImageConfig = MapImageConfig();
            foreach (DataElement imageProp in DataElements)
            {
                // Bool, int and string properties are stored with fixed types. Enum properties
                // take the runtime type of the mapped NewValue, so that NewValue must be non-null.
                if (imageProp is PropertyBool)
                {
                    imageConfig.AddDataElement(typeof(bool), new DataElement(mappedImageConfig[imageProp.Name].NewValue, mappedImageConfig[imageProp.Name].Value, mappedImageConfig[imageProp.Name].Name));
                }
                else if (imageProp is PropertyInt)
                {
                    // OpZoom's new value becomes the app's backup zoom level, matching the
                    // override the constructor applies after building its configuration.
                    if (String.Compare(imageProp.Name, "OpZoom") == 0)
                        imageConfig.AddDataElement(typeof(int), new DataElement(MediaApp.Instance.BackupSensorZoomLevel, mappedImageConfig[imageProp.Name].Value, mappedImageConfig[imageProp.Name].Name));
                    else
                        imageConfig.AddDataElement(typeof(int), new DataElement(mappedImageConfig[imageProp.Name].NewValue, mappedImageConfig[imageProp.Name].Value, mappedImageConfig[imageProp.Name].Name));
                }
                else if (imageProp is PropertyString)
                {
                    imageConfig.AddDataElement(typeof(string), new DataElement(mappedImageConfig[imageProp.Name].NewValue, mappedImageConfig[imageProp.Name].Value, mappedImageConfig[imageProp.Name].Name));
                }
                else if (imageProp is PropertyEnum)
                {
                    imageConfig.AddDataElement(mappedImageConfig[imageProp.Name].NewValue.GetType(), new DataElement(mappedImageConfig[imageProp.Name].NewValue, mappedImageConfig[imageProp.Name].Value, mappedImageConfig[imageProp.Name].Name));
                }
                else
                {
                    // Any other property kind is reported as InvalidState. If the report returns,
                    // break ends the loop, so later elements are missing from imageConfig while
                    // Update and the database steps still run.
                    ExceptionFramework.Instance.ForwardException(ExceptionCode.InvalidState, Common.Constants.MediaId, String.Format("http://testing:43/VideoSensorCommon.ForceConfiguration(): Counter '{0}': Sensor handler: '{1}': Type of property '{2}' is not supported. It must derive from PropertyBool, PropertyInt, PropertyString or PropertyEnum", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), this.ToString(), imageProp.Name), true);
                    break;
                }
            }
            imageConfig.Update();

            // Retrieves the service the constructor created and stored on the sensor base, cast
            // back to its concrete base class to reach the flags set below.
            Old_HttpSensorImageConfigPersistenceService oldImageConfigPersistenceService = Base.HttpSensorImageConfigPersistenceService as Old_HttpSensorImageConfigPersistenceService;

            //disable events generation
            //database update will take place even without PropertyUpdated eventData
            oldImageConfigPersistenceService.PropagateSaveOnOff = false;
            // Persistence is switched on only around the InitDbContent call and switched off again
            // right after it.
            oldImageConfigPersistenceService.PersistConfigurations = true;

            Logger.TraceInfo(Common.Constants.MediaTraceGroup.VIDEO_INPUT_MANAGER, ref Common.Constants.MediaId, "VideoSensorCommon.ForceConfiguration(): Counter = '{0}': Image config: '{1}'", (MediaApp.Instance.VideoSensors.IndexOf(this) + 1), imageConfig.ToString());
            
            //database update will take place only if this flag is set. 
            oldImageConfigPersistenceService.ForceReinit = true;
            // Called with saveAndPropagate false and an empty error message. The constructor
            // instead passes its computed flag and a possibly null message.
            oldImageConfigPersistenceService.InitDbContent(imageConfig, false, "");
            oldImageConfigPersistenceService.PersistConfigurations = false;

            // After the database step, the same configuration is loaded into the properties and
            // FlashSaveImageConfiguration is called.
            Base.HttpSensorImageConfigPersistenceService.InitializeProperties(imageConfig);
            Base.HttpSensorImageConfigPersistenceService.FlashSaveImageConfiguration();
        }

        /// <summary>
        /// Nine feature flags combined with bitwise OR. Overrides replace the whole set.
        /// </summary>
        public virtual ImagingFeatures SupportedImagingFeatures
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ImagingFeatures.Brightness |
                       ImagingFeatures.Tint |
                       ImagingFeatures.Saturation |
                       ImagingFeatures.Sharpness |
                       ImagingFeatures.Contrast |
                       ImagingFeatures.DigitalZoom |
                       ImagingFeatures.Zoom |
                       ImagingFeatures.AutoFocus |
                       ImagingFeatures.Focus;
            }
        }

        /// <summary>
        /// Only zoom moves are advertised at this level.
        /// </summary>
        public virtual ImagingMoveOptions SupportedImagingMoveOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ImagingMoveOptions.Zoom;
            }
        }

        #endregion

    }
}
