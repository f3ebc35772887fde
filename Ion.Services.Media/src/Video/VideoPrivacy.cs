/*
 * Exposes the privacy zones of one video input as a service data object, passing every stored
 * value through to a shared VideoPrivacyBase. Zone writes are checked by ValidatePosition before
 * they reach the base. SetConfigToDestination packs the requested properties into a VariantList
 * and sends it to the board through LibWrap. The board family read in the constructor decides
 * whether 8 or 16 zones exist: on EMC2 boards Zone9 to Zone16 are not registered or sent, and
 * their accessors throw. Zone strings hold four comma-separated decimals from 0 to 1, sent as
 * integers from 0 to 100, and native errors are collected into one InvalidRangeException.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using Ion.Framework.Service;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
    public class VideoPrivacy : DataObject, IVideoPrivacy
    {

        /// <summary>
        /// Construct a video privacy object
        /// </summary>

        public VideoPrivacy(VideoPrivacyBase videoPrivacyBase)
            : base(string.Format("{0}.privacy", videoPrivacyBase.VideoInputId),
            videoPrivacyBase.ReferencedVideoInput().BoardId, videoPrivacyBase.DataConfiguration, false)
        {
            // All zone values live in m_base, and this object keeps no copy, so a change made
            // directly on the base is seen here at once.
            m_base = videoPrivacyBase;
            // The family is read once and cached. Every Zone9 to Zone16 accessor and
            // SetConfigToDestination test m_family, so a later change of board family is not
            // picked up.
            m_family = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)Base.ReferencedVideoInput().BoardId);

            // The names registered here must match the property names below.
            // SetConfigToDestination rebuilds the same set, including the same EMC2 cut-off, when
            // it is given no list.
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Zone1");
            AddPropertyRegInfo("Zone2");
            AddPropertyRegInfo("Zone3");
            AddPropertyRegInfo("Zone4");
            AddPropertyRegInfo("Zone5");
            AddPropertyRegInfo("Zone6");
            AddPropertyRegInfo("Zone7");
            AddPropertyRegInfo("Zone8");
            // EMC2 boards get only Zone1 to Zone8, so Zone9 to Zone16 are never registered for
            // them.
            if (m_family != BoardInfoBoardFamily.EMC2)
            {
                AddPropertyRegInfo("Zone9");
                AddPropertyRegInfo("Zone10");
                AddPropertyRegInfo("Zone11");
                AddPropertyRegInfo("Zone12");
                AddPropertyRegInfo("Zone13");
                AddPropertyRegInfo("Zone14");
                AddPropertyRegInfo("Zone15");
                AddPropertyRegInfo("Zone16");
            }

            // Called last, after m_base, m_family and every property name are in place, because it
            // is handed this fully built object.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary> Returns shared base data for this object </summary>
        public IVideoPrivacyBase Base
        {
            get
            {
                return m_base;
            }
        }

        /// <summary> Returns the VideoInput's database unique id </summary>
        public int VideoInputUniqueId
        {
            get
            {
                return m_base.VideoInputUniqueId;
            }
        }

        /// <summary> Returns the ROI on VideoInput Id </summary>
        public int InternalId
        {
            get
            {
                return m_base.InternalId;
            }
        }

        /// <summary> Returns the instance name of this object. </summary>
        public string InstanceName
        {
            get
            {
                return "privacy";
            }
        }

        /// <summary> Returns the full name of this object. </summary>
        public string FullName
        {
            get
            {
                // Adds a videoinput_ prefix to the referenced input's VideoInputId. The name
                // passed to the base constructor is built instead from Base.VideoInputId, which is
                // the input's ToString().
                return String.Format("videoinput_{0}.privacy", m_base.ReferencedVideoInput().VideoInputId);
            }
        }

        /// <summary> Gets/Sets whether this videoPrivacy is enabled. </summary>
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            get
            {
                // Goes to DataObject's Enabled rather than to m_base.Enabled.
                // SetConfigToDestination reads this property to build the 1/0 enable flag.
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary> Privacy First Zone </summary>        
        [Property(ComponentAttributeName = "#.zone1", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone1
        {
            get
            {
                return m_base.Zone1;
            }
            set
            {
                // Validation runs before the store, so an invalid string throws and the stored
                // zone keeps its old value. For example, "0.1,0.2,0.5,0.6" is accepted.
                ValidatePosition(value);
                m_base.Zone1 = value;
            }
        }

        /// <summary> Privacy Second Zone </summary>        
        [Property(ComponentAttributeName = "#.zone2", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone2
        {
            get
            {
                return m_base.Zone2;
            }
            set
            {
                // Same pattern as Zone1: the value is validated first and then written through to
                // the shared base.
                ValidatePosition(value);
                m_base.Zone2 = value;
            }
        }

        /// <summary> Privacy Third Zone </summary>                
        [Property(ComponentAttributeName = "#.zone3", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone3
        {
            get
            {
                return m_base.Zone3;
            }
            set
            {
                ValidatePosition(value);
                m_base.Zone3 = value;
            }
        }

        /// <summary> Privacy Fourth zone </summary>        
        [Property(ComponentAttributeName = "#.zone4", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone4
        {
            get
            {
                return m_base.Zone4;
            }
            set
            {
                ValidatePosition(value);
                m_base.Zone4 = value;
            }
        }

        /// <summary>  Privacy Fifth zone </summary>        
        [Property(ComponentAttributeName = "#.zone5", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone5
        {
            get
            {
                return m_base.Zone5;
            }
            set
            {
                ValidatePosition(value);
                m_base.Zone5 = value;
            }
        }

        /// <summary> Privacy Sixth zone </summary>        
        [Property(ComponentAttributeName = "#.zone6", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone6
        {
            get
            {
                return m_base.Zone6;
            }
            set
            {
                ValidatePosition(value);
                m_base.Zone6 = value;
            }
        }

        /// <summary> Privacy Seventh zone </summary>        
        [Property(ComponentAttributeName = "#.zone7", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone7
        {
            get
            {
                return m_base.Zone7;
            }
            set
            {
                ValidatePosition(value);
                m_base.Zone7 = value;
            }
        }

        /// <summary> Privacy 8th zone </summary>        
        [Property(ComponentAttributeName = "#.zone8", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone8
        {
            get
            {
                return m_base.Zone8;
            }
            set
            {
                ValidatePosition(value);
                m_base.Zone8 = value;
            }
        }

        /// <summary> Privacy 9th zone </summary>
        [Property(ComponentAttributeName = "#.zone9", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone9
        {
            get
            {
                // The family check comes before ValidatePosition. On EMC2 any access, even with
                // malformed input, therefore fails with InvalidRangeException and never with
                // ArgumentException.
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                return m_base.Zone9;
            }
            set
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                ValidatePosition(value);
                m_base.Zone9 = value;
            }
        }

        /// <summary> Privacy 10th zone </summary>
        [Property(ComponentAttributeName = "#.zone10", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone10
        {
            get
            {
                // Zones 9 to 16 repeat the EMC2 guard in both getter and setter, so reading one of
                // them on an 8-zone board also throws.
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                return m_base.Zone10;
            }
            set
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                ValidatePosition(value);
                m_base.Zone10 = value;
            }
        }

        /// <summary> Privacy 11th zone </summary>
        [Property(ComponentAttributeName = "#.zone11", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone11
        {
            get
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                return m_base.Zone11;
            }
            set
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                ValidatePosition(value);
                m_base.Zone11 = value;
            }
        }

        /// <summary> Privacy 12th zone </summary>
        [Property(ComponentAttributeName = "#.zone12", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone12
        {
            get
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                return m_base.Zone12;
            }
            set
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                ValidatePosition(value);
                m_base.Zone12 = value;
            }
        }

        /// <summary> Privacy 13th zone </summary>
        [Property(ComponentAttributeName = "#.zone13", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone13
        {
            get
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                return m_base.Zone13;
            }
            set
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                // As in the other zones, validation must come after the family guard and before
                // the write to m_base.
                ValidatePosition(value);
                m_base.Zone13 = value;
            }
        }

        /// <summary> Privacy 14th zone </summary>
        [Property(ComponentAttributeName = "#.zone14", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone14
        {
            get
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                return m_base.Zone14;
            }
            set
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                ValidatePosition(value);
                m_base.Zone14 = value;
            }
        }

        /// <summary> Privacy 15th zone </summary>
        [Property(ComponentAttributeName = "#.zone15", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone15
        {
            get
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                return m_base.Zone15;
            }
            set
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                ValidatePosition(value);
                m_base.Zone15 = value;
            }
        }

        /// <summary> Privacy 16th zone </summary>
        [Property(ComponentAttributeName = "#.zone16", ReadAccess = 1,
                    WriteAccess = 4,
                    HttpServiceName = "media",
                    ServiceName = "VideoInputManagerService",
                    MaxSize = 32)]
        public string Zone16
        {
            get
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                return m_base.Zone16;
            }
            set
            {
                if (m_family == BoardInfoBoardFamily.EMC2)
                {
                    throw new InvalidRangeException();
                }
                ValidatePosition(value);
                // This is the last zone. Its index 15 in SetConfigToDestination is the highest one
                // sent to the board.
                m_base.Zone16 = value;
            }
        }
        /* End of property group */

        private void ValidatePosition(string Position)
        {
            // Splitting with RemoveEmptyEntries drops empty pieces, so "0.1,,0.2,0.3,0.4" still
            // yields four values and passes. A null Position fails here in Split, before any check
            // below.
            string[] subs = Position.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // Exactly four values are required: left, top, right and bottom, in the order
            // AddZoneToConfig sends them.
            if(subs.Length != 4)
            {
                throw new ArgumentException();
            }

            decimal[] values = new decimal[subs.Length];
            // decimal.TryParse uses the current culture and NumberStyles.Number, so surrounding
            // spaces such as " 0.5" are accepted.
            for (int i = 0; i < subs.Length; i++)
            {                
                //Check if it is a number in decimal format
                if(!decimal.TryParse(subs[i], out values[i]))
                {
                    throw new ArgumentException();
                }
                //Check if it is in ranage 0.0 - 1.0
                if(values[i] < 0 || values[i] > 1)
                {
                    // The bounds are inclusive, so 0 and 1 both pass. A number out of range throws
                    // InvalidRangeException, while a malformed string throws ArgumentException.
                    throw new InvalidRangeException();
                }
            }
            
            // Left must not exceed right. Equal values are allowed, so a zero-width zone such as
            // "0.5,0.2,0.5,0.6" passes.
            if(values[0] > values[2])
            {
                throw new ArgumentException();
            }

            // Top must not exceed bottom, with the same rule as left and right, so a zero-height
            // zone also passes.
            if(values[1] > values[3])
            {
                throw new ArgumentException();
            }
        }


        /// <summary> String representation of the object </summary>
        public override string ToString()
        {
            return FullName;
        }

        /// <summary> Add ROI param to ConfigParam. </summary>
        private void AddZoneToConfig(VariantList ConfigList, uint idx, string Zone)
        {
            //In order to avoid floating point implement in ION-CORE Med we convert % or CIF to 0-100
            string[] subs = Zone.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Multiplying by 100 and casting truncates toward zero: 0.257 becomes 25.7 and then
            // 25. The string is parsed again without range checks, so this relies on it having
            // passed ValidatePosition when it was stored.
            int Left = (int)(Decimal.Parse(subs[0]) * 100);
            int Top = (int)(Decimal.Parse(subs[1]) * 100); ;
            int Right = (int)(Decimal.Parse(subs[2]) * 100);
            int Bottom = (int)(Decimal.Parse(subs[3]) * 100);    
                                                                 
            // Each zone adds five entries in fixed order: zone index, left, top, right, bottom.
            // Each is inserted with second argument 1, while the Enabled flag uses 0. For example,
            // index 2 with "0.1,0.2,0.5,0.6" gives 2, 10, 20, 50, 60.
            ConfigList.Insert(idx, 1);
            ConfigList.Insert((uint)Left, 1);//Left
            ConfigList.Insert((uint)Top, 1);//Top
            ConfigList.Insert((uint)Right, 1);//Right
            ConfigList.Insert((uint)Bottom, 1); //Bottom
        }

        /// <summary>Set Privacy config to MMI.</summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            try
            {
                // A null list means "send everything". The full list is built for this board
                // family and the method calls itself once, and that call takes the else branch.
                if (propNameList == null)
                {
                    propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("Enabled");
                    propNameList.AddPropertyName("Zone1");
                    propNameList.AddPropertyName("Zone2");
                    propNameList.AddPropertyName("Zone3");
                    propNameList.AddPropertyName("Zone4");
                    propNameList.AddPropertyName("Zone5");
                    propNameList.AddPropertyName("Zone6");
                    propNameList.AddPropertyName("Zone7");
                    propNameList.AddPropertyName("Zone8");
                    if (m_family != BoardInfoBoardFamily.EMC2)
                    {
                        propNameList.AddPropertyName("Zone9");
                        propNameList.AddPropertyName("Zone10");
                        propNameList.AddPropertyName("Zone11");
                        propNameList.AddPropertyName("Zone12");
                        propNameList.AddPropertyName("Zone13");
                        propNameList.AddPropertyName("Zone14");
                        propNameList.AddPropertyName("Zone15");
                        propNameList.AddPropertyName("Zone16");
                    }

                    SetConfigToDestination(propNameList);
                }
                else
                {
                    //Configure in destination
                    VariantList ConfigList = new VariantList();

                    // The indexer returning non-null means the name was requested. Entries are
                    // packed in this fixed order (Enabled, then Zone1 upward), whatever order the
                    // caller's list uses.
                    if (propNameList["Enabled"] != null)
                    {
                        // The enable flag is sent as 1 or 0, with 0 as the insert's second
                        // argument, unlike the zone entries.
                        uint value = (uint)(this.Enabled ? 1 : 0);
                        ConfigList.Insert(value, 0);
                    }
                    if (propNameList["Zone1"] != null)
                    {
                        // Zone indices are zero-based: Zone1 is sent as 0, and so on up to Zone16
                        // as 15.
                        AddZoneToConfig(ConfigList, 0, Zone1);
                    }
                    if (propNameList["Zone2"] != null)
                    {
                        AddZoneToConfig(ConfigList, 1, Zone2);
                    }
                    if (propNameList["Zone3"] != null)
                    {
                        AddZoneToConfig(ConfigList, 2, Zone3);
                    }
                    if (propNameList["Zone4"] != null)
                    {
                        AddZoneToConfig(ConfigList, 3, Zone4);
                    }
                    if (propNameList["Zone5"] != null)
                    {
                        AddZoneToConfig(ConfigList, 4, Zone5);
                    }
                    if (propNameList["Zone6"] != null)
                    {
                        AddZoneToConfig(ConfigList, 5, Zone6);
                    }
                    if (propNameList["Zone7"] != null)
                    {
                        AddZoneToConfig(ConfigList, 6, Zone7);
                    }
                    if (propNameList["Zone8"] != null)
                    {
                        AddZoneToConfig(ConfigList, 7, Zone8);
                    }
                    // On EMC2, Zone9 to Zone16 are skipped even if they are listed. Here they are
                    // silently ignored, whereas their property accessors would throw.
                    if (m_family != BoardInfoBoardFamily.EMC2)
                    {
                        if (propNameList["Zone9"] != null)
                        {
                            AddZoneToConfig(ConfigList, 8, Zone9);
                        }
                        if (propNameList["Zone10"] != null)
                        {
                            AddZoneToConfig(ConfigList, 9, Zone10);
                        }
                        if (propNameList["Zone11"] != null)
                        {
                            AddZoneToConfig(ConfigList, 10, Zone11);
                        }
                        if (propNameList["Zone12"] != null)
                        {
                            AddZoneToConfig(ConfigList, 11, Zone12);
                        }
                        if (propNameList["Zone13"] != null)
                        {
                            AddZoneToConfig(ConfigList, 12, Zone13);
                        }
                        if (propNameList["Zone14"] != null)
                        {
                            AddZoneToConfig(ConfigList, 13, Zone14);
                        }
                        if (propNameList["Zone15"] != null)
                        {
                            AddZoneToConfig(ConfigList, 14, Zone15);
                        }
                        if (propNameList["Zone16"] != null)
                        {
                            AddZoneToConfig(ConfigList, 15, Zone16);
                        }
                    }
                    // If nothing was requested the list stays empty: no native call is made and no
                    // error is raised.
                    if (ConfigList.Count > 0)
                    {
                        //Serialize
                        IntPtr SerializeConfigList = IntPtr.Zero;
                        IntPtr ResultList = IntPtr.Zero;
                        string ErrorString = string.Empty;

                        // The target board and CPU come from the referenced input's RemoteCpu, and
                        // BoardInput selects the input on that CPU.
                        BoardInfoBoardCpuInfo cpu = Base.ReferencedVideoInput().RemoteCpu;

                        // The serialized buffer is unmanaged memory. It must be freed with
                        // VariantListReleaseStream on every path, which the blocks below do.
                        ConfigList.SerializeToUnmanaged(out SerializeConfigList);

                        //Configure privacy parameters
                        if (LibWrap.VideoInputManagerConfigureInputPrivacy(cpu.BoardId, cpu.CpuId,
                            Base.ReferencedVideoInput().BoardInput, SerializeConfigList, ref ResultList) != 0)
                        {
                            //Handle Result list
                            VariantList RList = new VariantList();
                            // A nonzero return is treated as failure. ResultList is read before it
                            // is released, since deserialization needs the native buffer.
                            RList.DeserializeFromUnmanaged(ResultList);

                            // Freeing both buffers here and resetting them to Zero stops the
                            // shared release below from freeing them a second time.
                            if (SerializeConfigList != IntPtr.Zero)
                            {
                                LibWrap.VariantListReleaseStream(SerializeConfigList);
                                SerializeConfigList = IntPtr.Zero;
                            }
                            if (ResultList != IntPtr.Zero)
                            {
                                LibWrap.VariantListReleaseStream(ResultList);
                                ResultList = IntPtr.Zero;
                            }

                            // One result entry means the board could not parse the data. More than
                            // one means per-parameter errors, reported from the second entry
                            // onward. With zero entries no message is built, so a failed call
                            // raises nothing.
                            if (RList.Count == 1)
                            {
                                ErrorString = "VideoInputManagerConfigureInputPrivacy: Error in parsing data";
                            }
                            else if (RList.Count > 1)
                            {
                                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                                stringBuilder.AppendLine("Error on Parameters for Roi " + InternalId.ToString() +
                                    "  VideoInput " + Base.ReferencedVideoInput().BoardInput.ToString() + " :");
                                //Check Result List in order to know what is fail; the first entry is skipped.
                                for (int n = 1; n < RList.Count; n++)
                                {
                                    Variant item = RList[n];
                                    // The numeric identifier is shown through the
                                    // MediaProviderRpcInputPrivacyConfig enum. A value with no
                                    // matching name prints as a number.
                                    MediaProviderRpcInputPrivacyConfig id
                                        = (MediaProviderRpcInputPrivacyConfig)((int)item.Identifier);
                                    string identifier = id.ToString();
                                    stringBuilder.AppendLine("\t" + identifier + " Code " + item.Result);
                                }
                                ErrorString += stringBuilder.ToString();
                            }
                        }
                        //Free VariantList.
                        if (SerializeConfigList != IntPtr.Zero)
                        {
                            // On success these buffers are still set and are freed here. On
                            // failure they were already freed and reset to Zero.
                            LibWrap.VariantListReleaseStream(SerializeConfigList);
                            SerializeConfigList = IntPtr.Zero;
                        }
                        if (ResultList != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(ResultList);
                            ResultList = IntPtr.Zero;
                        }
                        // The throw comes only after both buffers are freed, so a failure does not
                        // leave unmanaged memory behind.
                        if (ErrorString != string.Empty)
                        {
                            throw new InvalidRangeException(ErrorString);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged with the original stack trace, so callers receive the same
                // exception types raised above.
                throw;
            }
        }

        private VideoPrivacyBase m_base;
        /// <summary>
        /// INVALID_BOARD_FAMILY is replaced in the constructor before any property or method can
        /// read it.
        /// </summary>
        private BoardInfoBoardFamily m_family = BoardInfoBoardFamily.INVALID_BOARD_FAMILY;
    }



}
