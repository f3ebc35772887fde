/*
 * Represents one playback input as a registered data object that exposes a read-only Uri
 * attribute. The constructor stores unit and input, registers the object and its Uri property with
 * the service manager, and then derives BoardId from the input string. Uri builds a stream path
 * that includes the unit only when the unit differs from the local server board serial.
 * IsAttributeActive is true only where the product supports "rtsp.media.playback".
 */
using System;
using Ion.Framework.Service;
using Ion.Framework;
using System.ComponentModel;
using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Services.Media.VideoPlayback
{
    internal class VideoPlaybackInput : DataObject, IVideoPlaybackInput
    {
        private string m_Unit;
        private string m_Input;

        #region IApiComponent

        public VideoPlaybackInput(string unit, string input)
        {
            m_Unit = unit;
            m_Input = input;
            RegisterDataObject();
            BoardId = GetBoardIdFromInput(m_Input);
        }

        /// <summary>
        /// Returns the number after the single colon, else 0: "in:3" gives 3, while "in", "in:x",
        /// "a:b:c" or null give 0.
        /// </summary>
        private static int GetBoardIdFromInput(string input)
        {
            var splits = input?.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            if (splits == null || splits.Length != 2 || !int.TryParse(splits[1], out int boardId))
                return 0;

            return boardId;
        }


        private void RegisterDataObject()
        {
            base.DataConfiguration = new MemoryConfiguration(0);
            base.ComponentName = m_Input;
            base.IncludeBoardId = true;
            base.AddPropertyRegInfo("Uri", IsAttributeActive);

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        public string Unit
        {
            get { return m_Unit; }
        }

        public string Input
        {
            get { return m_Input; }
        }
       
        [Property(ComponentAttributeName = "#.uri", MaxSize = 1024, IsExportable = false, ReadAccess = 4, ReadOnly = true, HttpServiceName = "media", ServiceName = "VideoPlaybackService", IsAttributeActiveProperty = "IsAttributeActive")]
        public string Uri
        {
            get
            {
                string status;
                var boardSerialNumber = new BoardInfoString();
                BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.SERVER, ref boardSerialNumber);
                // Example: with the unit empty or equal, ignoring case, to the server serial,
                // input "in1" gives /in1/media.stm. For another unit "U", input "in1:2" gives
                // /in1:2:U/media.stm and "in1" gives /in1:0:U/media.stm.
                if (string.IsNullOrEmpty(m_Unit) || String.Compare(m_Unit, (string)boardSerialNumber, ignoreCase: true) == 0)
                {
                    status = string.Format("/{0}/{1}", m_Input, "media.stm");
                }
                else
                {
                    if (m_Input.Contains(":"))
                    {
                        status = string.Format("/{0}:{1}/{2}", m_Input, m_Unit, "media.stm");
                    }
                    else
                    {
                        status = string.Format("/{0}:0:{1}/{2}", m_Input, m_Unit, "media.stm");
                    }
                }
                
                return status;
            }
        }

        private bool IsAttributeActive()
        {
            bool retVal = false;

           
            if (ProductManager.GetInstance().IsFeatureSupported("rtsp.media.playback") == true)
            {
                return true;
            }

            return retVal;
        }

        #endregion
    }
}
