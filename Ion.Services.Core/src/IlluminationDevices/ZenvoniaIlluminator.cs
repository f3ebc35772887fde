/*
 * Exposes an add-on illuminator's settings (mode, brightness, beam width and linked video input)
 * as component properties and pushes changes to the device. Each setter checks the value, stores
 * it in m_Configuration and passes the setting name to AddToContextOrApply. Apply turns the named
 * settings into an indexed VariantList for DoConfigure and, for mode, associated-input and link
 * settings, sets the day/night mode of the linked sensor. Sensors are tracked through VideoInput
 * register and unregister events, so a sensor is only switched after its input has been
 * registered.
 */
using System;
using System.Collections.Generic;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;

namespace Ion.Services.Core.IlluminationDevices
{
    class ZenvoniaIlluminator : IlluminationBaseDevice, IZenvoniaIlluminatorDevice
    {
        private const string ADDON_ID = "ADDON_ZENVONIA_ILL";

        /// <summary>
        /// Apply(null) runs before the event registration, so at startup m_InputSensors is still
        /// empty and the startup apply switches no sensor.
        /// </summary>
        public ZenvoniaIlluminator(int id, int boardId)
            : base(id, boardId, IlluminationDeviceType.Zenvonia)
        {
            AddPropertyRegInfo("Mode");
            AddPropertyRegInfo("Brightness");
            AddPropertyRegInfo("BeamWidthEnabled");
            AddPropertyRegInfo("BeamWidth");
            AddPropertyRegInfo("MaxBeamWidth");
            AddPropertyRegInfo("AssociatedVideoInputId");
            AddPropertyRegInfo("LinkToSensor");

            var svcMgr = ServiceManager.GetInstance();
            svcMgr.RegisterComponentAttributes(this);
            // settings configuration on startup
            Apply(null);

            EventManager.GetInstance().Register(this);
        }

        /// <summary>
        /// The base dispose and the event unregistration both run only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    base.Dispose(disposing);
                    EventManager.GetInstance().Unregister(this);
                }
            }
        }

        private IBaseVideoInputManager m_VideoInMgr;
        /// <summary>
        /// Keyed by the videoinput name carried in the event; only sensors that support day/night
        /// switching are kept, and a repeated registration replaces the entry.
        /// </summary>
        private Dictionary<string, IVideoSensorDayNight> m_InputSensors = new Dictionary<string, IVideoSensorDayNight>();

        private readonly Dictionary<string, uint> MODES_CONVERSION = new Dictionary<string, uint>()
        {
            { "visible", 0 },
            { "infrared", 1 }
        };

        /// <summary>
        /// Maps AssociatedVideoInputId to the sensor key; id 0 has no entry, so with id 0 no sensor
        /// is switched.
        /// </summary>
        private readonly Dictionary<int, string> SENSOR_ID_LUT = new Dictionary<int, string>
        {
            [1] = "videoinput_1:0",
            [2] = "videoinput_2:0"
        };

        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute ("VideoInput/RegisterVideoSource",   OnVideoInputRegistered),
                new EventSubscriberAttribute ("VideoInput/UnregisterVideoSource", OnVideoInputUnregistered)
            }.GetEnumerator();
        }

        private void OnVideoInputRegistered(object sender, string topicName, EventArgs e)
        {
            // The video input manager is looked up on the first registration event and cached; if
            // the lookup fails, it is tried again on the next event.
            if (this.m_VideoInMgr == null)
            {
                this.m_VideoInMgr = ServiceManager.GetInstance().GetService("VideoInputManagerService") as IBaseVideoInputManager;
            }

            if (this.m_VideoInMgr != null)
            {
                var videoInput = Convert.ToString(((EventManagerArgs)e)["videoinput"]);
                var inputSensor = this.m_VideoInMgr.GetAssociatedSensor(videoInput) as IVideoSensorDayNight;
                if (inputSensor != null)
                {
                    this.m_InputSensors[videoInput] = inputSensor;
                }
            }
        }

        private void OnVideoInputUnregistered(object sender, string topicName, EventArgs e)
        {
            var videoInput = Convert.ToString(((EventManagerArgs)e)["videoinput"]);
            // Unregistering an input that was never stored does nothing.
            if (this.m_InputSensors.ContainsKey(videoInput))
            {
                this.m_InputSensors.Remove(videoInput);
            }
        }

        /// <summary>
        /// Retrives or set the operating mode
        /// </summary>
        [Property(ComponentAttributeName = "#.mode",
                  IsPossibleValuesDynamic = true, PossibleValues = "ModePossibleValues",
                  IsPublic = true, IsExportable = true, ReadAccess = IonRole.Poweruser,
                  HttpServiceName = "system", ServiceName = "SystemService")]
        public string Mode
        {
            get { return Convert.ToString(this.m_Configuration["Mode"]); }
            set
            {
                // Only the values listed in ModePossibleValues are accepted.
                if (!AttributeValidation.CheckStringPossibleValue(value, ModePossibleValues))
                {
                    throw new InvalidRangeException();
                }

                this.m_Configuration["Mode"] = value;
                AddToContextOrApply("Mode");
            }
        }

        public string ModePossibleValues { get { return "visible,infrared"; } }

        /// <summary>
        /// Retrives or set the Brightness level
        /// </summary>
        [Property(ComponentAttributeName = "#.brightness", MinValue = 0, MaxValue = 100,
                  IsPublic = true, IsExportable = true, ReadAccess = IonRole.Poweruser,
                  HttpServiceName = "system", ServiceName = "SystemService")]
        public int Brightness
        {
            get { return Convert.ToInt32(this.m_Configuration["Brightness"]); }
            set
            {
                // Stored as 0..100 and scaled by 100 in Apply, so 40 is sent as 4000.
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }
                this.m_Configuration["Brightness"] = value;
                AddToContextOrApply("Brightness");
            }
        }

        [Property(ComponentAttributeName = "#.beamwidthenabled",
                  IsPublic = true, IsExportable = true, ReadAccess = IonRole.Poweruser,
                  HttpServiceName = "system", ServiceName = "SystemService")]
        public bool BeamWidthEnabled
        {
            get { return Convert.ToBoolean(this.m_Configuration["BeamWidthEnabled"]); }
            set
            {
                this.m_Configuration["BeamWidthEnabled"] = value;
                AddToContextOrApply("BeamWidthEnabled");
                AddToContextOrApply("BeamWidth"); // issue (or apply) a command with the new enable where BeamWidth will be 0 if disabled
            }
        }

        private const int MAX_BEAMWIDTH = 105;

        [Property(ComponentAttributeName = "#.beamwidth", MinValue = 0, MaxValue = MAX_BEAMWIDTH, IsPublic = true, IsExportable = true, ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "SystemService")]
        public int BeamWidth
        {
            get
            {
                // A disabled beam reads as 0 whatever value is stored, and Apply then sends it as
                // 255.
                if (BeamWidthEnabled) { return Convert.ToInt32(this.m_Configuration["BeamWidth"]); }
                return 0;
            }
            set
            {
                if (value < 0 || value > MAX_BEAMWIDTH) { throw new InvalidRangeException(); }
                this.m_Configuration["BeamWidth"] = value;
                AddToContextOrApply("BeamWidth");
            }
        }

        [Property(ComponentAttributeName = "#.maxbeamwidth", ReadOnly = true,
                  IsPublic = true, IsExportable = false, ReadAccess = IonRole.Poweruser,
                  HttpServiceName = "system", ServiceName = "SystemService")]
        public int MaxBeamWidth
        {
            get
            {
                // Reports 0 while beam width is disabled, matching the 0 that the BeamWidth getter
                // returns.
                if (BeamWidthEnabled) { return MAX_BEAMWIDTH; }
                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.associatedvideoinputid",
                  PossibleValues = "AssociatedVideoInputIdPossibleValues", IsPossibleValuesDynamic = true,
                  ReadAccess = IonRole.Poweruser,
                  IsPublic = true, IsExportable = true,
                  HttpServiceName = "system", ServiceName = "SystemService")]
        public int AssociatedVideoInputId
        {
            get { return Convert.ToInt32(this.m_Configuration["AssociatedVideoInputId"]); }
            set
            {
                // The allowed ids depend on how many video inputs the board reports.
                if (!AttributeValidation.CheckIntList(value, AssociatedVideoInputIdPossibleValues))
                {
                    throw new InvalidRangeException();
                }
                this.m_Configuration["AssociatedVideoInputId"] = value;
                AddToContextOrApply("AssociatedVideoInputId");
            }
        }

        public string AssociatedVideoInputIdPossibleValues
        {
            get
            {
                // Input camera counter:
                //   1 camera    = 1 input
                //   2 cameras   = 2 input
                uint inputCount = BoardInfoWrapper.GetVideoInputCount(new BoardInfoBoardCpuInfo(BoardInfoBoard.Current, BoardInfoCpu.Current));
                switch (inputCount)
                {
                    case 1:
                        return "0,1";   // for HardwareServiceHelper to set (1st time only) the associated sensor to input index 0 (if input index 1 is not associated).
                                        //  Otherwise if not mandatory, the sensor is linked to input index 1.
                    case 2:
                        return "0,1,2";
                    default:
                        m_Logger.Log(TraceModule.Component, TraceLevel.Critical, string.Format("Invalid number of video inputs ({0}).", inputCount));
                        return "0";
                }
            }
        }

        [Property(ComponentAttributeName = "#.linktosensor",
                  IsPublic = true, IsExportable = true, ReadAccess = IonRole.Poweruser,
                  HttpServiceName = "system", ServiceName = "SystemService")]
        public bool LinkToSensor
        {
            get { return Convert.ToBoolean(this.m_Configuration["LinkToSensor"]); }
            set
            {
                this.m_Configuration["LinkToSensor"] = value;
                AddToContextOrApply("LinkToSensor");
            }
        }

        /// <summary>
        /// Apply the new configuration to the unmanaged interface
        /// </summary>
        /// <param name="elementsToApply">List of configuration items to apply</param>
        /// <returns></returns>
        public override bool Apply(List<string> elementsToApply)
        {
            IonResult ret = IonResult.Success;
            bool altSettings = false;

            // A null list is the startup case: mode, brightness and beam width are sent, and
            // because Mode is among them the sensor update runs too.
            if (elementsToApply == null)
            {
                elementsToApply = new List<string>() { "Mode", "Brightness", "BeamWidth" };
            }

            VariantList conf = new VariantList();
            // Each setting goes to a fixed slot of the list: 0 for mode, 1 for brightness, 2 for
            // beam width; infrared, for example, is sent as 1 in slot 0.
            foreach (string item in elementsToApply)
            {
                if (string.Compare(item, "Mode") == 0)
                {
                    uint mode;
                    if (!this.MODES_CONVERSION.TryGetValue(Mode, out mode))
                    {
                        mode = 0; // visible
                    }
                    conf.Insert(mode, 0);
                    altSettings = true;
                }
                if (string.Compare(item, "Brightness") == 0)
                {
                    conf.Insert((uint)(Brightness * 100), 1);
                }
                // BeamWidth is inverted and scaled to 0..255: 105 gives 0, 0 gives 255, and 52
                // gives (53 / 105) * 255 = 128.7, which the uint cast truncates to 128.
                if (string.Compare(item, "BeamWidth") == 0)
                {
                    // Get a value between 0 (wide beam) and 255 (low angle beam)
                    uint width = (uint)((MAX_BEAMWIDTH - BeamWidth) / (float)MAX_BEAMWIDTH * 255f);
                    conf.Insert(width, 2);
                }
                // Associated-input and link changes send nothing to the device; they only trigger
                // the sensor update.
                if (string.Compare(item, "AssociatedVideoInputId") == 0)
                {
                    altSettings = true;
                }
                if (string.Compare(item, "LinkToSensor") == 0)
                {
                    altSettings = true;
                }
            }

            // Update Sensor on configuration change
            if (altSettings)
            {
                UpdateSensorNightMode();
            }

            // Update unmanaged interface on configuration change
            if (conf.Count > 0)
            {
                // Skipped when only associated-input or link settings changed, since those add
                // nothing to conf.
                DoConfigure(conf);
            }
            return (ret == IonResult.Success);
        }

        private void UpdateSensorNightMode()
        {
            // With LinkToSensor true, AssociatedVideoInputId 2 and Mode infrared, the sensor
            // registered as videoinput_2:0 is set to Night, and any other mode sets Day. If the
            // link is off, the id has no key, or the sensor is not registered, nothing changes.
            if (LinkToSensor)
            {
                string key = string.Empty;
                if (SENSOR_ID_LUT.TryGetValue(AssociatedVideoInputId, out key))
                {
                    IVideoSensorDayNight sensorDayNight = null;
                    if (this.m_InputSensors.TryGetValue(key, out sensorDayNight))
                    {
                        sensorDayNight.SetDayNightMode(Mode == "infrared" ? VideoSensorDayNightMode.Night : VideoSensorDayNightMode.Day);
                    }
                }
            }
        }

        protected override string AddonId()
        {
            return ADDON_ID;
        }
    }
}
