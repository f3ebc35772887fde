/*
 * Illuminator that keeps a video pipeline's light state in step with its settings by sending
 * SET_LIGHTSTATE telegrams. When a video input registers, it sends both the associated input id
 * and the sensor-link flag. When the associated input unregisters, it sends an empty input id.
 * Apply reacts to LinkToSensor and AssociatedVideoInputId: telegrams go out only outside a batch
 * apply and when a video input device is active. A LinkToSensor change also drives night-mode
 * illumination through SystemService requests.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;

namespace Ion.Services.Core.IlluminationDevices
{
    // ReSharper disable once InconsistentNaming
    internal partial class ZenvoniaIlluminator : IlluminationBaseDevice, IZenvoniaIlluminatorDevice
    {
        protected override void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Yields the registered topic first, then the unregistered topic.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            yield return new EventSubscriberAttribute(Ion.Services.Media.Constants.TOPIC_VIDEOINPUT_REGISTERED);
            yield return new EventSubscriberAttribute(Ion.Services.Media.Constants.TOPIC_VIDEOINPUT_UNREGISTERED);
        }

        private void OnVideoInputRegistered(object sender, string topicName, EventArgs e)
        {
            // Current values are read through GetValue by property name, so the telegram carries
            // the stored settings and not the event contents.
            var setLightState = new VariantList
            {
                {"inputid", GetValue(nameof(AssociatedVideoInputId))},
                {"linktosensor", GetValue(nameof(LinkToSensor))}
            };
            InternalSend(Ion.Services.Media.Constants.TELEGRAM_SET_LIGHTSTATE, setLightState, null, false);
        }

        private void OnVideoInputUnregistered(object sender, string topicName, EventArgs e)
        {
            // Only unregister arguments whose VideoInputId equals this device's stored input id
            // trigger the clear. Any other input, or any other argument type, is ignored.
            string inputId = GetValue(nameof(AssociatedVideoInputId));
            if (e is UnregisterEventArgs args && args.VideoInputId.Equals(inputId))
            {
                var setLightState = new VariantList
                {
                    {"inputid", string.Empty}
                };
                InternalSend(Ion.Services.Media.Constants.TELEGRAM_SET_LIGHTSTATE, setLightState, null, false);
            }
        }

        #region override abstract
        /// Illumination operation mode
        [Property(ComponentAttributeName = "#.mode", IsPossibleValuesDynamic = true, PossibleValues = nameof(ModePossibleValues), IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public string Mode
        { get; set; }

        /// <exclude />
        public string ModePossibleValues => GetPossibleValuesFromConfiguration(nameof(Modes).ToLower());

        /// Illumination brightness
        [Property(ComponentAttributeName = "#.brightness", MinValue = 0, MaxValue = 100, IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public int Brightness
        { get; set; }

        /// Beam width tilt is enabled in controller
        [Property(ComponentAttributeName = "#.beamwidthenabled", IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public bool BeamWidthEnabled
        { get; set; }

        /// Illumination beam width
        [Property(ComponentAttributeName = "#.beamwidth", MinValue = 0, MaxValue = 105, IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public int BeamWidth
        { get; set; }

        /// Maximum illumination beam width
        [Property(ComponentAttributeName = "#.maxbeamwidth", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public int MaxBeamWidth
        {
            get
            {
                // Fixed at 105, the same as the MaxValue declared for BeamWidth.
                return 105;
            }
        }

        /// Identification number of the video input associated to this device
        [Property(ComponentAttributeName = "#.associatedvideoinputid", PossibleValues = nameof(AssociatedVideoInputIdPossibleValues), IsPossibleValuesDynamic = true, ReadAccess = ServiceType.Http, IsPublic = true, IsExportable = true, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public int AssociatedVideoInputId
        { get; set; }

        /// <exclude />
        public string AssociatedVideoInputIdPossibleValues
        {
            get
            {
                // The choices come from the application's list of "videoInputs".
                return IonApplication.Application.QueryForPossibleValuesOf("videoInputs", "", "");
            }
        }

        /// Flag true if illuminator has to be activated at night
        [Property(ComponentAttributeName = "#.linktosensor", IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public bool LinkToSensor
        { get; set; }

        /// <exclude />
        public override bool Apply(List<string> elementsToApply)
        {
            // Elements are matched with nameof, so they must be exact property names such as
            // "LinkToSensor". Unknown names fall through the switch without any effect there.
            foreach (var element in elementsToApply)
            {
                switch (element)
                {
                    case nameof(LinkToSensor):
                        {
                            // The night-mode update runs even during a batch apply; only the
                            // telegram below is held back in that case.
                            UpdateSensorNightMode();

                            // Outside a batch, the link flag is sent only when the system reports
                            // an active video input device.
                            if (!Applying && CommonDependencies.AdditionalInfo.SystemInfo.ActiveVideoInputDevice)
                            {
                                var setLightState = new VariantList
                                {
                                    {"linktosensor", LinkToSensor}
                                };
                                InternalSend(Ion.Services.Media.Constants.TELEGRAM_SET_LIGHTSTATE, setLightState, null, false);
                            }
                        }
                        break;

                    case nameof(AssociatedVideoInputId):
                        // Uses the same guard as the LinkToSensor case before sending the new
                        // input id.
                        if (!Applying && CommonDependencies.AdditionalInfo.SystemInfo.ActiveVideoInputDevice)
                        {
                            var setLightState = new VariantList
                            {
                                {"inputid", AssociatedVideoInputId}
                            };
                            InternalSend(Ion.Services.Media.Constants.TELEGRAM_SET_LIGHTSTATE, setLightState, null, false);
                        }
                        break;
                }

                // During a batch every element, matched or not, is passed to AddToContextOrApply,
                // which queues it in ApplyComponents because Applying is true.
                if (Applying)
                {
                    AddToContextOrApply(element);
                }
            }
            // Reports success in every case.
            return true;
        }

        private void UpdateSensorNightMode()
        {
            if (LinkToSensor)
            {
                VariantList responsEvent = new VariantList();
                // The night-mode request fills responsEvent, which is read for the sensor id.
                InternalSend(Ion.Services.Media.Constants.TELEGRAM_GET_SENSOR_NIGHTMODE, null, responsEvent);

                // A missing or non-numeric sensor id falls back to 0. For example, "3" gives 3 and
                // "abc" gives 0.
                if (int.TryParse(responsEvent[Ion.Services.Media.Constants.PARAMETER_SENSORID], out int result) == false)
                {
                    result = 0;
                }

                VariantList deviceStatus = new VariantList();
                // The illumination status comes back keyed by device id as text, so the parsed
                // sensor id is turned back into a string for the lookup.
                IonApplication.Application.RequestService("SystemService", "handleinternalgetillumination", false, out deviceStatus);

                Dictionary<string, string> illumniationStatus = deviceStatus[SystemService.PARAMETER_DEVICESTATUS].ToDictionary<string>();
                // An enable request is sent only when the sensor's entry exists and reads exactly
                // "off". Any other status, or a missing entry, sends nothing.
                if(illumniationStatus.TryGetValue(result.ToString(), out string sensorStatus))
                {
                    if(sensorStatus.Equals("off"))
                    {
                        VariantList parameters = new VariantList();
                        Variant monitorVariant = new Variant()
                        {
                            { "id", result }
                        };
                        parameters[SystemService.PARAMETER_DEVICE] = monitorVariant;
                        IonApplication.Application.SendToService("SystemService", "handleinternalenableillumination", parameters);
                    }
                }
            }
            else
            {
                // When unlinked, the device is asked to deactivate, and LinkToSensor's current
                // value (false) is sent along as the component list.
                VariantList enableLight = new VariantList
                {
                    { "activated", false }
                };
                Variant componentsToBeSent = new Variant();
                componentsToBeSent.Add(nameof(LinkToSensor), LinkToSensor);
                enableLight[SystemService.PARAMETER_COMPONENTOBJECTLIST] = componentsToBeSent;
                IonApplication.Application.RequestService("SystemService", "handleinternalsetillumination", true, out _, enableLight);
            }
        }

        protected override string AddonId()
        {
            // The add-on identifier of this device type.
            return "zenvonia";
        }
        #endregion override abstract
    }
}
