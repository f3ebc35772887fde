/*
 * Exposes the IveMarking settings of one video input as registered component attributes, keeps
 * their stored values in a VideoInputIveMarkingBase, and pushes them to the camera. The
 * constructor chooses which attributes to register from the aggregated device's board type and
 * product id. It then replaces ACS and ACS_1 values that fail the seven-value pattern and
 * registers the object with the service manager. Setters check length and numeric-list patterns
 * before writing to the base object, and OrientationEnabled is forced by TalranexEnabled.
 * SetConfigToDestination turns attribute names into a VariantList of RPC entries, scaling numeric
 * lists by 1000. SetValueToDestination sends that list through VideoInputManagerConfigureInput,
 * frees the unmanaged buffers, and throws InvalidRangeException with per-parameter result codes on
 * failure.
 */
using Ion.Services.Core.Common;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Implementation for IveMarking.
    /// </summary>
    public class VideoInputIveMarking : DataObject, IVideoInputIveMarking
    {
        /// <summary>
        /// Constuctor of the VideoIneputIveMarking class based on given VideoInputIveMarkingBase.
        /// </summary>
        /// <param name="videoInputIveMarkingBase"></param>
        public VideoInputIveMarking(VideoInputIveMarkingBase videoInputIveMarkingBase)
            : base(String.Format("{0}.ivemarking", videoInputIveMarkingBase.VideoInputId), videoInputIveMarkingBase.ReferencedVideoInput().BoardId, videoInputIveMarkingBase.DataConfiguration, false)
        {
            // Every attribute getter and setter below except Enabled forwards to this object, so
            // it must be assigned before the ACS checks further down read ACS and ACS_1.
            m_base = videoInputIveMarkingBase;

            // Register the unrestricted attribute
           AddPropertyRegInfo("Enabled");

            // The board type is read for the aggregated device, not for the board id passed to the
            // base constructor; together with the product id it decides which attributes are
            // registered below.
            var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardIdAggregatedDevice);
            var productId = BoardInfoWrapper.GetProductId();

            // Define available attributes
            if (boardType == BoardInfoBoardType.Gyro360Cam || boardType == BoardInfoBoardType.IpZoomCam360RevF)
            {
                // Gyro360Cam and IpZoomCam360RevF both get these single-camera attributes;
                // Enabled, registered above, is the only attribute common to every board.
                AddPropertyRegInfo("DefaultOrientation");
                AddPropertyRegInfo("LensRPL");
                AddPropertyRegInfo("ACS");
                AddPropertyRegInfo("OrientationEnabled");
                // The camera 1 attributes are added only for IpZoomCam360RevF when the product id
                // differs from Product1TenMeterTes, so a Gyro360Cam board never gets them.
                if (boardType == BoardInfoBoardType.IpZoomCam360RevF && BoardInfoWrapper.GetProductId() != BoardInfoProductId.Product1TenMeterTes)
                {
                    AddPropertyRegInfo("ACS_1");
                    AddPropertyRegInfo("LensRPL_1");
                    AddPropertyRegInfo("CalibrationRotation_1");
                    AddPropertyRegInfo("CalibrationTranslation_1");
                }
            }
            else if (boardType == BoardInfoBoardType.MicroDomeCam && productId == BoardInfoProductId.ProductId7 )
            {
                // MicroDomeCam with ProductId7 registers both ACS sets and calibration values but
                // no lens RPL, default orientation or orientation switch; any other board or
                // product id registers only Enabled.
                AddPropertyRegInfo("ACS");
                AddPropertyRegInfo("ACS_1");
                AddPropertyRegInfo("CalibrationRotation");
                AddPropertyRegInfo("CalibrationRotation_1");
                AddPropertyRegInfo("CalibrationTranslation_1");
            }

            // This check runs for every board type. A stored ACS that is null or does not match
            // ms_pattern_2 is replaced with DEFAULT_BWC_ACS_VALUE through the ACS setter, which
            // writes it to the base. The default matches the pattern and is under 63 characters,
            // so the setter accepts it.
            if (ACS == null || !ms_pattern_2.IsMatch(ACS))
            {
                ACS = DEFAULT_BWC_ACS_VALUE;
            }

            // ACS_1 gets the same check and the same default.
            if (ACS_1 == null || !ms_pattern_2.IsMatch(ACS_1))
            {
                ACS_1 = DEFAULT_BWC_ACS_VALUE;
            }

            // Looked up once here. TalranexEnabled reads its value at call time, and it may stay
            // null if the property is undefined.
            m_Talranex_pd = ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");

            // Called only after the registered attribute list and the ACS values have been settled
            // above.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Returns the VideoInputIveMarking base
        /// </summary>
        public IVideoInputIveMarkingBase Base
        {
            get
            {
                return m_base;
            }
        }

        /// <summary>
        /// Returns the Unique ID of the VideoInput this object refers to
        /// </summary>
        public int VideoInputUniqueId
        {
            get
            {
                return m_base.VideoInputUniqueId;
            }
        }

        /// <summary>
        /// Returns the instance name of this object
        /// </summary>
        public string InstanceName
        {
            get
            {
                return "ivemarking";
            }
        }

        /// <summary>
        /// Returns the full name of this object
        /// </summary>
        public string FullName
        {
            get
            {
                // Built from the referenced video input. For example, VideoInputId 3 gives
                // "videoinput_3.ivemarking". The id passed to the base constructor uses the base's
                // VideoInputId, which is the video input's ToString(), instead.
                return String.Format("videoinput_{0}.{1}", m_base.ReferencedVideoInput().VideoInputId, InstanceName);
            }
        }

        /// <summary>
        /// Returns whether Talranex is enabled.
        /// </summary>
        public bool TalranexEnabled
        {
            get
            {
                // A Goliath OEM always counts as enabled, whatever the talranex.enabled property
                // holds.
                return (BoardInfoWrapper.GetOemId() ==  BoardInfoOemId.GoliathOemId || (null != m_Talranex_pd && Convert.ToBoolean(m_Talranex_pd.Value)));
            }
        }

        #region attributes

        /// <summary>
        /// Gets, sets IVE Marking Enabled
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media",
                           ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            get
            {
                // Reads and writes go to DataObject's Enabled rather than directly to m_base; this
                // override adds only the attribute metadata.
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Gets, sets Default Orientation
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.defaultorientation",
                           PossibleValues = "DefaultOrientationValues", IsPossibleValuesDynamic = true,
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string DefaultOrientation
        {
            get
            {
                return m_base.DefaultOrientation;
            }
            set
            {
                // A null value throws NullReferenceException here. Otherwise the value is checked
                // against DefaultOrientationValues, and a failed check raises
                // InvalidRangeException without changing the stored value.
                if (!AttributeValidation.CheckStringPossibleValue(value.ToString(), DefaultOrientationValues))
                {
                    throw new InvalidRangeException();
                }

                m_base.DefaultOrientation = value;
            }
        }

        /// <summary>
        /// Returns possible values for default orientation
        /// </summary>
        public string DefaultOrientationValues
        {
            get
            {
                // SetConfigToDestination compares against these same three literals. A new entry
                // here also needs a mapping there, or it is sent as TABLE.
                return "tabletop,ceiling,wall";
            }
        }

        /// <summary>
        /// Gets, sets Lens RPL
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.lensrpl",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media", ServiceName = "VideoInputManagerService",
                           MaxSize = MAX_STRING_SIZE)]
        public string LensRPL
        {
            get
            {
                return m_base.LensRPL;
            }
            set
            {
                // Only the length is checked. Up to MAX_STRING_SIZE (63) characters pass, a
                // 64-character value is rejected, and null throws NullReferenceException. The
                // value is later sent as an ASCII string.
                if (value.Length > MAX_STRING_SIZE)
                {
                    throw new InvalidRangeException();
                }

                m_base.LensRPL = value;
            }
        }

        /// <summary>
        /// Gets, sets Lens RPL for Camera 1
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.lensrpl_1",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media", ServiceName = "VideoInputManagerService",
                           MaxSize = MAX_STRING_SIZE)]
        public string LensRPL_1
        {
            get
            {
                return m_base.LensRPL_1;
            }
            set
            {
                // Same 63-character limit as LensRPL, applied to the camera 1 value.
                if (value.Length > MAX_STRING_SIZE)
                {
                    throw new InvalidRangeException();
                }

                m_base.LensRPL_1 = value;
            }
        }

        /// <summary>
        /// Gets, sets ACS array
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.acs",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media", ServiceName = "VideoInputManagerService",
                           MaxSize = MAX_STRING_SIZE)]
        public string ACS
        {
            get
            {
                return m_base.ACS;
            }
            set
            {
                // The value must fit in 63 characters and match ms_pattern_2: five numbers, then
                // two unsigned integers, comma-separated with no spaces. "1,2,3,4,0,5,6" passes,
                // but "1,2,3,4,0,5.5,6" and "1, 2,3,4,0,5,6" are rejected.
                if (value.Length > MAX_STRING_SIZE || !ms_pattern_2.IsMatch(value))
                {
                    throw new InvalidRangeException();
                }

                m_base.ACS = value;
            }
        }

        /// <summary>
        /// Gets, sets ACS array
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.acs_1",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media", ServiceName = "VideoInputManagerService",
                           MaxSize = MAX_STRING_SIZE)]
        public string ACS_1
        {
            get
            {
                return m_base.ACS_1;
            }
            set
            {
                // Same length and seven-value pattern checks as ACS.
                if (value.Length > MAX_STRING_SIZE || !ms_pattern_2.IsMatch(value))
                {
                    throw new InvalidRangeException();
                }

                m_base.ACS_1 = value;
            }
        }

        /// <summary>
        /// Gets, sets the calibration rotation vector in radians (euler angles)
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.calibrationrotation",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media",
                           ServiceName = "VideoInputManagerService",
                           MaxSize = MAX_STRING_SIZE)]
        public string CalibrationRotation
        {
            get
            {
                return m_base.CalibrationRotation;
            }
            set
            {
                // ms_pattern_1 requires exactly three comma-separated numbers such as
                // "-0.5,0,3.14". Exponent forms like "1e-3" and a leading "+" are rejected.
                if (value.Length > MAX_STRING_SIZE || !ms_pattern_1.IsMatch(value))
                {
                    throw new InvalidRangeException();
                }

                m_base.CalibrationRotation = value;
            }
        }

        /// <summary>
        /// Gets, sets the calibration rotation vector in radians (euler angles) for Camera 1
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.calibrationrotation_1",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media",
                           ServiceName = "VideoInputManagerService",
                           MaxSize = MAX_STRING_SIZE)]
        public string CalibrationRotation_1
        {
            get
            {
                return m_base.CalibrationRotation_1;
            }
            set
            {
                if (value.Length > MAX_STRING_SIZE || !ms_pattern_1.IsMatch(value))
                {
                    throw new InvalidRangeException();
                }

                m_base.CalibrationRotation_1 = value;
            }
        }

        /// <summary>
        /// Gets, sets the calibration translation vector in meters
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.calibrationtranslation",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media",
                           ServiceName = "VideoInputManagerService",
                           MaxSize = MAX_STRING_SIZE)]
        public string CalibrationTranslation
        {
            get
            {
                return m_base.CalibrationTranslation;
            }
            set
            {
                // Same three-number rule as the rotation setters; SetConfigToDestination later
                // multiplies each number by 1000 before sending it.
                if (value.Length > MAX_STRING_SIZE || !ms_pattern_1.IsMatch(value))
                {
                    throw new InvalidRangeException();
                }

                m_base.CalibrationTranslation = value;
            }
        }

        /// <summary>
        /// Gets, sets the calibration translation vector in meters
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.calibrationtranslation_1",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media",
                           ServiceName = "VideoInputManagerService",
                           MaxSize = MAX_STRING_SIZE)]
        public string CalibrationTranslation_1
        {
            get
            {
                return m_base.CalibrationTranslation_1;
            }
            set
            {
                if (value.Length > MAX_STRING_SIZE || !ms_pattern_1.IsMatch(value))
                {
                    throw new InvalidRangeException();
                }

                m_base.CalibrationTranslation_1 = value;
            }
        }

        /// <summary>
        /// Gets, sets Orientation Enabled
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.orientationenabled",
                           ReadAccess = IonRole.User,
                           HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public bool OrientationEnabled
        {
            get
            {
                // When Talranex is enabled, orientation is always reported as on, whatever is
                // stored.
                if( TalranexEnabled )
                {
                    return true;
                }

                return m_base.OrientationEnabled;
            }
            set
            {
                // When Talranex is enabled, writes are rejected, so the stored value cannot drift
                // from the forced true.
                if( TalranexEnabled )
                {
                    throw new InvalidRangeException();
                }

                m_base.OrientationEnabled = value;
            }
        }

        #endregion attributes
        
        /// <summary>
        /// Returns full name of this object
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// Updates the camera using a VariantList and the rpc call ConfigureInput
        /// </summary>
        /// <param name="ConfigList">list of parameters to apply to the camera</param>
        public void SetValueToDestination(VariantList ConfigList)
        {
            // An empty list returns at once, with no unmanaged allocation and no native call.
            if (ConfigList.Count > 0)
            {
                IntPtr inputConfigList = IntPtr.Zero;
                IntPtr outputConfigList = IntPtr.Zero;
                String exceptionMsg = String.Empty;

                // RemoteCpu supplies the board and CPU ids that address the call, and BoardInput
                // selects the input on that board.
                BoardInfoBoardCpuInfo info = Base.ReferencedVideoInput().RemoteCpu;

                // Allocates an unmanaged copy of the list. It is released with
                // VariantListReleaseStream before this method returns normally or throws its own
                // exception.
                ConfigList.SerializeToUnmanaged(out inputConfigList);

                // A non-zero result means the native side rejected the request; outputConfigList
                // may then carry its per-parameter results.
                int res = LibWrap.VideoInputManagerConfigureInput(info.BoardId, info.CpuId, Base.ReferencedVideoInput().BoardInput, inputConfigList, ref outputConfigList);

                if (0 != res)
                {
                    VariantList outConfList = new VariantList();
                    // The output is copied into a managed list before its buffer is released just
                    // below, because the stream cannot be read after release.
                    outConfList.DeserializeFromUnmanaged(outputConfigList);

                    // Both buffers are freed here and their pointers reset to IntPtr.Zero, so the
                    // cleanup after this block skips them instead of releasing them a second time.
                    if (inputConfigList != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(inputConfigList);
                        inputConfigList = IntPtr.Zero;
                    }

                    if (outputConfigList != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(outputConfigList);
                        outputConfigList = IntPtr.Zero;
                    }

                    // A single returned entry is reported as a parse error. With more entries, the
                    // first is skipped and each remaining one gives a parameter name and result
                    // code; three entries produce a header line and two parameter lines. With no
                    // entries the message stays empty and nothing is thrown.
                    if (1 == outConfList.Count)
                    {
                        exceptionMsg = "VideoInputManagerConfigureInput: Error in parsing data";
                    }
                    else if (outConfList.Count > 1)
                    {
                        StringBuilder outputError = new StringBuilder();
                        outputError.AppendLine("Error on Parameters for IveMarking VideoInput " + Base.ReferencedVideoInput().BoardInput.ToString() + " :");

                        foreach (Variant variant in outConfList.Skip(1))
                        {
                            // Identifier is cast to MediaProviderRpcInputTextConfig so the message
                            // shows the enum member name; a value with no matching member prints
                            // as its number.
                            string name = ((MediaProviderRpcInputTextConfig)variant.Identifier).ToString();
                            outputError.AppendLine("\t" + name + " Code " + variant.Result.ToString());
                        }

                        exceptionMsg += outputError.ToString();
                    }
                }

                // Fix Memory Leaks
                if (inputConfigList != IntPtr.Zero)
                {
                    // On success both buffers are still allocated and are freed here. On failure
                    // the pointers were already reset, so these checks do nothing.
                    LibWrap.VariantListReleaseStream(inputConfigList);
                    inputConfigList = IntPtr.Zero;
                }

                if (outputConfigList != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(outputConfigList);
                    outputConfigList = IntPtr.Zero;
                }

                // Thrown only after both buffers are released, so a failure leaves no unmanaged
                // memory behind.
                if (exceptionMsg != string.Empty)
                {
                    throw new InvalidRangeException(exceptionMsg);
                }
            }

            return;
        }

        /// <summary>
        /// Configures the camera using a list of attribute names and values
        /// </summary>
        /// <param name="propNameList">The property name list.</param>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            try
            {
                // A null list means all eleven attributes, whether or not the constructor
                // registered them for this board. The method then calls itself once with the
                // filled, non-null list.
                if (propNameList == null)
                {
                    propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("Enabled");
                    propNameList.AddPropertyName("DefaultOrientation");
                    propNameList.AddPropertyName("LensRPL");
                    propNameList.AddPropertyName("ACS");
                    propNameList.AddPropertyName("OrientationEnabled");
                    propNameList.AddPropertyName("LensRPL_1");
                    propNameList.AddPropertyName("ACS_1");
                    propNameList.AddPropertyName("CalibrationRotation");
                    propNameList.AddPropertyName("CalibrationRotation_1");
                    propNameList.AddPropertyName("CalibrationTranslation");
                    propNameList.AddPropertyName("CalibrationTranslation_1");

                    this.SetConfigToDestination(propNameList);
                    return;
                }

                // Each requested attribute that passes its check adds one or more entries keyed by
                // its MediaProviderRpcInputConfig code, and everything goes out in a single
                // SetValueToDestination call.
                VariantList ConfigList = new VariantList();

                if (propNameList["Enabled"] != null)
                {
                    // The flag is sent as 1 for true and 0 for false.
                    uint enabled = (uint)((Enabled == true) ? 1 : 0);
                    ConfigList.Insert(enabled, (uint)MediaProviderRpcInputConfig.IVE_MARKING);
                }
                if (propNameList["DefaultOrientation"] != null)
                {
                    // Starts as TABLE, so a stored value other than the three known strings is
                    // sent as TABLE. A null DefaultOrientation throws NullReferenceException at
                    // CompareTo.
                    MediaProviderRpcIveOrientation orientation = MediaProviderRpcIveOrientation.TABLE;
                    if (DefaultOrientation.CompareTo("tabletop") == 0)
                    {
                        orientation = MediaProviderRpcIveOrientation.TABLE;
                    }
                    else if (DefaultOrientation.CompareTo("ceiling") == 0)
                    {
                        orientation = MediaProviderRpcIveOrientation.CEILING;
                    }
                    else if (DefaultOrientation.CompareTo("wall") == 0)
                    {
                        orientation = MediaProviderRpcIveOrientation.WALL;
                    }
                    ConfigList.Insert((uint)orientation, (uint)MediaProviderRpcInputConfig.IVE_DEFAULT_ORIENTATION);
                }
                if (propNameList["LensRPL"] != null)
                {
                    ConfigList.InsertAsciiString(LensRPL, (uint)MediaProviderRpcInputConfig.IVE_LENS_RPL);
                }
                if (propNameList["LensRPL_1"] != null)
                {
                    ConfigList.InsertAsciiString(LensRPL_1, (uint)MediaProviderRpcInputConfig.IVE_LENS_RPL_1);
                }
                // The stored value is checked again against ms_pattern_2. A value that does not
                // match is left out without an error, and a null value makes IsMatch throw
                // ArgumentNullException. A match guarantees that every part parses in
                // InsertMultiple.
                if (propNameList["ACS"] != null && ms_pattern_2.IsMatch(ACS))
                {
                    InsertMultiple(ConfigList, ACS, MediaProviderRpcInputConfig.IVE_ACS);
                }
                if (propNameList["ACS_1"] != null && ms_pattern_2.IsMatch(ACS_1))
                {
                    InsertMultiple(ConfigList, ACS_1, MediaProviderRpcInputConfig.IVE_ACS_1);
                }
                if (propNameList["OrientationEnabled"] != null)
                {
                    // Reads through the getter, so 1 is sent whenever TalranexEnabled is true,
                    // whatever value is stored.
                    uint orient_enabled = (uint)((OrientationEnabled == true) ? 1 : 0);
                    ConfigList.Insert(orient_enabled, (uint)MediaProviderRpcInputConfig.IVE_ORIENTATION_ENABLE);
                }
                // Calibration vectors use the three-number ms_pattern_1 and are left out without
                // an error when they do not match.
                if (propNameList["CalibrationRotation"] != null && ms_pattern_1.IsMatch(CalibrationRotation))
                {
                    InsertMultiple(ConfigList, CalibrationRotation, MediaProviderRpcInputConfig.IVE_CALIB_ROTATION);
                }

                if (propNameList["CalibrationRotation_1"] != null && ms_pattern_1.IsMatch(CalibrationRotation_1))
                {
                    InsertMultiple(ConfigList, CalibrationRotation_1, MediaProviderRpcInputConfig.IVE_CALIB_ROTATION_1);
                }

                if (propNameList["CalibrationTranslation"] != null && ms_pattern_1.IsMatch(CalibrationTranslation))
                {
                    InsertMultiple(ConfigList, CalibrationTranslation, MediaProviderRpcInputConfig.IVE_CALIB_TRANSLATION);
                }

                if (propNameList["CalibrationTranslation_1"] != null && ms_pattern_1.IsMatch(CalibrationTranslation_1))
                {
                    InsertMultiple(ConfigList, CalibrationTranslation_1, MediaProviderRpcInputConfig.IVE_CALIB_TRANSLATION_1);
                }

                // If no requested attribute produced an entry, no native call is made.
                if (ConfigList.Count > 0)
                {
                    SetValueToDestination(ConfigList);
                }
            }
            catch (Exception)
            {
                throw;
            }
           
        }

        /// <summary>
        /// Adds one integer entry per comma-separated number, all under the same config code, so an
        /// ACS string adds seven entries and a calibration vector adds three.
        /// </summary>
        private void InsertMultiple(VariantList configList, string values, MediaProviderRpcInputConfig config)
        {
            string[] multiple = values.Split(',');
            foreach (string val in multiple) 
            {
                // Parsing uses the invariant culture, so the decimal separator is always '.'. The
                // product is cast to int, truncating toward zero: "2.25" gives 2250 and "-1.0625"
                // gives -1062. A non-numeric part would throw FormatException, which callers avoid
                // by matching the pattern first.
                int internalValue = (int)(Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture) * 1000.0);
                configList.Insert(internalValue, (uint)config);
            }

        }

        /// <summary>
        /// Only forwards to ForceValues, so defaults and forced values are the same thing here.
        /// </summary>
        internal static void UpdateDefaultValues(VideoInputIveMarkingBase cfg, VideoInput.IdentityInfo idInfo)
        {
            ForceValues(cfg, idInfo);
        }

        internal static void ForceValues(VideoInputIveMarkingBase cfg, VideoInput.IdentityInfo idInfo)
        {
            // v1 of the 360° camera (BWC): lock lens parameters to version 1
            if (idInfo.BoardType == BoardInfoBoardType.Gyro360Cam)
            {
                // For Gyro360Cam, both ACS values in the given configuration are overwritten
                // unconditionally; other board types are left unchanged.
                cfg.ACS = DEFAULT_BWC_ACS_VALUE;
                cfg.ACS_1 = DEFAULT_BWC_ACS_VALUE;
                // The lens RPL values are forced only when the board version's major number is 2.
                if (idInfo.BoardVersion.Major == 2)
                {
                    cfg.LensRPL = DEFAULT_BWC_PRL_VALUE;
                    cfg.LensRPL_1 = DEFAULT_BWC_PRL_VALUE;
                }
            }
        }

        /// <summary>
        /// Matches an optional minus sign, optional digits followed by a point, then at least one
        /// digit. "3", "-0.5" and ".5" match, while "5." and "+1" do not.
        /// </summary>
        static string ms_float_pattern = @"[-]?([0-9]*[.])?[0-9]+";
        /// <summary>
        /// Accepts only unsigned integers; ms_pattern_2 uses it for the last two ACS elements.
        /// </summary>
        static string ms_int_pattern = @"[0-9]+";

        // pattern for vector of three elements
        static Regex ms_pattern_1 = new Regex("^" + ms_float_pattern + "," + ms_float_pattern + "," + ms_float_pattern + "$");
        // pattern for vector of seven elements
        static Regex ms_pattern_2 = new Regex("^" + ms_float_pattern + "," + ms_float_pattern + "," + ms_float_pattern + "," + ms_float_pattern + "," + ms_float_pattern + "," + ms_int_pattern + "," + ms_int_pattern + "$");

        /// <summary>
        /// Shared limit for every string attribute: setters reject longer values, and the attribute
        /// metadata advertises it as MaxSize.
        /// </summary>
        private const int MAX_STRING_SIZE = 63;
                                              
        //Bwc v1
        private const string DEFAULT_BWC_ACS_VALUE = "1221,1227,2587,2587,0,2448,2448";
        /// <summary>
        /// ForceValues writes this value into both LensRPL and LensRPL_1.
        /// </summary>
        private const string DEFAULT_BWC_PRL_VALUE = "C1ZZV";

        //360
        private const string DEFAULT_360_PRL_VALUE = "D0ZZV";
        private const string DEFAULT_360_ACS_VALUE = "965,1092,1978,1978,0,1936,2096";
        private const string DEFAULT_360_ACS_1_VALUE = "972,1005,2008,2008,0,1936,2096";
        private const string DEFAULT_360_ROTATION_1_VALUE = "-179.853302,-0.517927,-0.434510";
        private const string DEFAULT_360_TRANSLATION_1_VALUE = "-0.000564,0.000556,-0.04";

        // Microdome (for product id 07)
        private const string DEFAULT_MICRO_ACS_VALUE = "50.3645,50.3472,75.0,100.0,0,100,100";
        private const string DEFAULT_MICRO_ACS_1_VALUE = "50.3645,50.3472,75.0,100.0,0,100,100";
        private const string DEFAULT_MICRO_ROTATION_VALUE = "0,0,0";
        private const string DEFAULT_MICRO_ROTATION_1_VALUE = "-179.961105,-2.040636,-0.288887";
        private const string DEFAULT_MICRO_TRANSLATION_1_VALUE = "0.0,0.0,0.0";

        /// <summary>
        /// Backing store for every attribute except Enabled and for the video input lookup used by
        /// FullName and SetValueToDestination.
        /// </summary>
        private VideoInputIveMarkingBase m_base;

        /// <summary>
        /// When this is null, TalranexEnabled depends only on the OEM id.
        /// </summary>
        private Ion.Framework.Service.PropertyDescription m_Talranex_pd;
    }
}
