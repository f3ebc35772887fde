/*
 * Exposes one video input's two-line text overlay as registered component attributes, validates
 * each write and stores it in the shared VideoTextBase, then pushes the settings to the input's
 * remote CPU. SetConfigToDestination turns the selected properties into a VariantList, scaling
 * positions by 1000, mapping sizes and colour to hardware enums and passing strings through
 * ProcessStringText. SetValueToDestination serializes that list, calls the unmanaged text
 * configuration and turns per-parameter failures into an InvalidRangeException. A string such as
 * "%ht5" shows "%h" only for a while: a per-line IonTimer blanks that line after the given
 * seconds. MoveStart and MoveStop resend the temporary text, and m_Moving holds off blanking
 * between the two calls.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework.Core;
using Ion.Framework.TimerManager;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{

    public class VideoText : DataObject, IVideoText, ITemporaryText
    {
        /// <summary>
        /// The data object is named "&lt;VideoInputId&gt;.text" and placed on the referenced
        /// input's board, so the input must already resolve here or construction throws a
        /// NullReferenceException.
        /// </summary>
        public VideoText(VideoTextBase videoTextBase)
            : base(string.Format("{0}.text", videoTextBase.VideoInputId), videoTextBase.ReferencedVideoInput().BoardId, videoTextBase.DataConfiguration, false)
        {
            m_base = videoTextBase;

            // Only the RIO board family gets a text colour; the flag feeds StringColorActive,
            // which gates the StringColor attribute.
            if (BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)m_base.ReferencedVideoInput().BoardId) == BoardInfoBoardFamily.BOARD_FAMILY_RIO)
                m_hasTextColor = true;

            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("String1Position");
            AddPropertyRegInfo("String1Size");
            AddPropertyRegInfo("String1");
            AddPropertyRegInfo("String2Position");
            AddPropertyRegInfo("String2Size");
            AddPropertyRegInfo("String2");
            // StringColor is registered together with StringColorActive, so whether it is
            // available follows the board family decided above.
            AddPropertyRegInfo("StringColor", StringColorActive);

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Every property below reads and writes through this shared base object, so changes land
        /// in its configuration rather than in fields of this class.
        /// </summary>
        public IVideoTextBase Base 
        { 
            get { return m_base; } 
        }

        #region IVideoText Members

        public int VideoInputUniqueId
        {
            get { return m_base.VideoInputUniqueId; }
        }

        public int InternalId
        {
            get { return m_base.InternalId; }
        }

        public string InstanceName 
        {
            get { return "text"; }
        }

        /// <summary>
        /// Also serves as the timer name and the ToString result; for a referenced input whose
        /// VideoInputId is 3 it yields "videoinput_3.text".
        /// </summary>
        public string FullName
        {
            get { return string.Format("videoinput_{0}.text", m_base.ReferencedVideoInput().VideoInputId); }
        }
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, WriteAccess = IonRole.User,
                  HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public override bool Enabled
        {
            // Enabled is overridden only so the Property attribute can be attached; storage stays
            // in the base class.
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string1position", ReadAccess = IonRole.User, WriteAccess = IonRole.User,
                  HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
        public string String1Position
        {
            get { return m_base.String1Position; }
            set 
            {
                // The value must be two comma-separated numbers as checked by
                // CheckComaSeparated01Values; SetConfigToDestination later relies on exactly two
                // parts existing.
                if (AttributeValidation.CheckComaSeparated01Values(value, 2, false) == false)
                    throw new InvalidRangeException();
                m_base.String1Position = value; 
            }
        }

        [Property(ComponentAttributeName = "#.string1size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User,
                  HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string String1Size
        {
            get { return m_base.String1Size; }
            set 
            {
                // Only entries of StringSizeValues ("medium" or "large") pass, and a null value
                // throws a NullReferenceException at ToString.
                if (AttributeValidation.CheckStringPossibleValue(value.ToString(), StringSizeValues) == false)
                    throw new InvalidRangeException();
                m_base.String1Size = value; 
            }
        }

        /// <summary>
        /// Named by PossibleValues with IsPossibleValuesDynamic, so the same list both advertises
        /// the choices and drives the setter checks.
        /// </summary>
        public string StringSizeValues
        {
            get { return "medium,large"; }
        }

        [Property(ComponentAttributeName = "#.string1", ReadAccess = IonRole.User, WriteAccess = IonRole.User,
                  HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 24)]
        public string String1
        {
            get { return m_base.String1; }
            set 
            {
                // The 24 limit counts UTF-16 characters, not the UTF-8 bytes later sent; a null
                // value throws a NullReferenceException here.
                if (value.Length > 24)
                    throw new InvalidRangeException();
                m_base.String1 = value; 
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.string2position", ReadAccess = IonRole.User, WriteAccess = IonRole.User,
                  HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 32)]
        public string String2Position
        {
            get { return m_base.String2Position; }
            set 
            { 
                if (AttributeValidation.CheckComaSeparated01Values(value, 2, false) == false)
                    throw new InvalidRangeException();
                m_base.String2Position = value;
            }
        }

        [Property(ComponentAttributeName = "#.string2size", PossibleValues = "StringSizeValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, WriteAccess = IonRole.User,
                  HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string String2Size
        {
            get { return m_base.String2Size; }
            set 
            {
                // Same rule as String1Size: only "medium" or "large" are accepted.
                if (AttributeValidation.CheckStringPossibleValue(value.ToString(), StringSizeValues) == false)
                    throw new InvalidRangeException();
                m_base.String2Size = value; 
            }
        }

        [Property(ComponentAttributeName = "#.string2", ReadAccess = IonRole.User, WriteAccess = IonRole.User,
                  HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 24)]
        public string String2
        {
            get { return m_base.String2; }
            set 
            {
                // Same 24-character limit as String1, counted in UTF-16 characters.
                if (value.Length > 24) 
                    throw new InvalidRangeException();
                m_base.String2 = value; 
            }
        }

        [Property(ComponentAttributeName = "#.stringcolor", PossibleValues = "StringColorValues", IsPossibleValuesDynamic = true,
                  ReadAccess = IonRole.User, WriteAccess = IonRole.User,
                  HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "StringColorActive")]
        public string StringColor
        {
            get { return m_base.StringColor; }
            set
            {
                // Validation ignores the board; IsAttributeActiveProperty alone hides the
                // attribute on boards outside the RIO family.
                if (AttributeValidation.CheckStringPossibleValue(value.ToString(), StringColorValues) == false)
                    throw new InvalidRangeException();
                m_base.StringColor = value;
            }
        }

        public bool StringColorActive()
        {
            return m_hasTextColor;
        }

        public string StringColorValues
        {
            get { return "lightongray,darkongray"; }
        }


        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// True only when the overlay is enabled and either string is one of the three plain
        /// position or heading codes, or starts with one of the three timed codes (e.g. "%pt5");
        /// comparison is case sensitive, so "%h" and "%H" are distinct.
        /// </summary>
        public bool PositionRequired
        {
            get 
            { 
                bool positionRequired = false;
                if (Enabled)
                {
                    // The six-argument Compare checks only the first three characters, so "%pt",
                    // "%pt5" and "%ptx" all match; a null string compares unequal instead of
                    // throwing.
                    if (String.Compare(String1, "%p") == 0 || String.Compare(String1, 0, "%pt", 0, 3) == 0 ||
                        String.Compare(String1, "%h") == 0 || String.Compare(String1, 0, "%ht", 0, 3) == 0 ||
                        String.Compare(String1, "%H") == 0 || String.Compare(String1, 0, "%Ht", 0, 3) == 0 ||

                        String.Compare(String2, "%p") == 0 || String.Compare(String2, 0, "%pt", 0, 3) == 0 ||
                        String.Compare(String2, "%h") == 0 || String.Compare(String2, 0, "%ht", 0, 3) == 0 ||
                        String.Compare(String2, "%H") == 0 || String.Compare(String2, 0, "%Ht", 0, 3) == 0)
                    {
                        positionRequired = true;
                    }
                }
                return positionRequired;
            }
        }
        /// <summary>
        /// An empty list sends nothing. Otherwise the list is serialized, sent to the referenced
        /// input's remote CPU for its board input, and a non-zero return is read back as a result
        /// list: one entry gives a generic parse error, while more entries each name a parameter
        /// and its code. A non-zero return whose result list is empty raises nothing.
        /// </summary>
        public void SetValueToDestination(VariantList ConfigList)
        {
            if (ConfigList.Count > 0)
            {
                IntPtr pOutEvent = IntPtr.Zero;
                IntPtr pResult = IntPtr.Zero;
                string errorString = String.Empty;
                BoardInfoBoardCpuInfo cpuInfo = m_base.ReferencedVideoInput().RemoteCpu;
                // Allocates the native stream in pOutEvent that this method must release on every
                // path below.
                ConfigList.SerializeToUnmanaged(out pOutEvent);
                int ret = LibWrap.VideoInputManagerConfigureInputText(cpuInfo.BoardId, cpuInfo.CpuId,
                                                                        m_base.ReferencedVideoInput().BoardInput,
                                                                        pOutEvent, ref pResult);
                if (ret != 0)
                {
                    VariantList parserr = new VariantList();
                    parserr.DeserializeFromUnmanaged(pResult);
                    // Both buffers are freed and zeroed before the message is built, so the checks
                    // after the branch skip them and each stream is released once.
                    if (pOutEvent != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(pOutEvent);
                        pOutEvent = IntPtr.Zero;
                    }
                    if (pResult != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(pResult);
                        pResult = IntPtr.Zero;
                    }
                    if (1 == parserr.Count)
                    {
                        errorString = "VideoInputManagerConfigureInputText: Error in parsing data";
                    }
                    else if (parserr.Count > 1)
                    {
                        StringBuilder errorInfo = new StringBuilder();
                        errorInfo.AppendLine("Error on Parameters for Text " + this.InternalId.ToString() + "  VideoInput " + m_base.ReferencedVideoInput().BoardInput.ToString() + " :");
                        // Entry 0 is skipped; with three entries the message gets two lines, each
                        // mapping the identifier back to its MediaProviderRpcInputTextConfig name.
                        for (int i = 1; i < parserr.Count; i++)
                        {
                            Variant var = parserr[i];
                            string name = ((MediaProviderRpcInputTextConfig)((int)var.Identifier)).ToString();
                            errorInfo.AppendLine("\t" + name + " Code " + var.Result.ToString());
                        }
                        errorString += errorInfo.ToString();
                    }
                }
                // Success path release; after an error these pointers are already zero.
                if (pOutEvent != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(pOutEvent);
                    pOutEvent = IntPtr.Zero;
                }
                if (pResult != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(pResult);
                    pResult = IntPtr.Zero;
                }
                if (errorString != String.Empty)
                {
                    // Thrown only after both native streams have been released, so the exception
                    // leaks neither buffer.
                    throw new InvalidRangeException(errorString);
                }
            }
        }

        /// <summary>
        /// Only the properties named in propNameList are sent. A null list is replaced by one
        /// naming each property and the method recurses once with it.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            try
            {
                if (propNameList == null)
                {
                    propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("Enabled");
                    propNameList.AddPropertyName("String1Position");
                    propNameList.AddPropertyName("String1Size");
                    propNameList.AddPropertyName("String1");
                    propNameList.AddPropertyName("String2Position");
                    propNameList.AddPropertyName("String2Size");
                    propNameList.AddPropertyName("String2");
                    propNameList.AddPropertyName("StringColor");
                    SetConfigToDestination(propNameList);
                    return;
                }

                /* set the configuration*/
                var inVlist = new VariantList();
                BoardInfoBoardFamily boardFamily;

                // BoardId is the board passed to the base constructor, which is the referenced
                // input's board.
                boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)BoardId);

                if (propNameList["Enabled"] != null)
                {
                    uint inEnabled = (uint)(Enabled ? 1 : 0);
                    inVlist.Insert(inEnabled, (uint)MediaProviderRpcInputTextConfig.ENABLE);
                }

                if (propNameList["String1Position"] != null)
                {
                    // Each part is parsed with the invariant culture, multiplied by 1000 and
                    // truncated: "0.25,0.5" sends 250 then 500. Both go under the same identifier,
                    // so X must be inserted before Y. A value with fewer than two parts throws an
                    // IndexOutOfRangeException.
                    string[] strPos = this.String1Position.Split(',');
                    int ulPosX = (int)(decimal.Parse(strPos[0], CultureInfo.InvariantCulture) * 1000);
                    int ulPosY = (int)(decimal.Parse(strPos[1], CultureInfo.InvariantCulture) * 1000);
                    inVlist.Insert((uint)ulPosX, (uint)MediaProviderRpcInputTextConfig.STRING_1_POSITION);
                    inVlist.Insert((uint)ulPosY, (uint)MediaProviderRpcInputTextConfig.STRING_1_POSITION);
                }

                if (propNameList["String2Position"] != null)
                {
                    string[] strPos = this.String2Position.Split(',');
                    int ulPosX = (int)(decimal.Parse(strPos[0], CultureInfo.InvariantCulture) * 1000);
                    int ulPosY = (int)(decimal.Parse(strPos[1], CultureInfo.InvariantCulture) * 1000);
                    inVlist.Insert((uint)ulPosX, (uint)MediaProviderRpcInputTextConfig.STRING_2_POSITION);
                    inVlist.Insert((uint)ulPosY, (uint)MediaProviderRpcInputTextConfig.STRING_2_POSITION);
                }

                if (propNameList["String1Size"] != null)
                {
                    // A size that matches none of the names is sent as 0.
                    uint inString1Size = 0;
                    if (String1Size.CompareTo("small") == 0) inString1Size = (uint)MediaProviderRpcInputTextSize.SMALL;
                    else if (String1Size.CompareTo("medium") == 0) inString1Size = (uint)MediaProviderRpcInputTextSize.MEDIUM;
                    else if (String1Size.CompareTo("large") == 0) inString1Size = (uint)MediaProviderRpcInputTextSize.LARGE;
                    inVlist.Insert(inString1Size, (uint)MediaProviderRpcInputTextConfig.STRING_1_SIZE);
                }

                if (propNameList["String2Size"] != null)
                {
                    uint inString2Size = 0;
                    if (String2Size.CompareTo("small") == 0) inString2Size = (uint)MediaProviderRpcInputTextSize.SMALL;
                    else if (String2Size.CompareTo("medium") == 0) inString2Size = (uint)MediaProviderRpcInputTextSize.MEDIUM;
                    else if (String2Size.CompareTo("large") == 0) inString2Size = (uint)MediaProviderRpcInputTextSize.LARGE;
                    inVlist.Insert(inString2Size, (uint)MediaProviderRpcInputTextConfig.STRING_2_SIZE);
                }

                if (propNameList["String1"] != null)
                {
                    // ProcessStringText may start or drop this line's timer, so sending String1
                    // with index 0 has that side effect.
                    string string1Name = ProcessStringText(String1, 0);
                    inVlist.InsertUTF8String(string1Name, (uint)MediaProviderRpcInputTextConfig.STRING_1);
                }
                if (propNameList["String2"] != null)
                {
                    string string2Name = ProcessStringText(String2, 1);
                    inVlist.InsertUTF8String(string2Name, (uint)MediaProviderRpcInputTextConfig.STRING_2);
                }

                // Colour is skipped on the GENEVA family only; it is sent on any other family. A
                // colour that matches neither name falls back to LIGHT_ON_GRAY.
                if (propNameList["StringColor"] != null && boardFamily != BoardInfoBoardFamily.BOARD_FAMILY_GENEVA)
                {
                    MediaProviderRpcInputTextColor hwColor = MediaProviderRpcInputTextColor.LIGHT_ON_GRAY;
                    if (StringColor.CompareTo("lightongray") == 0) hwColor = MediaProviderRpcInputTextColor.LIGHT_ON_GRAY;
                    else if (StringColor.CompareTo("darkongray") == 0) hwColor = MediaProviderRpcInputTextColor.DARK_ON_GRAY;
                    inVlist.Insert((uint)hwColor, (uint)MediaProviderRpcInputTextConfig.STRING_COLOR);
                }

                if (inVlist.Count > 0)
                {
                    SetValueToDestination(inVlist);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /* Process Special Keywords and Temp params set*/
        string ProcessStringText(string CfgText, int Idx)
        {
            // Recognises a timed code: text starting with a key of TEMP_STRING_CONVERSION whose
            // remainder parses as an integer from 1 to 9. For "%ht5" it returns "%h", stores 5 and
            // "%h" for line Idx and schedules that line's timer for 5 seconds. "%ht0", "%ht12" or
            // plain text are returned unchanged, and the line's timer is dropped. A null CfgText
            // throws at StartsWith.
            string ret = CfgText;

            List<string> keys = new List<string>(TEMP_STRING_CONVERSION.Keys);
            bool found = false;
            for (int i=0; i < keys.Count && !found; i++)
            {
                if(CfgText.StartsWith(keys[i]))
                {
                    int val = 0;
                    // Substring(3) assumes a three-character key, which holds for every key in the
                    // table; Int32.TryParse also accepts a sign or surrounding spaces, so "%ht 5"
                    // counts as 5.
                    if (Int32.TryParse(CfgText.Substring(3), out val) &&
                        val > 0 && val < 10)
                    {
                        ret = TEMP_STRING_CONVERSION[keys[i]];
                        m_TempTextTimeout[Idx] = val;
                        m_TimeoutText[Idx] = ret;
                        // The timer is created and subscribed once per line and then only
                        // rescheduled, so repeated writes do not stack callbacks.
                        if (m_TempTextTimer[Idx] == null)
                        {
                            m_TempTextTimer[Idx] = new IonTimer(FullName);
                            m_TempTextTimer[Idx].ExpirationCallback += new ExpiredTimerHandler(TimerExpiredCb);
                        }
                        m_TempTextTimer[Idx].ScheduleTaskInSeconds(m_TempTextTimeout[Idx]);
                        found = true;
                    }
                }
            }
            // MoveStart and MoveStop read this flag to decide which lines hold temporary text.
            m_UseTempText[Idx] = found;
            if (found == false && m_TempTextTimer[Idx] != null)
            {
                // A new delegate for the same method and target compares equal, so this removes
                // the earlier subscription and a pending expiry no longer blanks the line.
                m_TempTextTimer[Idx].ExpirationCallback -= new ExpiredTimerHandler(TimerExpiredCb);
                m_TempTextTimer[Idx] = null;
            }
            return ret;
        }
        void TimerExpiredCb(object context, TimerEventArgs args)
        {
            // No blanking during a move; MoveStop rearms the timers afterwards.
            if (m_Moving)
                return;
            VariantList list = new VariantList();
            foreach (KeyValuePair<int, IonTimer> timer in m_TempTextTimer)
            {
                // The fired timer is matched by reference; key 0 belongs to String1 and key 1 to
                // String2, and the matching line is overwritten with an empty string.
                if (object.ReferenceEquals(args.Timer, timer.Value))
                {
                    uint id;
                    if (timer.Key == 0)
                        id = (uint)MediaProviderRpcInputTextConfig.STRING_1;
                    else
                        id = (uint)MediaProviderRpcInputTextConfig.STRING_2;

                    list.InsertAsciiString(string.Empty, id);
                    SetValueToDestination(list);
                }
            }
        }

        public void MoveStart()
        {
            // Setting the flag first stops a timer that expires meanwhile from blanking the text;
            // each temporary line gets its stored code resent so it is visible during the move.
            // With no temporary line the list stays empty and nothing is sent.
            m_Moving = true;
            VariantList VL = new VariantList();

            for (int i=0;i < m_UseTempText.Count; i++)
            {
                if (m_UseTempText[i] == true)
                {
                    uint id = 0;
                    if (i == 0)
                        id = (uint)MediaProviderRpcInputTextConfig.STRING_1;
                    else
                        id = (uint)MediaProviderRpcInputTextConfig.STRING_2;

                    VL.InsertAsciiString(m_TimeoutText[i], id);
                }
            }
            SetValueToDestination(VL);

        }
        public void MoveStop()
        {
            // Resends each temporary line and restarts its timer with the stored timeout, so the
            // text disappears that many seconds after the move ends.
            m_Moving = false;
            VariantList VL = new VariantList();
            for (int i = 0; i < m_UseTempText.Count; i++)
            {
                if (m_UseTempText[i] == true)
                {
                    uint id = 0;
                    if (i == 0)
                        id = (uint)MediaProviderRpcInputTextConfig.STRING_1;
                    else
                        id = (uint)MediaProviderRpcInputTextConfig.STRING_2;

                    VL.InsertAsciiString(m_TimeoutText[i], id);
                    // The timer exists whenever m_UseTempText is true, because ProcessStringText
                    // sets both together.
                    m_TempTextTimer[i].ScheduleTaskInSeconds(m_TempTextTimeout[i]);
                }
            }
            SetValueToDestination(VL);
        }
        #endregion

        #region Fields
        private VideoTextBase m_base;
        private bool m_hasTextColor;

        /// <summary>
        /// Keys 0 and 1 stand for String1 and String2 throughout these per-line tables.
        /// </summary>
        private Dictionary<int, bool> m_UseTempText = new Dictionary<int, bool>{ {0, false}, {1, false} };
        private Dictionary<int, int>  m_TempTextTimeout = new Dictionary<int, int> { { 0, 0 }, { 1, 0 } };
        private Dictionary<int, string>  m_TimeoutText = new Dictionary<int, string> { { 0, String.Empty }, { 1, String.Empty } };
        private Dictionary<int, IonTimer> m_TempTextTimer = new Dictionary<int, IonTimer> { {0, null}, {1, null} };
        private bool m_Moving = false;
        /// <summary>
        /// Maps each timed prefix to the code actually shown while the timer runs.
        /// </summary>
        private Dictionary<string, string> TEMP_STRING_CONVERSION = new Dictionary<string,string>
        {
            {"%pt", "%p"},
            {"%ht", "%h"},
            {"%Ht", "%H"},
        };

        #endregion
    }
} // end namespace Ion.Services.Media.Video
