/*
 * Exposes the four latest time-of-flight distances, in millimetres, as component attributes. Under
 * m_LockObject, UpdateSensoryData passes the sample to the base and, when it is a
 * SensorDataTimeOfFlight, copies its four axis values. The getters read the same array under the
 * same lock, and GetSample joins the values after the base sample. This sensor supplies no
 * calibration list.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System.Collections.Generic;
using System.Resources;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
  public class TimeOfFlightQuadSensor : BaseSensoryDevice
  {
    private enum SensorValues
    {
      XAxisPos = 0,
      XAxisNeg = 1,
      YAxisPos = 2,
      YAxisNeg = 3
    };

    private const int SENSOR_VALUE_COUNT = 4;

    //
    // Properties
    public const string MeasuringUnit = "mm";
    /// <summary>
    /// Holds zeros until the first time-of-flight sample arrives. Other sample types leave it
    /// unchanged.
    /// </summary>
    private readonly int[] m_SensorValues = new int[SENSOR_VALUE_COUNT];

    /// <summary>
    /// The four names match the property names below, and they are added before
    /// RegisterComponentAttributes runs.
    /// </summary>
    public TimeOfFlightQuadSensor() : base("system.timeofflightquadsensor","TimeOfFlightSensor", global::Ion.Framework.Core.SensoryDeviceManager.SensorType.TIME_OF_FLIGHT)
    {

      AddPropertyRegInfo("XAxisPos");
      AddPropertyRegInfo("XAxisNeg");
      AddPropertyRegInfo("YAxisPos");
      AddPropertyRegInfo("YAxisNeg");

      ServiceManager.GetInstance().RegisterComponentAttributes(this);
    }

    public override void UpdateSensoryData(ISensorData data)
    {
      lock (m_LockObject)
      {
        // The base update and the copy share one lock, so a getter never reads the array while a
        // sample is only partly copied into it.
        base.UpdateSensoryData(data);

        SensorDataTimeOfFlight sensorDataTOF = data as SensorDataTimeOfFlight;
        if (sensorDataTOF != null)
        {
          m_SensorValues[(int)SensorValues.XAxisPos] = sensorDataTOF.XAxisPos;
          m_SensorValues[(int)SensorValues.XAxisNeg] = sensorDataTOF.XAxisNeg;
          m_SensorValues[(int)SensorValues.YAxisPos] = sensorDataTOF.YAxisPos;
          m_SensorValues[(int)SensorValues.YAxisNeg] = sensorDataTOF.YAxisNeg;
        }
      }
    }

    /// <summary>
    /// For example, readings of 120, 95, 300 and 0 give "&lt;base&gt;;120;95;300;0;mm".
    /// </summary>
    public override string GetSample()
    {
      return string.Format("{0};{1};{2};{3};{4};{5}", GetSampleBase(), XAxisPos, XAxisNeg, YAxisPos, YAxisNeg, MeasuringUnit);
    }

    [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.xaxispos", MeasuringUnit = MeasuringUnit, IsPublic = true, IsExportable = false, ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "SystemService")]
    public int XAxisPos { get { lock(m_LockObject) { return m_SensorValues[(int)SensorValues.XAxisPos]; } } }

    [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.xaxisneg", MeasuringUnit = MeasuringUnit, IsPublic = true, IsExportable = false, ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "SystemService")]
    public int XAxisNeg { get { lock(m_LockObject) { return m_SensorValues[(int)SensorValues.XAxisNeg]; } } }

    [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.yaxispos", MeasuringUnit = MeasuringUnit, IsPublic = true, IsExportable = false, ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "SystemService")]
    public int YAxisPos { get { lock(m_LockObject) { return m_SensorValues[(int)SensorValues.YAxisPos]; } } }

    [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.yaxisneg", MeasuringUnit = MeasuringUnit, IsPublic = true, IsExportable = false, ReadAccess = IonRole.Poweruser, HttpServiceName = "system", ServiceName = "SystemService")]
    public int YAxisNeg { get { lock(m_LockObject) { return m_SensorValues[(int)SensorValues.YAxisNeg]; } } }

    /// <summary>
    /// Returns null instead of a list, so no settings are turned into calibration values for this
    /// sensor.
    /// </summary>
    protected override List<int> ParseCalibration(string CalibrationString)
    {
      return null;
    }
  }
}
