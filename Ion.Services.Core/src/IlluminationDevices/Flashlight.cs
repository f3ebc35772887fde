/*
 * Drives a flashlight addon with one intensity value derived from the Enabled, Activated and
 * stored Brightness properties and from the current battery-current and temperature health
 * condition. Each setter that can change the output queues the single element BrightnessToApply.
 * Apply reads that computed property when it runs, so a deferred batch sends the value for the
 * state at that moment. A subscription to health condition changes re-applies on every such
 * change, and Dispose removes it. The configuration comes from GetFlashlightConfiguration, which
 * creates a record from the template when none is stored.
 */
namespace Ion.Services.Core.IlluminationDevices
{
    using System;
    using System.Collections.Generic;
    using System.Transactions;

    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Services.Core.Common;
    using Ion.Services.Core.Data;
    using Ion.Framework.TimerManager;

    /// <summary>
    /// Flashlight-specific illumination device
    /// </summary>
    internal class Flashlight : IlluminationBaseDevice
    {
        /// <summary>
        /// Addon identifier
        /// </summary>
        const string ADDON_ID = "ADDON_FLASHLIGHT";

        /// <summary>
        /// Identifier of the intensity configuration value
        /// </summary>
        const uint CONFIGURE_ID_INTENSITY = 0;

        /// <summary>
        /// Not stored in m_Configuration, so it starts false and the flashlight is off after each
        /// construction, whatever was stored before.
        /// </summary>
        bool m_Activated;
        IHealthCheckManager m_HealthMgr = HealthCheckManager.GetInstance();

        /// <summary>
        /// Flashlight constructor
        /// </summary>
        public Flashlight(int id, int boardId) :
            base(id, boardId, IlluminationDeviceType.Flashlight, GetFlashlightConfiguration((((int)IlluminationDeviceType.Flashlight << 16) + id).ToString()))
        {

            // Report properties
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Activated");
            AddPropertyRegInfo("Brightness");
            AddPropertyRegInfo("ManagedBrightness");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);

            // Because m_Activated is still false, this sends an intensity of 0.
            Apply(null);

            // Subscribed after the initial Apply; from here on every health condition change calls
            // Apply(null).
            m_HealthMgr.HealthCheckConditionChanged += new HealthConditionChanged(UpdateThreatLevel);
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // A new delegate for the same target and method compares equal, so this removes the
            // handler added in the constructor.
            m_HealthMgr.HealthCheckConditionChanged -= new HealthConditionChanged(UpdateThreatLevel);
        }

        /// <summary>
        /// Whether the Flashlight is activated
        /// </summary>
        #region Enabled
        [Property(
            ComponentAttributeName = "#.enabled",
            IsPublic = true,
            IsExportable = true,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService")]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }

            set
            {
                // Only disabling queues a recomputed intensity here, which drops the output to 0;
                // setting true does not re-apply on its own.
                base.Enabled = value;

                // if disabled, change brightness
                if (value == false)
                {
                    AddToContextOrApply("BrightnessToApply");
                }
            }
        }
        #endregion

        /// <summary>
        /// Whether the flashlight is On or Off
        /// </summary>
        #region Activated
        [Property(
            ComponentAttributeName = "#.activated",
            IsPublic = true,
            IsExportable = true,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService")]
        public bool Activated
        {
            get
            {
                return (m_Activated);
            }

            set
            {
                m_Activated = value;
                // Both switching on and switching off re-apply, since BrightnessToApply depends on
                // this flag.
                AddToContextOrApply("BrightnessToApply");
            }
        }
        #endregion

        #region Brightness
        /// <summary>
        /// Flashlight's brightness level (1 = min., 5 = max.)
        /// </summary>
        [Property(
            ComponentAttributeName = "#.brightness",
            MinValue = 1,
            MaxValue = 5,
            IsPublic = true,
            IsExportable = true,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService")]
        public int Brightness
        {
            get
            {
                 return (Convert.ToInt32(m_Configuration["Brightness"])); 
            }

            set
            {
                // Checked through the attribute registered under this component's .brightness name
                // before the value is stored; that attribute declares 1 to 5.
                AttributeValidation.Validate(this, this.ToString() + ".brightness", value);
                m_Configuration["Brightness"] = value;

                // While off the output is 0 regardless of the level, so the new level is only sent
                // when it would change the light.
                if (Activated == true)
                {
                    AddToContextOrApply("BrightnessToApply");
                }
            }
        }
        #endregion

        #region ManagedBrightness
        /// <summary>
        /// Brightness which the flashlight will take corresponding with the Enabled, Activated and Brightness flashlight properties and the surrounding Status
        /// </summary>
        [Property(
            ComponentAttributeName = "#.managedbrightness",
            ReadOnly = true,
            IsPublic = true,
            IsExportable = false,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService")]
        public int ManagedBrightness
        {
            get
            {
                return (BrightnessToApply);
            }
        }
        #endregion

        /// <summary>
        /// Recomputed on every read from current state; nothing is cached.
        /// </summary>
        private int BrightnessToApply
        {
            get
            {
                int result = 0;
                // Zero unless the flashlight is both activated and enabled.
                if (m_Activated == true && Enabled == true)
                {
                    // Get brightness
                    result = Convert.ToInt32(m_Configuration["Brightness"]);
                    // The level is scaled by 50: level 1 gives 50 and level 5 gives 250; rounding
                    // has no effect on this whole-number product.
                    result = Convert.ToInt32(Math.Round(result * 50.0));

                    // HC Flashlight management.
                    HealthCondition Condition = m_HealthMgr.CurrentHealthCondition(new List<HealthConditionType>() { HealthConditionType.BatteryCurrent, HealthConditionType.Temperature });

                    // The health condition reduces the scaled value; a condition matching none of
                    // the tests below keeps it unchanged.
                    if (Condition == HealthCondition.Defcon_1)
                    {
                        result = 0; // Turn off flashlight
                    }
                    else if (Condition == HealthCondition.Defcon_3)
                    {
                        // Convert.ToInt32 rounds half to even: level 1 (50) gives 37.5, which is
                        // sent as 38.
                        result = Convert.ToInt32(result * 0.75);
                    }
                    else if (Condition == HealthCondition.Defcon_1)
                    {
                        result = Convert.ToInt32(result * 0.50);
                    }
                    else if (Condition == HealthCondition.Defcon_0)
                    {
                        // Level 1 (50) gives 12.5, which rounds to even and is sent as 12.
                        result = Convert.ToInt32(result * 0.25);
                    }
                    else if (Condition >= HealthCondition.Nothreat)
                    {
                        // Level 5 (250) gives 25.
                        result = Convert.ToInt32(result * 0.10);
                    }
                }

                return (result);
            }
        }

        /// <summary>
        /// Apply the configuration to the CPU Manager
        /// </summary>
        public override bool Apply(List<string> elementsToApply)
        {
            bool retVal = true;
            if (null == elementsToApply)
            {
                // With a null list, the computed intensity is the only element sent.
                elementsToApply = new List<string>() { "BrightnessToApply" };
            }

            VariantList toConfigure = new VariantList();

            foreach (string element in elementsToApply)
            {
                if (0 == string.Compare(element, "BrightnessToApply"))
                {
                    // Computed when Apply runs, not when the element was queued.
                    toConfigure.Insert((UInt32)BrightnessToApply, CONFIGURE_ID_INTENSITY);
                }
            }

            if (toConfigure.Count > 0)
            {
                DoConfigure(toConfigure);
            }

            // Always true; addon failures are only logged by DoConfigure.
            return (retVal);
        }

        /// <summary>
        /// hook to health condition change 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="oldHealthCondition"></param>
        /// <param name="newHealthCondition"></param>
        /// <param name="args"></param>
        public void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
            // The parameters are not inspected: any health change recomputes and resends the
            // intensity.
            Apply(null);    // update brightness
        }

        /// <summary>
        /// Flashlight specialized configuration
        /// </summary>
        /// <param name="cfgId"></param>
        /// <returns></returns>
        protected static IConfiguration GetFlashlightConfiguration(string cfgId)
        {
            // Static because it is called from the constructor's base-initializer argument, before
            // the instance exists. The id passed in is the flashlight type shifted left 16 bits
            // plus the device id.
            IConfiguration cfg = null;
            cfg = Configuration.Retrieve(cfgId, "Illuminator", typeof(IlluminatorConfiguration), false);            
            if (cfg == null)
            {
                // Complete is called only after all three fields are copied; if a copy throws, the
                // scope is disposed without Complete and the transaction rolls back.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // Copy the defaults from the template configuration
                    Configuration defaultCfg = Configuration.Retrieve("-1", "Illuminator", typeof(IlluminatorConfiguration), false);
                    IlluminatorConfiguration newCfg = Configuration.CreateNew(cfgId, "Illuminator", typeof(IlluminatorConfiguration)) as IlluminatorConfiguration;
                    // Only Enabled, Type and Brightness are copied from the template record with
                    // id -1, fewer fields than the base GetConfiguration copies.
                    newCfg["Enabled"] = defaultCfg["Enabled"];
                    newCfg["Type"] = defaultCfg["Type"];
                    newCfg["Brightness"] = defaultCfg["Brightness"];
                    scope.Complete();
                    cfg = newCfg;
                }
            }
            return (cfg);
        }

        /// <summary>
        /// Addon ID implementation
        /// </summary>
        protected override string AddonId()
        {
            // Sent as the ApiPath by DoConfigure and GetStatus.
            return (ADDON_ID);
        }
    }
}
