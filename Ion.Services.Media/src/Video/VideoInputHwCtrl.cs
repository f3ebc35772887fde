/*
 * Holds the hardware-control settings of one video input on one board CPU: serial control
 * (protocol plus level), auxiliary power and data level. Each is exposed as a string attribute
 * backed by the inherited m_Configuration store. At construction it builds the allowed value lists
 * from the input's level flags, reads the current values from the board through LibWrap, and
 * registers its attributes with the service manager. A property setter stores the string and
 * either defers it to an active ApplyContext or applies it at once. SetConfigToDestination maps
 * the stored strings to RPC enum values, and SetValueToDestination sends them to the board,
 * turning per-parameter errors into an InvalidRangeException.
 */
using Ion.Services.Core.Common;
using Ion.Services.Ports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Core;

namespace Ion.Services.Media.Video
{
    internal partial class VideoInputHwCtrl : DataObject, IVideoInputHwCtrl, IApplyContextMember
    {
        #region fields
        /// <summary>
        /// Passed both to the base constructor and to every PropertyAttribute's IsPublic, so the
        /// object and its attributes share one visibility setting.
        /// </summary>
        private const bool IS_PUBLIC = false;
        /// <summary>
        /// Supplies the board id for the names and both the board and CPU ids for every LibWrap
        /// call.
        /// </summary>
        private BoardInfoBoardCpuInfo m_BoardCpu;
        /// <summary>
        /// Zero-based instance index: names show inst + 1, while LibWrap calls get the raw index.
        /// For example, inst 0 on board 3 is named "inputhwctrl_1:3".
        /// </summary>
        private int m_Inst = -1;
        /// <summary>
        /// Source of the level flags; only InitPossibleValues reads it.
        /// </summary>
        private InputCfgInfo m_inputCfgInfo;


        /// <summary>
        /// Filled once by InitPossibleValues. Each list's count decides whether its setting is
        /// available, and the list is joined into the matching *Values string offered as possible
        /// values.
        /// </summary>
        private List<string> m_serialCtrlValues;
        private List<string> m_dataLevelValues;
        private List<string> m_auxPowerValues;

        #endregion

        #region constructor

        /// <summary>
        /// The order matters: InitPossibleValues must run before GetStatusFromDestination, because
        /// the read checks availability, which counts these lists. Registration comes last, so the
        /// attributes are registered with values already read from the board.
        /// </summary>
        public VideoInputHwCtrl(BoardInfoBoardCpuInfo BoardCpuId, int inst, InputCfgInfo inputCfgInfo)
            : base(string.Format("inputhwctrl_{0}:{1}", inst + 1, (int)BoardCpuId.BoardId), (int)BoardCpuId.BoardId, new MemoryConfiguration(ConfigurationElement.ALL), IS_PUBLIC)
        {
            // Left null so that GetStatusFromDestination builds the request itself from the
            // available settings; the filled dictionary is not used here.
            Dictionary<MediaProviderRpcInputCtrlConfig, object> ValuesList = null;
            m_BoardCpu = BoardCpuId;
            m_inputCfgInfo = inputCfgInfo;
            m_Inst = inst;
            InitPossibleValues();
            GetStatusFromDestination(ref ValuesList);

            AddPropertyRegInfo("SerialCtrl", this.SerialCtrlAvailable);
            AddPropertyRegInfo("AuxPower", this.AuxPowerAvailable);
            AddPropertyRegInfo("DataLevel", this.DataLevelAvailable);

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
        /// <summary>
        /// A setting counts as available only when there is a real choice. For example, a board
        /// offering only 3V3 for data level gives a count of 1, so DataLevel is unavailable and its
        /// getter throws.
        /// </summary>
        private bool DataLevelAvailable()
        {
            return this.m_dataLevelValues.Count > 1;
        }
        private bool AuxPowerAvailable()
        {
            return this.m_auxPowerValues.Count > 1;
        }

        private bool SerialCtrlAvailable()
        {
            return this.m_serialCtrlValues.Count > 1;
        }
        #endregion

        #region IVideoInputHwCtrl Members

        /// <summary>
        /// One-based instance and board id, e.g. "2:3" for inst 1 on board 3.
        /// </summary>
        public string InstanceId
        {
            get { return string.Format("{0}:{1}", m_Inst + 1, BoardId); }
        }

        /// <summary>
        /// ToString returns this name, so validation keys take the form
        /// "inputhwctrl_2:3.serialctrl".
        /// </summary>
        public string FullName
        {
            get { return "inputhwctrl_" + InstanceId.ToString(); }
        }


        #region serialctrl

        /// <summary>
        /// Combines protocol and level with an underscore, e.g. "I2C_3V3". PossibleValues names the
        /// SerialCtrlValues property, which is re-read because the list is marked dynamic.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.serialctrl",
                            IsPublic = IS_PUBLIC,
                            ReadAccess = IonRole.User,
                            WriteAccess = IonRole.User,
                            PossibleValues = "SerialCtrlValues",
                            IsPossibleValuesDynamic = true,
                            ServiceName = "VideoInputManagerService",
                            HttpServiceName = "media")]
        public string SerialCtrl
        {
            get
            {
                // Reading an unavailable setting throws a plain Exception rather than returning
                // the stored string.
                if (!this.SerialCtrlAvailable())
                {
                    throw new Exception();
                }

                return SerialProtocol + "_" + SerialLevel;
            }
            set
            {
                // The value is validated against the attribute key first. A value that does not
                // split into exactly two parts, such as "I2C" or "I2C_3V3_x", passes through
                // without changing either part.
                AttributeValidation.Validate(this, ToString() + ".serialctrl", value);
                String[] param = value.Split('_');
                if (param.Length == 2)
                {
                    // Each assignment calls AddToContextOrApply separately. Without an active
                    // context this causes two board writes: the first sends only the protocol, the
                    // second only the level.
                    SerialProtocol = param[0];
                    SerialLevel = param[1];
                }
            }
        }

        /// <summary>
        /// Comma-joined with no spaces; an empty list yields an empty string.
        /// </summary>
        public string SerialCtrlValues
        {
            get { return string.Join(",", this.m_serialCtrlValues); }
        }

        public string SerialProtocol
        {
            // The "as string" cast gives null when the key is missing or holds a non-string.
            get { return m_Configuration["SerialProtocol"] as string; }
            // No validation is done here; only the SerialCtrl setter validates before writing this
            // key.
            set
            {
                m_Configuration["SerialProtocol"] = value;
                AddToContextOrApply("SerialProtocol");
            }
        }


        public string SerialLevel
        {
            get { return m_Configuration["SerialLevel"] as string; }
            set
            {
                m_Configuration["SerialLevel"] = value;
                AddToContextOrApply("SerialLevel");
            }

        }
        #endregion

        #region auxpower
        [PropertyAttribute(ComponentAttributeName = "#.auxpower",
                            IsPublic = IS_PUBLIC,
                            ReadAccess = IonRole.User,
                            WriteAccess = IonRole.User,
                            PossibleValues = "AuxPowerValues",
                            IsPossibleValuesDynamic = true,
                            ServiceName = "VideoInputManagerService",
                            HttpServiceName = "media")]
        public string AuxPower
        {
            // Same availability gate as SerialCtrl: a board offering fewer than two aux power
            // levels makes this getter throw.
            get
            {
                if (!this.AuxPowerAvailable())
                {
                    throw new Exception();
                }
                return m_Configuration["AuxPower"] as string;
            }
            set
            {
                // Validation runs before the store, so a value that fails validation is neither
                // stored nor applied.
                AttributeValidation.Validate(this, ToString() + ".auxpower", value);
                m_Configuration["AuxPower"] = value;
                AddToContextOrApply("AuxPower");
            }
        }


        /// <summary>
        /// Joined with the same spelling LevelSelectString produces, e.g. "1V8,3V3,5V".
        /// </summary>
        public string AuxPowerValues
        {
            get { return string.Join(",", this.m_auxPowerValues); }
        }
        #endregion
        #region datalevel

        [PropertyAttribute(ComponentAttributeName = "#.datalevel",
                            IsPublic = IS_PUBLIC,
                            ReadAccess = IonRole.User,
                            WriteAccess = IonRole.User,
                            PossibleValues = "DataLevelValues",
                            IsPossibleValuesDynamic = true,
                            ServiceName = "VideoInputManagerService",
                            HttpServiceName = "media")]
        public string DataLevel
        {
            get
            {
                // Throws when the board offers fewer than two data levels.
                if (!this.DataLevelAvailable())
                {
                    throw new Exception();
                }
                return m_Configuration["DataLevel"] as string;
            }
            set
            {
                // Validation runs before the store, so a value that fails validation is neither
                // stored nor applied.
                AttributeValidation.Validate(this, ToString() + ".datalevel", value);
                m_Configuration["DataLevel"] = value;
                AddToContextOrApply("DataLevel");
            }
        }

        /// <summary>
        /// Joined with the same spelling LevelSelectString produces, e.g. "3V3,5V".
        /// </summary>
        public string DataLevelValues
        {
            get { return string.Join(",", this.m_dataLevelValues); }
        }
        #endregion

        /// <summary>
        /// The name doubles as the prefix for the attribute keys passed to AttributeValidation.
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// Does nothing for an empty list. Otherwise it serializes the list to an unmanaged buffer
        /// and calls the board. A zero return is treated as success, and the result buffer is not
        /// parsed.
        /// </summary>
        public void SetValueToDestination(VariantList ConfigList)
        {
            if (ConfigList.Count > 0)
            {
                IntPtr InDataPtr = IntPtr.Zero;
                IntPtr OutDataPtr = IntPtr.Zero;
                string returnValue = string.Empty;
                ConfigList.SerializeToUnmanaged(out InDataPtr);

                // A nonzero return means the board reported a problem and filled OutDataPtr with a
                // result list.
                if (LibWrap.VideoInputManagerConfigureInputCtrl(m_BoardCpu.BoardId, m_BoardCpu.CpuId, m_Inst, InDataPtr, ref OutDataPtr) != 0)
                {
                    VariantList resVariantList = new VariantList();
                    resVariantList.DeserializeFromUnmanaged(OutDataPtr);
                    // Both buffers are released as soon as the result has been copied. Zeroing the
                    // pointers makes the release lines after the block skip them.
                    if (IntPtr.Zero != InDataPtr) { LibWrap.VariantListReleaseStream(InDataPtr); InDataPtr = IntPtr.Zero; }
                    if (IntPtr.Zero != OutDataPtr) { LibWrap.VariantListReleaseStream(OutDataPtr); OutDataPtr = IntPtr.Zero; }

                    // A single-entry result carries no per-parameter detail, so only a generic
                    // parse message is produced.
                    if (1 == resVariantList.Count)
                    {
                        returnValue = "VideoInputManagerConfigureInput: Error in parsing data";
                    }
                    else if (resVariantList.Count > 1)
                    {
                        StringBuilder strBuilder = new StringBuilder();
                        strBuilder.AppendLine("Error on Parameters for HwCtrl VideoInput " + this.m_Inst.ToString() + " :");
                        var resEnumerator = resVariantList.GetEnumerator();
                        // This first MoveNext skips the first result entry; the loop reports the
                        // rest. For example, three entries produce two "\tNAME Code N" lines under
                        // the heading.
                        resEnumerator.MoveNext();
                        while (resEnumerator.MoveNext())
                        {
                            var res = resEnumerator.Current;
                            // The identifier is printed through MediaProviderRpcInputConfig, and
                            // the result code is appended as its number.
                            string property = ((MediaProviderRpcInputConfig)res.Identifier).ToString();
                            strBuilder.AppendLine("\t" + property + " Code " + res.Result.ToString());
                        }
                        returnValue += strBuilder.ToString();
                    }
                }
                if (IntPtr.Zero != InDataPtr) { LibWrap.VariantListReleaseStream(InDataPtr); InDataPtr = IntPtr.Zero; }
                if (IntPtr.Zero != OutDataPtr) { LibWrap.VariantListReleaseStream(OutDataPtr); OutDataPtr = IntPtr.Zero; }

                // Any collected message is thrown only after both buffers are released, so the
                // exception path frees the unmanaged memory.
                if (string.Empty != returnValue)
                {
                    throw new InvalidRangeException(returnValue);
                }
            }
        }

        /// <summary>
        /// A null list means "every available setting", and it is replaced by a list of attribute
        /// names. "SerialCtrl" sends both protocol and level, whereas "SerialProtocol" or
        /// "SerialLevel" sends only that one. For example, ["SerialLevel"] holding "3V3" sends a
        /// single SERIAL_LEVEL = LEVEL_3_3V entry.
        /// </summary>
        public void SetConfigToDestination(List<string> propNameList)
        {
            try
            {
                if (propNameList == null)
                {
                    propNameList = new List<string>();
                    if (SerialCtrlAvailable())
                    {
                        propNameList.Add("SerialCtrl");
                    }
                    if (AuxPowerAvailable())
                    {
                        propNameList.Add("AuxPower");
                    }
                    if (DataLevelAvailable())
                    {
                        propNameList.Add("DataLevel");
                    }
                    // The rebuilt list is non-null, so the recursion stops after one step. If
                    // nothing is available, the list is empty and nothing is sent.
                    this.SetConfigToDestination(propNameList);
                }
                else
                {
                    VariantList ConfigList = new VariantList();
                    if (propNameList.Contains("SerialProtocol") || propNameList.Contains("SerialCtrl"))
                    {
                        // I2C is the default, so any protocol string other than exactly "Serial"
                        // is sent as I2C.
                        MediaProviderRpcHwCtrlProtocol protocol = MediaProviderRpcHwCtrlProtocol.I2C;
                        if (SerialProtocol.CompareTo("I2C") == 0)
                        {
                            protocol = MediaProviderRpcHwCtrlProtocol.I2C;
                        }
                        else if (SerialProtocol.CompareTo("Serial") == 0)
                        {
                            protocol = MediaProviderRpcHwCtrlProtocol.SERIAL;
                        }
                        // Insert takes the value first and the identifier second;
                        // GetStatusFromDestination uses the same order.
                        ConfigList.Insert((uint)protocol, (uint)MediaProviderRpcInputCtrlConfig.SERIAL_PROTOCOL);
                    }
                    if (propNameList.Contains("SerialLevel") || propNameList.Contains("SerialCtrl"))
                    {
                        // RpcLevel sends LEVEL_OPEN for "Open" and for any string it does not
                        // recognize.
                        ConfigList.Insert((uint)RpcLevel(SerialLevel), (uint)MediaProviderRpcInputCtrlConfig.SERIAL_LEVEL);
                    }
                    if (propNameList.Contains("AuxPower"))
                    {
                        ConfigList.Insert((uint)RpcLevel(AuxPower), (uint)MediaProviderRpcInputCtrlConfig.AUX_POWER);
                    }
                    if (propNameList.Contains("DataLevel"))
                    {
                        ConfigList.Insert((uint)RpcLevel(DataLevel), (uint)MediaProviderRpcInputCtrlConfig.DATA_LEVEL);
                    }
                    // Skipped when the names match none of the known settings.
                    if (ConfigList.Count > 0)
                    {
                        this.SetValueToDestination(ConfigList);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Returns early in the emulator or when a MAC address override is set, leaving
        /// m_Configuration as it was. A null dictionary is replaced by one keyed on the available
        /// settings; serial control adds two keys. The request is then sent, and each answered
        /// value is stored both in the dictionary, which the caller gets back through ref, and as a
        /// string in m_Configuration.
        /// </summary>
        public void GetStatusFromDestination(ref Dictionary<MediaProviderRpcInputCtrlConfig, object> ValuesList)
        {
            try
            {
                IConfigurationSettings conf = ConfigurationSettings.GetInstance();
                if (conf.IsEmulator == true || !String.IsNullOrEmpty(conf.OverrideMacAddress))
                {
                    //if is an emulation or we are overriding the mac address we don't try to get from the board 
                    return;
                }
                if (ValuesList == null)
                {
                    ValuesList = new Dictionary<MediaProviderRpcInputCtrlConfig, object>();
                    if (SerialCtrlAvailable())
                    {
                        ValuesList.Add(MediaProviderRpcInputCtrlConfig.SERIAL_PROTOCOL, null);
                        ValuesList.Add(MediaProviderRpcInputCtrlConfig.SERIAL_LEVEL, null);
                    }
                    if (this.DataLevelAvailable())
                    {
                        ValuesList.Add(MediaProviderRpcInputCtrlConfig.DATA_LEVEL, null);
                    }
                    if (this.AuxPowerAvailable())
                    {
                        ValuesList.Add(MediaProviderRpcInputCtrlConfig.AUX_POWER, null);
                    }
                    this.GetStatusFromDestination(ref ValuesList);
                }
                else
                {
                    VariantList getvalues = new VariantList();
                    foreach (var val in ValuesList)
                    {
                        // The 0 is only a placeholder value; the board reads the identifiers to
                        // know what to return.
                        getvalues.Insert((uint)0, (uint)val.Key);
                    }
                    if (getvalues.Count() > 0)
                    {
                        IntPtr sendConfig = IntPtr.Zero;
                        IntPtr recvConfig = IntPtr.Zero;

                        string returnValue = string.Empty;

                        getvalues.SerializeToUnmanaged(out sendConfig);

                        // Any result other than success throws, after which the buffers are not
                        // released.
                        if (LibWrap.VideoInputManagerGetInputCtrl(m_BoardCpu.BoardId, m_BoardCpu.CpuId, m_Inst, sendConfig, ref recvConfig) == (byte)ResultCode.ResultCode_Success)
                        {
                            VariantList feedBackValues = new VariantList();
                            feedBackValues.DeserializeFromUnmanaged(recvConfig);
                            if (IntPtr.Zero != sendConfig) { LibWrap.VariantListReleaseStream(sendConfig); sendConfig = IntPtr.Zero; }
                            if (IntPtr.Zero != recvConfig) { LibWrap.VariantListReleaseStream(recvConfig); recvConfig = IntPtr.Zero; }
                            //The number of received values should match with the requested
                            if (getvalues.Count() == feedBackValues.Count())
                            {
                                foreach (var val in feedBackValues)
                                {
                                    MediaProviderRpcInputCtrlConfig ctrl = (MediaProviderRpcInputCtrlConfig)val.Identifier;
                                    if (ValuesList.ContainsKey(ctrl))
                                    {
                                        // The raw value is kept here for the caller, before any
                                        // conversion to a string.
                                        ValuesList[ctrl] = val.Value;
                                    }
                                    else
                                    {
                                        // Thrown for an identifier that was not requested; the
                                        // buffers were already released above.
                                        throw new Exception("Identifier not present in request" + val.Identifier.ToString());
                                    }
                                    try
                                    {
                                        // Converts board values back to the strings the setters
                                        // accept. A protocol other than I2C or SERIAL leaves the
                                        // stored protocol unchanged.
                                        if (ctrl == MediaProviderRpcInputCtrlConfig.SERIAL_PROTOCOL)
                                        {
                                            if ((MediaProviderRpcHwCtrlProtocol)val.Value == MediaProviderRpcHwCtrlProtocol.I2C)
                                            {
                                                m_Configuration["SerialProtocol"] = "I2C";
                                            }
                                            else if ((MediaProviderRpcHwCtrlProtocol)val.Value == MediaProviderRpcHwCtrlProtocol.SERIAL)
                                            {
                                                m_Configuration["SerialProtocol"] = "Serial";
                                            }
                                        }
                                        else if (ctrl == MediaProviderRpcInputCtrlConfig.SERIAL_LEVEL)
                                        {
                                            // An unknown level is stored as "InvalidLevel".
                                            m_Configuration["SerialLevel"] = LevelString((MediaProviderRpcHwCtrlLevel)val.Value);
                                        }
                                        else if (ctrl == MediaProviderRpcInputCtrlConfig.DATA_LEVEL)
                                        {
                                            m_Configuration["DataLevel"] = LevelString((MediaProviderRpcHwCtrlLevel)val.Value);
                                        }
                                        else if (ctrl == MediaProviderRpcInputCtrlConfig.AUX_POWER)
                                        {
                                            m_Configuration["AuxPower"] = LevelString((MediaProviderRpcHwCtrlLevel)val.Value);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        else
                        {
                            throw new Exception("Error in LibWrap.VideoInputManagerGetInputCtrl ");
                        }
                        if (IntPtr.Zero != sendConfig) { LibWrap.VariantListReleaseStream(sendConfig); sendConfig = IntPtr.Zero; }
                        if (IntPtr.Zero != recvConfig) { LibWrap.VariantListReleaseStream(recvConfig); recvConfig = IntPtr.Zero; }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Entry point for ApplyContext and AddToContextOrApply. It always returns true; failures
        /// reach the caller as exceptions from SetConfigToDestination.
        /// </summary>
        public bool Apply(List<string> ElementsToApply)
        {
            bool returnValue = true;
            this.SetConfigToDestination(ElementsToApply);
            return returnValue;
        }

        #endregion


        #region private methods

        /// <summary>
        /// Inverse of LevelString for "1V8", "3V3" and "5V", compared case-sensitively. "Open",
        /// "InvalidLevel" and any other string map to LEVEL_OPEN, so "3v3" would send an open
        /// level.
        /// </summary>
        private MediaProviderRpcHwCtrlLevel RpcLevel(string level)
        {
            MediaProviderRpcHwCtrlLevel returnValue = MediaProviderRpcHwCtrlLevel.LEVEL_OPEN;
            if (level.CompareTo("1V8") == 0)
            {
                returnValue = MediaProviderRpcHwCtrlLevel.LEVEL_1_8V;
            }
            else if (level.CompareTo("3V3") == 0)
            {
                returnValue = MediaProviderRpcHwCtrlLevel.LEVEL_3_3V;
            }
            else if (level.CompareTo("5V") == 0)
            {
                returnValue = MediaProviderRpcHwCtrlLevel.LEVEL_5V;
            }
            return returnValue;
        }

        /// <summary>
        /// Used when reading values back from the board. Its spelling matches LevelSelectString, so
        /// values read from the board match the offered lists.
        /// </summary>
        private string LevelString(MediaProviderRpcHwCtrlLevel level)
        {
            string returnValue = null;
            switch (level)
            {
                case MediaProviderRpcHwCtrlLevel.LEVEL_1_8V:
                    returnValue = "1V8";
                    break;
                case MediaProviderRpcHwCtrlLevel.LEVEL_3_3V:
                    returnValue = "3V3";
                    break;
                case MediaProviderRpcHwCtrlLevel.LEVEL_5V:
                    returnValue = "5V";
                    break;
                case MediaProviderRpcHwCtrlLevel.LEVEL_OPEN:
                    returnValue = "Open";
                    break;
                default:
                    returnValue = "InvalidLevel";
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Produces the possible-value strings from the configuration enum, with the same spelling
        /// LevelString uses for board readings.
        /// </summary>
        private string LevelSelectString(InputCfgLevelSelect level)
        {
            string returnValue = null;
            switch (level)
            {
                case InputCfgLevelSelect.LEVEL_1_8V:
                    returnValue = "1V8";
                    break;
                case InputCfgLevelSelect.LEVEL_3_3V:
                    returnValue = "3V3";
                    break;
                case InputCfgLevelSelect.LEVEL_5V:
                    returnValue = "5V";
                    break;
                case InputCfgLevelSelect.LEVEL_OPEN:
                    returnValue = "Open";
                    break;
                default:
                    returnValue = "InvalidLevel";
                    break;
            }
            return returnValue;
        }

        private void AddToContextOrApply(string Element)
        {

            // A false result means no context collected the element, so it is applied at once on
            // its own.
            if (!ApplyContext.AppendToContext(this, Element))
            {
                this.Apply(new List<string>() { Element });
            }
        }
        /// <summary>
        /// Fills the value lists from the levels the board offers for this input: each level flag
        /// set gives one value, e.g. I2C at 1V8 and 3V3 gives "I2C_1V8,I2C_3V3".
        /// </summary>
        private void InitPossibleValues()
        {
            // Serial entries list the I2C levels first, then the UART levels. For example, I2C at
            // 3V3 plus UART at 5V gives "I2C_3V3,Serial_5V".
            m_serialCtrlValues = FlagValues(m_inputCfgInfo.SerialI2cLevels, SerialI2c);
            m_serialCtrlValues.AddRange(FlagValues(m_inputCfgInfo.SerialUartLevels, SerialSerial));
            m_auxPowerValues = FlagValues(m_inputCfgInfo.AuxPowerLevels, Level);
            m_dataLevelValues = FlagValues(m_inputCfgInfo.DataLevels, Level2);
        }

        private static List<string> FlagValues(InputCfgLevelSelect levels, Func<Enum, string> format)
        {
            // Walks every member of InputCfgLevelSelect in enum value order and keeps those whose
            // bits are all set in levels. For example, LEVEL_1_8V | LEVEL_3_3V formatted with
            // Level gives ["1V8", "3V3"], in declaration value order, not flag order.
            return Enum.GetValues(typeof(InputCfgLevelSelect)).Cast<InputCfgLevelSelect>()
                .Where(level => (levels & level) == level)
                .Select(level => format(level))
                .ToList();
        }

        /// <summary>
        /// The parameter is Enum to fit FlagValues' Func&lt;Enum, string&gt; and is cast back
        /// before formatting.
        /// </summary>
        private string SerialI2c(Enum level)
        {
            return "I2C_" + this.LevelSelectString((InputCfgLevelSelect)level);
        }
        private string SerialSerial(Enum level)
        {
            return "Serial_" + this.LevelSelectString((InputCfgLevelSelect)level);
        }

        /// <summary>
        /// Level and Level2 give identical text; one formats aux power values and the other data
        /// level values.
        /// </summary>
        private string Level(Enum level)
        {
            return this.LevelSelectString((InputCfgLevelSelect)level);
        }

        private string Level2(Enum level)
        {
            return this.LevelSelectString((InputCfgLevelSelect)level);
        }


        #endregion
    }
}
