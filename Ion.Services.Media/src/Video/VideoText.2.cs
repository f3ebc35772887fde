using System;

using Ion.Common;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Apps;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Video Text
    /// </summary>
    public class VideoText : DataObject, IVideoText, ITemporaryText
    {
        #region Constructor

        /// <summary>
        /// Initialization new instance of the video text
        /// </summary>
        /// <param name="videoTextBase"></param>
        public VideoText(VideoTextBase videoTextBase)
        {

        }

        #endregion Constructor

        #region IVideoText Members

        /// <summary>
        /// Video Text Base
        /// </summary>
        public IVideoTextBase Base
        {
            // The getter always returns null, so callers reading Base must handle a null value.
            get { return null; }
        }

        /// <summary>
        /// Video input unique id
        /// </summary>
        public int VideoInputUniqueId { get { return 0; } }

        /// <summary>
        /// Internal id
        /// </summary>
        public int InternalId { get {return 0;} }

        /// <summary>
        /// Instance name
        /// </summary>
        public string InstanceName { get {return null;} }

        /// <summary>
        /// Full name
        /// </summary>
        public String FullName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// On screen display enabled flag
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled",
            ReadAccess = UserLevel.client,
            WriteAccess = UserLevel.administrator)]
        public override bool Enabled
        {
            // The getter always reports true, so the "#.enabled" attribute reads as enabled for
            // every client.
            get { return true; }
            // Writes are accepted but discarded, so the next read still reports true.
            set { }
        }

        #region String1 (position, size, text)

        /// <summary>
        /// On screen display string 1 position
        /// </summary>
        [Property(ComponentAttributeName = "#.string1position",
            ReadAccess = UserLevel.client,
            WriteAccess = UserLevel.administrator,
            MaxSize=32)]
        public string String1Position
        {
            // The attribute caps this position string at 32 characters, and any client may read
            // it.
            get { return null; }
            // The attribute limits writes to administrators, but the setter stores nothing, so
            // reads stay null.
            set {  }
        }

        /// <summary>
        /// On screen display string 1 size
        /// </summary>
        [Property(ComponentAttributeName = "#.string1size",
            ReadAccess = UserLevel.client,
            WriteAccess = UserLevel.administrator,
            PossibleValues = "StringSizeValues")]
        public string String1Size
        {
            // The PossibleValues attribute names StringSizeValues by string, so renaming that
            // property breaks the value list for this setting.
            get { return null; }
            set { }
        }
        /// <summary>
        /// On screen possible values
        /// </summary>
        public string StringSizeValues
        {
            // This property is the source of allowed sizes for both String1Size and String2Size,
            // and it currently yields null.
            get { return null; }
        }


        /// <summary>
        /// On screen display string 1
        /// </summary>
        [Property(ComponentAttributeName = "#.string1",
            ReadAccess = UserLevel.client,
            WriteAccess = UserLevel.administrator,
            MaxSize=24)]
        public string String1
        {
            // Overlay text is capped at 24 characters, which is shorter than the 32 allowed for a
            // position string.
            get { return null; }
            set { }
        }
        #endregion

        #region String2 (position, size, text)
        /// <summary>
        /// On screen display string 2 position
        /// </summary>
        [Property(ComponentAttributeName = "#.string2position",
            ReadAccess = UserLevel.client,
            WriteAccess = UserLevel.administrator,
            MaxSize = 32)]
        public string String2Position
        {
            // This has the same 32-character cap and access rules as String1Position, so keep both
            // strings in step.
            get { return null; }
            set { }
        }

        /// <summary>
        /// On screen display string 2 size
        /// </summary>
        [Property(ComponentAttributeName = "#.string2size",
            ReadAccess = UserLevel.client,
            WriteAccess = UserLevel.administrator,
             PossibleValues = "StringSizeValues")]
        public string String2Size
        {
            // This shares StringSizeValues with String1Size, so one list governs both sizes.
            get { return null; }
            set { }
        }

        /// <summary>
        /// On screen display string 2
        /// </summary>
        [Property(ComponentAttributeName = "#.string2",
            ReadAccess = UserLevel.client,
            WriteAccess = UserLevel.administrator,
            MaxSize=24)]
        public string String2
        {
            // This has the same 24-character cap as String1.
            get { return null; }
            set { }
        }
        #endregion

        #region Color
        /// <summary>
        /// On screen display color
        /// </summary>
        [Property(ComponentAttributeName = "#.stringcolor",
            ReadAccess = UserLevel.client,
            WriteAccess = UserLevel.administrator,
            PossibleValues = "StringColorValues",
            IsAttributeActiveProperty = "StringColorActive")]
        public string StringColor
        {
            // IsAttributeActiveProperty names StringColorActive by string, so that method name
            // must stay unchanged.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Color Active Check
        /// </summary>
        /// <returns></returns>
        public bool StringColorActive()
        {
            // The color attribute is always reported as active, because this method always returns
            // true.
            return true;
        }

        /// <summary>
        /// On screen display possible values
        /// </summary>
        public string StringColorValues
        {
            // This property is named by string in StringColor's PossibleValues, so renaming it
            // breaks the lookup.
            get { return null; }
        }

        #endregion Color

        #endregion

        /// <summary>
        /// To string override
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return null;
        }

        #region ITemporaryText Members

        /// <summary>
        /// Position required flag
        /// </summary>
        public bool PositionRequired
        {
            get
            {
                // Callers of ITemporaryText can rely on a position always being required for video
                // text.
                return true; // Video text always requires position
            }
        }

        /// <summary>
        /// Set Value to Destination
        /// </summary>
        /// <param name="ConfigList"></param>
        public void SetValueToDestination(VariantList ConfigList)
        {
        }      

        #endregion

        #region IVideoDestination Members

        /// <summary>
        /// Set video object's config value to destination
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        #endregion

        /// <summary>
        /// Idx is an index supplied by the caller, and the result is always null.
        /// </summary>
        private string ProcessStringText(string CfgText, int Idx)
        {
            return null;
        }


        /// <summary>
        /// The signature matches TimerManager's callback shape, so the parameter list must stay as
        /// it is to remain attachable.
        /// </summary>
        private void TimerExpiredCb(object context, TimerManager.TimerEventArgs args)
        {
        }


        #region Public Methods
        /// <summary>
        /// Start Moving Text on the video
        /// </summary>
        public void MoveStart()
        {
        }

        /// <summary>
        /// Stop Moving Text on the video
        /// </summary>
        public void MoveStop()
        {
        }
        #endregion

    }
}
