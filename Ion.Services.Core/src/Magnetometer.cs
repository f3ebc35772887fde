/*
 * Magnetometer, reporting in nanotesla, that accepts a six-integer calibration string. It
 * registers IsCalibrated and CalibrationData alongside the inherited axis properties. Its
 * ParseCalibration decides which strings the CalibrationData setter stores and which ones
 * ApplyCalibration sends to the hardware.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System;
using System.Collections.Generic;
using System.Transactions;

namespace Ion.Services.Core
{
    #region ApiObject

    public class Magnetometer :  Base3AxisVector
    {
        #region [Constructor / Destructor]

        /// <summary>
        /// The instance name and configuration id are the same as in the other magnetometer
        /// variants, so they share one configuration record.
        /// </summary>
        public Magnetometer() : 
            base("system.magnetometer","Magnetometer",SensoryDeviceManager.SensorType.MAGNETOMETER)
        {
            base.AddPropertyRegInfo("IsCalibrated");
            base.AddPropertyRegInfo("CalibrationData");
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion

        #region [Plain Properties (non-Ion.Framework.Ampp Properties)]
        #endregion

        #region [Ampp Properties]

        #endregion

        #region [Methods]
        #endregion

        #region [Static Methods]
        #endregion

        #region [Event Handlers]
        #endregion

        #region BaseSensoryDevice
        public override string MeasuringUnit
        {
            get
            {
                return "nT";
            }
        }

        #endregion




        /// <summary>
        /// A valid string has exactly six ';'-separated integers, with each pair (0–1, 2–3, 4–5) in
        /// non-decreasing order. For example "-300;300;-250;250;-400;400" gives six ints, while
        /// "10;5;0;1;0;1" gives null because 10 &gt; 5. An empty string yields an empty list, which
        /// is accepted and clears the calibration.
        /// </summary>
        protected override List<int> ParseCalibration(string CalibrationString)
        {
            List<int> retVal = null;
            List<int> calibrationList = new List<int>();
            String[] parts = CalibrationString.Split(TOKEN_CHAR);
            if (parts.Length == 6)
            {
                bool retvalid = true;
                for (int i = 0; i < parts.Length; i++)
                {
                    int res;
                    if (Int32.TryParse(parts[i], out res))
                    {
                        calibrationList.Add(res);
                    }
                    else
                    {
                        retvalid = false;
                    }
                }
                if (retvalid == true)
                {
                    if (calibrationList[0] > calibrationList[1]
                        || calibrationList[2] > calibrationList[3]
                        || calibrationList[4] > calibrationList[5])
                    {
                        retvalid = false;
                    }
                }
                if (retvalid == true)
                {
                    retVal = calibrationList;
                }
            }
            else if (String.IsNullOrEmpty(CalibrationString) == true)
            {
                retVal = calibrationList;
            }

            return retVal;
        }
    }
    #endregion
}
