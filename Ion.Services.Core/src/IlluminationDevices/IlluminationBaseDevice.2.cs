/*
 * Abstract base for illumination devices. Each device is keyed as "device:illumination:{id}" and
 * also carries its id, board id and type. The configuring constructor loads a configuration with
 * update triggering switched off, then switches it back on and applies every registered component
 * in one batch. DoConfigure maps each configuration entry to a component by the text after its
 * last dot. AddToContextOrApply either joins a running apply batch or applies a single element
 * right away. GetConfiguration loads a configuration by id and logs any failure instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Services.Media.ManagementMessages;

namespace Ion.Services.Core.IlluminationDevices
{
    internal abstract class IlluminationBaseDevice : DataObject, IIlluminationDevice
    {
        #region Constructor/destructor
        public IlluminationBaseDevice(int id, int boardId, IlluminationDeviceType type, IConfiguration cfg)
            : base(new VariantList(string.Format("device:illumination:{0}", id), new VariantList
            {
                { "id", id },
                { "boardid", boardId },
                { "type", type },
            }))
        {
            // Triggering stays off for the whole setup. DoConfigure restores whatever value it
            // finds, so triggering remains off until the next step turns it on.
            TriggerUpdate = false;
            // The list of component names is copied before configuring, so Apply gets every
            // registered component and not only the ones present in the configuration.
            List<string> componentsToConfigure = new List<string>(this.GetRegisteredComponents());
            DoConfigure(cfg.ConvertToVariantList(true));

            TriggerUpdate = true;
            Apply(componentsToConfigure);
        }

        /// <summary>
        /// This constructor neither configures nor applies anything. It only stamps the creation
        /// time.
        /// </summary>
        public IlluminationBaseDevice(int id, int boardId, IlluminationDeviceType type)
            : base(new VariantList(string.Format("device:illumination:{0}", id), new VariantList
            {
                { "id", id },
                { "boardid", boardId },
                { "type", type },
            }))
        {
            this.Createtimestamp = this.TimestampToApply;
        }

        protected virtual void Dispose(bool disposing)
        { }

        public override void Dispose()
        {
            // Only the base disposal runs; the Dispose(bool) overload is not called from here.
            base.Dispose();
        }
        #endregion // Constructor/destructor

        #region Properties
        /// Illumination device type
        [Property(ComponentAttributeName = "#.type", IsPublic = true, IsExportable = false, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, ReadOnly = true)]
        public string Type
        {
            get
            {
                // Returns the stored device type as its enum name text.
                return GetBackingStore<IlluminationDeviceType>().ToString();
            }
        }

        /// True if diagnostics says so
        [Property(ComponentAttributeName = "#.isalive", ReadOnly = true, IsPublic = false, IsExportable = false, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public bool IsAlive
        {
            get
            {
                // Reports true on every read.
                return true;
            }
        }
        #endregion // Properties

        #region Protected methiods

        /// <summary>
        /// While a batch Apply is running, the element is queued in ApplyComponents. Otherwise it
        /// is applied at once as a one-item list. ZenvoniaIlluminator.Apply relies on the queueing
        /// path during batches.
        /// </summary>
        protected void AddToContextOrApply(string element)
        {
            if (Applying)
            {
                ApplyComponents.Add(element);
            }
            else
            {
                List<string> elements = new List<string>(1)
                {
                    element
                };
                Apply(elements);
            }
        }

        protected static IConfiguration GetConfiguration(string cfgId)
        {
            bool successfull = false;
            Exception configurationException = null;
            VariantList readVl = new VariantList();

            try
            {
                // Load signals success by returning false, so this comparison makes successfull
                // true exactly when Load returns false.
                successfull = IonApplication.Application.ConfigManager.Load(cfgId, Encoding.UTF8, out readVl) == false;
            }
            catch (Exception exc)
            {
                configurationException = exc;
            }
            finally
            {
                // Failures are only logged here. Any exception is swallowed and the method still
                // returns the list.
                if (!successfull)
                {
                    if (configurationException != null)
                    {
                        IonApplication.Application.WriteLog(IonApplication.Logging.ErrLog, configurationException, $"Attempt to get configuration {cfgId} FAILED");
                        Debug.WriteLine($"Attempt to get configuration {cfgId} FAILED:");
                        Debug.WriteLine(configurationException);
                    }
                    else
                    {
                        IonApplication.Application.WriteLog(IonApplication.Logging.ErrLog, $"Attempt to get configuration {cfgId} configuration FAILED");
                        Debug.WriteLine($"Attempt to get configuration {cfgId} FAILED");
                    }
                }
            }

            return readVl;
        }

        protected void DoConfigure(VariantList toConfigure)
        {
            bool originalTriggerUpdate = TriggerUpdate;
            try
            {
                TriggerUpdate = false;
                foreach (IVariant v in toConfigure.Variants)
                {
                    // "device.illumination.brightness" gives "brightness". A name without a dot
                    // gives LastIndexOf -1, plus 1 is 0, so the whole name is used.
                    string component = v.Name.Substring(v.Name.LastIndexOf('.')+1);
                    SetValue(component, v.Value);
                }
            }
            catch (Exception exc)
            {
                // The first exception stops the loop, so any later entries stay unset. The whole
                // input list is then dumped as XML to the debug log.
                IonApplication.Application.WriteLog(IonApplication.Logging.ErrLog, exc, "DoConfigure_DataObject received an exception configuring illumination device:");
                IonApplication.Application.WriteLog(IonApplication.Logging.DebugLog, toConfigure.ToXml());
            }
            finally
            {
                // The caller's TriggerUpdate value is restored even after an exception, and the
                // creation timestamp is reset.
                TriggerUpdate = originalTriggerUpdate;
                this.Createtimestamp = this.TimestampToApply;
            }
        }

        protected void GetStatus(Dictionary<uint, object> valuesToGet)
        {
            // The keys are copied first so the loop can overwrite values without changing the
            // collection it is enumerating. Each key is a registered component number, resolved to
            // its component name.
            foreach (uint key in valuesToGet.Keys.ToList())
            {
                valuesToGet[key] = GetValue(IonRegisteredComponents.GetComponentName(key));
            }
        }
        #endregion // Protected methiods

        #region Private methods

        /// <summary>
        /// The timer callback only forwards to the alive-changed notification.
        /// </summary>
        private void OnTimerExpired(object context, TimerEventArgs args)
        {
            OnIlluminationDeviceAliveHasChanged();
        }
        #endregion // Private methods
    }
}
