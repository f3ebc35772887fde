/*
 * Exposes a radar sensor's latest Z-axis distance and its three configuration settings as
 * registered component attributes, and pushes those settings to the device. Setting TxPower,
 * TargetFilter or ThresholdOffset validates the value, stores it in m_Configuration and restarts a
 * one-shot timer. When the timer fires, ConfigurationChanged sends all three values through
 * ApplyCalibration and then persists the configuration. Incoming samples arrive through
 * UpdateSensoryData, which copies the radar reading into m_SensorValue under m_LockObject, where
 * ZAxisNeg and GetSample read it.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using static Ion.Framework.Core.SensoryDeviceManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Ion.Services.Core.Common;
namespace Ion.Services.Core
{
  public class RadarSensor : BaseSensoryDevice
  {
    private const int DEFAULT_TX_POWER = 31; //Max power 0-31
    private const int DEFAULT_THRESHOLD_OFFSET = 40; // 20-90dB
    /// <summary>
    /// Delay in milliseconds before a changed setting is applied. Every setter restarts the timer,
    /// so several changes made within 100 ms of each other lead to a single apply-and-persist pass.
    /// </summary>
    private const int CONFIG_SAVE_DELAY = 100;

    /// <summary>
    /// Created without a due time, so it stays idle until a setter arms it. The Infinite period
    /// makes each arming fire once.
    /// </summary>
    private readonly System.Threading.Timer m_ConfigurationChangeTimer;
    /// <summary>
    /// Last radar distance taken from a sample. It stays 0 until the first SensorDataRadar arrives.
    /// </summary>
    private int m_SensorValue;
    /// <summary>
    /// True while the last apply in ConfigurationChanged failed. A run of failures is therefore
    /// logged only once, and a later success allows the next failure to be logged again.
    /// </summary>
    private bool m_LastApplyFailed;

    //
    // Properties
    public const string MeasuringUnit = "mm";
    [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.zaxisneg",  MeasuringUnit = MeasuringUnit, IsPublic = true, IsExportable = false, ReadAccess = IonRole.Poweruser, ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService")]
    public int ZAxisNeg
    {
      get
      {
        lock (m_LockObject)
        {
          return m_SensorValue;
        }
      }
    }

    private const string TARGET_FILTER_STR = "TargetFilter";
    private const string THRESHOLD_OFFSET_STR = "ThresholdOffset";
    private const string TX_POWER_STR = "TxPower";

    //Measureing power (TX power) in 0-31 scale, we use maximum range by default
    [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.txpower", IsPublic = true, IsExportable = false, ReadAccess = IonRole.Poweruser, PossibleValues = "0 - 31", HttpServiceName = "system", ServiceName = "SystemService")]
    public int TxPower
    {
      get
      {
        // Convert.ToInt32 reads the stored value whether it is held as a number or as a numeric
        // string.
        return Convert.ToInt32(this.m_Configuration[TX_POWER_STR]);
      }
      set
      {
        // Validation runs before the value is stored. The key it checks is this component's
        // ToString followed by the same suffix as in the PropertyAttribute.
        AttributeValidation.Validate(this, this.ToString() + ".txpower", value);
        this.m_Configuration[TX_POWER_STR] = value;
        // Restarts the 100 ms one-shot countdown instead of applying at once. The new value
        // reaches the device only when ConfigurationChanged runs.
        m_ConfigurationChangeTimer.Change(CONFIG_SAVE_DELAY, System.Threading.Timeout.Infinite);
      }
    }

    [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.targetfilter", IsPublic = true, IsExportable = false, ReadAccess = IonRole.Poweruser, PossibleValues = "TargetFilterPossibleValues", IsPossibleValuesDynamic = true, HttpServiceName = "system", ServiceName = "SystemService")]
    public RadarSensorTargetFilter TargetFilter
    {
      get
      {
        // The default is stored as a name string, while the setter stores the enum value.
        // Converting to a string first and then parsing by name reads both forms, for example
        // NearestFirst.
        return (RadarSensorTargetFilter)Enum.Parse(typeof(RadarSensorTargetFilter), Convert.ToString(this.m_Configuration[TARGET_FILTER_STR]));
      }
      set
      {
        AttributeValidation.Validate(this, this.ToString() + ".targetfilter", value);
        this.m_Configuration[TARGET_FILTER_STR] = value;
        m_ConfigurationChangeTimer.Change(CONFIG_SAVE_DELAY, System.Threading.Timeout.Infinite);
      }
    }

    /// <summary>
    /// Comma-joined names of all RadarSensorTargetFilter members. The TargetFilter attribute names
    /// this property in PossibleValues with IsPossibleValuesDynamic set, so the allowed values
    /// follow the enum.
    /// </summary>
    public static string TargetFilterPossibleValues
    {
      get
      {
        return string.Join(",", Enum.GetValues(typeof(RadarSensorTargetFilter)).Cast<RadarSensorTargetFilter>().Select(value => value.ToString()));
      }
    }


    //How much more intensive signal need the returning target signal the idle should be (normal antenna double reception), at 20-90dB range, 40 dB is default
    [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.thresholdoffset", IsPublic = true, IsExportable = false, ReadAccess = IonRole.Poweruser, PossibleValues = "20 - 90", MeasuringUnit = "dB", HttpServiceName = "system", ServiceName = "SystemService")]
    public int ThresholdOffset
    {
      get
      {
        return Convert.ToInt32(this.m_Configuration[THRESHOLD_OFFSET_STR]);
      }
      set
      {
        AttributeValidation.Validate(this, this.ToString() + ".thresholdoffset", value);
        this.m_Configuration[THRESHOLD_OFFSET_STR] = value;
        m_ConfigurationChangeTimer.Change(CONFIG_SAVE_DELAY, System.Threading.Timeout.Infinite);
      }
    }

    /// <summary>
    /// Defaults are filled before anything else because InitDefaultConfiguration already calls
    /// ApplyCalibration, and ParseCalibration must then find all three settings. An empty
    /// TargetFilter would not parse.
    /// </summary>
    public RadarSensor() : base("system.radarsensor","RadarSensor", global::Ion.Framework.Core.SensoryDeviceManager.SensorType.RADAR)
    {
      InitDefaultConfiguration();

      m_ConfigurationChangeTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ConfigurationChanged));

      // The first entry is the property name itself. The other three use the configuration key
      // constants, which match the names TxPower, TargetFilter and ThresholdOffset.
      this.AddPropertyRegInfo("ZAxisNeg");
      this.AddPropertyRegInfo(TX_POWER_STR);
      this.AddPropertyRegInfo(TARGET_FILTER_STR);
      this.AddPropertyRegInfo(THRESHOLD_OFFSET_STR);

      ServiceManager.GetInstance().RegisterComponentAttributes(this);
    }

    /// <summary>
    /// The base update runs inside the same lock. Only a SensorDataRadar changes m_SensorValue;
    /// other data types leave the previous reading in place.
    /// </summary>
    public override void UpdateSensoryData(ISensorData data)
    {
      lock (m_LockObject)
      {
        base.UpdateSensoryData(data);

        SensorDataRadar sensorDataRadar = data as SensorDataRadar;
        if (sensorDataRadar != null)
        {
          m_SensorValue = sensorDataRadar.ZAxisNeg;
        }
      }
    }

    /// <summary>
    /// Produces the base sample followed by the distance and the unit. For example, a reading of
    /// -1250 gives "&lt;base&gt;;-1250;mm".
    /// </summary>
    public override string GetSample()
    {
      return string.Format("{0};{1};{2}", GetSampleBase(), ZAxisNeg, MeasuringUnit);
    }

    /// <summary>
    /// ParseCalibration ignores its argument and returns TxPower, TargetFilter as an int, and
    /// ThresholdOffset, in that order. Each value is inserted with its position 0, 1 or 2, and the
    /// list goes to SetSensorCalibration for this sensor type. ConfigurationChanged uses the
    /// returned bool to decide whether to log.
    /// </summary>
    public override bool ApplyCalibration()
    {
      List<int> calibration = ParseCalibration(null);
      VariantList variants = new VariantList();
      for (int i = 0; i < calibration.Count; i++)
      {
        variants.Insert(calibration[i], (uint)i);
      }
      return SetSensorCalibration(m_SensorType, variants);
    }

    /// <summary>
    /// Only keys that are null get a default, so values already in m_Configuration are kept. The
    /// resulting settings are then pushed to the device once, and the result of that push is not
    /// checked here.
    /// </summary>
    protected void InitDefaultConfiguration()
    {
      if (this.m_Configuration[TX_POWER_STR] == null)
      {
        this.m_Configuration[TX_POWER_STR] = DEFAULT_TX_POWER;
      }

      if (this.m_Configuration[TARGET_FILTER_STR] == null)
      {
        this.m_Configuration[TARGET_FILTER_STR] = RadarSensorTargetFilter.NearestFirst.ToString();
      }

      if (this.m_Configuration[THRESHOLD_OFFSET_STR] == null)
      {
        this.m_Configuration[THRESHOLD_OFFSET_STR] = DEFAULT_THRESHOLD_OFFSET;
      }

      ApplyCalibration();
    }

    /// <summary>
    /// Timer callback. It applies the settings, logs only the first failure of a sequence, records
    /// the outcome, and then persists.
    /// </summary>
    protected void ConfigurationChanged(object state)
    {
      bool success = ApplyCalibration();

      if (!success && !m_LastApplyFailed)
      {
        m_Logger.Log(Ion.Framework.Logging.TraceModule.TRACE_SENSORS, Ion.Framework.Logging.TraceLevel.ERROR, "RadarSensor: Failed to apply configuration changes to the radar sensor.");
      }
      m_LastApplyFailed = !success;
      // Persist runs even after a failed apply, so the stored settings follow what was set rather
      // than what the device accepted.
      Persist(null);
    }

    /// <summary>
    /// The order of this list defines the calibration positions: 0 is TxPower, 1 is TargetFilter
    /// and 2 is ThresholdOffset.
    /// </summary>
    protected override List<int> ParseCalibration(string CalibrationString)
    {
      return new List<int>() { this.TxPower, (int)this.TargetFilter, this.ThresholdOffset };
    }
  }
}
