/*
 * Reads battery state from Linux sysfs power_supply files and writes to them to enable charging or
 * suspend input power. GetBatteryHelper picks a subclass by battery type, and the subclasses
 * change only the level rescaling and the current limit. Charging is disabled when any of three
 * causes holds: a temperature below zero, a transport-mode request or an explicit call, and
 * SetDisableCharge combines them. The numeric and plug readers return a fallback value instead of
 * throwing when a file is missing or unparseable.
 */
using System;
using System.IO;
using Ion.Framework.Logging;

namespace Ion.Framework.Helpers
{
    public class LitechBatteryHelper : BatteryHelper
    {
        public LitechBatteryHelper() : base(BatteryType.Litech) { }

        private static readonly long TRANSITION_TICK_COUNT = new TimeSpan(0, 45, 0).Ticks;


        /// <summary>
        /// Rescale the reported battery level.
        /// Below 35 the level is scaled down by a fixed factor, above it the level
        /// follows a line that joins that segment and reaches 100 at 100.
        /// </summary>
        /// <param name="inVal">Reported battery level</param>
        /// <returns>Rescaled battery level</returns>
        public override double Rescale(double inVal)
        {
            double rescaled;

            double itc = 0.05;  // conversion for litech batteries
            // With itc 0.05, slope = (1 - 0.0175) / 0.65 ≈ 1.5115 and offset ≈ -51.15. That makes
            // 35 map to 1.75 on both branches and 100 map to 100; for example 50 becomes about
            // 24.42 and 20 becomes 1.0.
            double slope = (1 - 0.35 * itc) / 0.65;
            double offset = 100 * (1 - slope);
            // Exactly 35 takes the lower branch, and both branches give 1.75 there, so the curve
            // has no jump.
            if (inVal > 35)
                rescaled = inVal * slope + offset;
            else
                rescaled = inVal * itc;

            return rescaled;
        }

        /// <summary>
        /// Fixed limit for this battery type, in place of the base int.MaxValue.
        /// </summary>
        public override int GetCurrentLimit()
        {
            return 1000000;
        }
    }    

    public class RosslareBatteryHelper : BatteryHelper
    {
        public RosslareBatteryHelper() : base(BatteryType.Rosslare) { }

        public override int GetCurrentLimit()
        {
            return 2800000;
        }
    }

    public class BatteryHelper : IBatteryHelper
    {
        protected const string LEVEL_FILE_NAME = "/sys/class/power_supply/battery/capacity";
        protected const string CURRENT_FILE_NAME = "/sys/class/power_supply/battery/current_now";
        protected const string CHARGE_TERMINATION_CURRENT_FILE_NAME = "/sys/class/power_supply/battery/charge_term_current";
        protected const string ALLOW_CHARGE_FILE = "/sys/class/power_supply/battery/battery_charging_enabled";
        protected const string DISABLE_POWER = "/sys/class/power_supply/battery/input_suspend";
        protected const string CHARGE_COUNTER_FILE = "/sys/class/power_supply/battery/charge_counter";
        protected const string CHARGE_COUNTER_FULL_FILE = "/sys/class/power_supply/battery/charge_full";
        protected const string IS_PLUGGED_FILE = "/sys/class/power_supply/usb/online";
        protected const string STATUS_FILE = "/sys/class/power_supply/battery/status";

        private BatteryType m_Type;
        public enum BatteryType
        {
            Unknown = 0,
            Litech = 1,
            Rosslare = 2
        };

        /// <summary>
        /// Unknown and any value outside the enum fall to default, which returns a base helper
        /// whose Rescale leaves the level unchanged and whose current limit is int.MaxValue. The
        /// warning is logged only on the two listed board types.
        /// </summary>
        public static IBatteryHelper GetBatteryHelper(BatteryType batType)
        {
            IBatteryHelper batHelper = null;

            switch (batType)
            {
                case BatteryType.Litech:
                    batHelper = new LitechBatteryHelper();
                    break;
                
                case BatteryType.Rosslare:
                    batHelper = new RosslareBatteryHelper();
                    break;

                case BatteryType.Unknown:

                default:
                    var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD0);
                    if (boardType == BoardInfoBoardType.BOARDINFO_BOARDID_BODYCAM ||
                        boardType == BoardInfoBoardType.BOARDINFO_BOARDID_PERCEPT360)
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, "GetBatteryHelper: Unknown battery Type");
                    batHelper = new BatteryHelper(BatteryType.Unknown);
                    break;
            }

            return batHelper;
        }


        protected BatteryHelper(BatteryType batType)
        {
            m_Type = batType;
        }

        public virtual double Rescale(double inVal)
        {
            return inVal;
        }

        /// <summary>
        /// Returns false when the status file is absent, and otherwise true only when its trimmed
        /// content is exactly Charging.
        /// </summary>
        public virtual bool IsCharging()
        {
            if (!File.Exists(STATUS_FILE)) return false; 
            return File.ReadAllText(STATUS_FILE).Trim() == "Charging";
        }

        protected bool IsFull()
        {
            if (!File.Exists(STATUS_FILE)) return false;
            return File.ReadAllText(STATUS_FILE).Trim() == "Full";
        }

        public virtual int GetCurrentLimit()
        {
            return int.MaxValue;
        }

        /// <summary>
        /// Returns int.MaxValue when the file is missing or its content does not parse as an
        /// integer.
        /// </summary>
        public int GetBatteryCurrent()
        {
            int current = int.MaxValue;
            if (File.Exists(CURRENT_FILE_NAME))
            {
                try
                {
                    current = Int32.Parse(File.ReadAllText(CURRENT_FILE_NAME));
                }
                catch
                {
                }
            }
            return current;
        }

        /// <summary>
        /// Returns 0 when the capacity file is missing or unparseable, and returns the raw value
        /// without applying Rescale.
        /// </summary>
        public int GetBatteryLevel()
        {
            int level = 0;
            if (File.Exists(LEVEL_FILE_NAME))
            {
                try
                {
                    level = Int32.Parse(File.ReadAllText(LEVEL_FILE_NAME));
                }
                catch
                {
                }
            }
            return level;
        }

        public int GetBatteryChargingTerminationCurrent()
        {
            int current = 0;
            if (File.Exists(LEVEL_FILE_NAME))
            {
                try
                {
                    current = Int32.Parse(File.ReadAllText(CHARGE_TERMINATION_CURRENT_FILE_NAME));
                    // The sign is flipped, so a file value of 150000 is returned as -150000; any
                    // read or parse failure above leaves 0.
                    current = current * -1;
                }
                catch
                {
                }
            }
            return current;
        }

        private bool m_TempAllowCharge = true;

        /// <summary>
        /// Charging is blocked below 0 and allowed at 0 or above. SetDisableCharge runs only when
        /// that state changes, so repeated readings on the same side write nothing; for example, a
        /// reading of -3 after a reading of 5 calls SetDisableCharge(true).
        /// </summary>
        public void CheckBatteryTemperature(int currentTemp)
        {
            bool prev = m_TempAllowCharge;
            int limit = 0;
            if (currentTemp < limit)
            {
                m_TempAllowCharge = false;
            }
            else
            {
                m_TempAllowCharge = true;
            }

            if (prev != m_TempAllowCharge)
            {
                SetDisableCharge(!m_TempAllowCharge);
            }
        }

        /// <summary>
        /// Stores the transport flags before applying them, because SetDisableCharge and
        /// SetDischargeOnly both read these fields.
        /// </summary>
        public void SetTransportMode(bool disableCharge, bool dischargeOnly)
        {
            m_TransportAllowCharge = !disableCharge;
            m_TransportAllowDischarge = dischargeOnly;

            SetDisableCharge(disableCharge);
            SetDischargeOnly(dischargeOnly);
        }


        /// <summary>
        /// Both default to true, so before SetTransportMode neither blocks charging nor blocks
        /// SetDischargeOnly.
        /// </summary>
        private bool m_TransportAllowCharge = true;
        private bool m_TransportAllowDischarge = true;

        /// <summary>
        /// Writes 1 to input_suspend only if the stored transport discharge flag and on are both
        /// true, and 0 otherwise, so after SetTransportMode(x, false) every call writes 0.
        /// </summary>
        public void SetDischargeOnly(bool on)
        {
            bool discharge = m_TransportAllowDischarge && on; 

            File.WriteAllText(DISABLE_POWER, String.Format("{0}", (discharge ? 1 : 0)));
        }

        /// <summary>
        /// Null until the first SetDisableCharge call, so that first call always writes the file.
        /// </summary>
        private bool? m_ChargeDisabled;

        public void SetDisableCharge(bool disable)
        {
            var prev = m_ChargeDisabled;
            // Charging is disabled if temperature, transport mode or the caller disables it; for
            // example, transport disallowing charge keeps it disabled even when disable is false.
            m_ChargeDisabled = !m_TempAllowCharge || !m_TransportAllowCharge || disable;

            if (prev != m_ChargeDisabled)
            {
                // The file is written only on change, with 1 meaning charging allowed and 0
                // meaning disabled.
                File.WriteAllText(ALLOW_CHARGE_FILE,
                                  String.Format("{0}", (!m_ChargeDisabled.Value ? 1 : 0)));
            }
        }

        /// <summary>
        /// Reports false before any SetDisableCharge call.
        /// </summary>
        public bool IsChargingDisabled() {
            return m_ChargeDisabled ?? false;
        }

        public bool IsPlugged()
        {
            bool isPlugged = false;
            if (File.Exists(IS_PLUGGED_FILE))
            {
                try
                {
                    var plugged = Int32.Parse(File.ReadAllText(IS_PLUGGED_FILE));
                    
                    // Only the value 1 counts as plugged; other numbers, a missing file or
                    // unparseable text give false.
                    if (1 == plugged)
                    {
                        isPlugged = true;
                    }
                }
                catch
                {
                }
            }
            return isPlugged;
        }
    }
}
