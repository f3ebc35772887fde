using System;
using System.Text;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// This class is used to parse and generate PSIA protocol id's
    /// </summary>
    public class PSIAProtocolHelper
    {
        #region enum
        /// <summary>
        /// ResourceListTypes
        /// </summary>
        public enum ResourceListTypes
        {
            /// <summary>
            /// Video Input
            /// </summary>
            videoinput = 0,
            /// <summary>
            /// Video Output
            /// </summary>
            videooutput = 1,
            /// <summary>
            /// Audio Input
            /// </summary>
            audioinput = 2,
            /// <summary>
            /// Audio Output
            /// </summary>
            audiooutput = 3,
            /// <summary>
            /// Interfaces
            /// </summary>
            interfaces = 4,
            /// <summary>
            /// Serial Port
            /// </summary>
            serialport = 5,
            /// <summary>
            /// User
            /// </summary>
            user = 6,
            /// <summary>
            /// Input Pin
            /// </summary>
            inputpin = 7,
            /// <summary>
            /// Output Relay
            /// </summary>
            outputrelay = 8
        }

        /// <summary>
        /// Specific camera attributes enum
        /// </summary>
        public enum SpecificTypes
        {
            /// <summary>
            /// H264_1
            /// </summary>
            h264_1 = 1,
            /// <summary>
            /// H264_2
            /// </summary>
            h264_2 = 2,
            /// <summary>
            /// Mjpeg 1
            /// </summary>
            mjpeg_1 = 3,
            /// <summary>
            /// Mpeg_1
            /// </summary>
            mpeg_1 = 4,
            /// <summary>
            /// Mpeg_2
            /// </summary>
            mpeg_2 = 5,
            /// <summary>
            /// Codec
            /// </summary>
            codec = 6,
            /// <summary>
            /// Ptz
            /// </summary>
            ptz = 7
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Parse the resource type, id, board id and specific attributes from the id
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="resType">resType</param>
        /// <param name="resId">resId</param>
        /// <param name="boardId">boardId</param>
        /// <param name="specific">specific</param>
        public static void ParseId(int id, ref string resType, ref string resId, ref string boardId, ref string specific)
        {
            // id input is organized as follows
            // Byte 0 is the resource type
            // Byte 1 is resource id
            // Byte 2 is the nis board number
            // Byte 3 is the specific type

            // parse resource type
            ResourceListTypes restype = (ResourceListTypes)(id >> 24);
            // The shift keeps only the top byte, so the resource type occupies bits 24–31. An
            // undefined type value prints as its number. For example, 0x07030100 gives "inputpin",
            // resId "3" and boardId "1".
            resType = restype.ToString();

            // parse resource id
            resId = (((id & 0x00FF0000) >> 16)).ToString();

            // parse board id
            boardId = (((id & 0x0000FF00) >> 8)).ToString();

            // parse specific
            specific = string.Empty;
            // The low byte is decoded only for video and audio inputs. For every other type,
            // specific stays empty whatever that byte holds.
            if (restype == ResourceListTypes.videoinput)
            {
                // A low byte of 0 is not a SpecificTypes member, so ToString yields "0" rather
                // than a name.
                SpecificTypes Specifictype = (SpecificTypes)(id & 0x0000000FF);
                specific = Specifictype.ToString();
            }
            else if (restype == ResourceListTypes.audioinput)
            {
                SpecificTypes SpecifictypeAudio = (SpecificTypes)(id & 0x0000000FF);
                specific = SpecifictypeAudio.ToString();
            }
        }

        /// <summary>
        /// Generate the id string from the resource type, id, board id and specific attributes
        /// </summary>
        /// <param name="attributeName">attributeName</param>
        /// <param name="resType">resType</param>
        /// <param name="resId">resId</param>
        /// <param name="boardId">boardId</param>
        /// <param name="specific">specific</param>
        /// <returns>int id</returns>
        public static int GenerateId(string attributeName, ref string resType, ref string resId, ref string boardId, ref string specific)
        {
            // id input is organized as follows
            // Byte 0 is the resource type
            // Byte 1 is the resource id
            // Byte 2 is the nis board number
            // Byte 3 is the specific type

            int restype = 0;
            int residint = 0;
            int boardint = 0;
            int specificint = 0;

            // Try and distiguish device type for manager
            attributeName = attributeName.Replace("'", "");

            string[] attrName = attributeName.Split('.');
            if (attrName == null || attrName.Length == 0)
                attrName = new string[] { attributeName };

            // Match the device type
            if (attributeName.StartsWith("videoinput"))
            {
                // Only the text before the first dot is split on '_' and ':'. For example,
                // "videoinput_2:1.h264_1.enabled" gives ["videoinput","2","1"], so resId is 2 and
                // board is 1.
                string[] name = attrName[0].Split(new char[2] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
                restype = (int)ResourceListTypes.videoinput;
                // The ref strings are assigned only for the parts present. When the id or board is
                // absent, the caller's existing values are kept.
                resType = ResourceListTypes.videoinput.ToString();
                if (name.Length > 1)
                {
                    // A non-numeric part makes Convert.ToInt32 throw FormatException. Id and board
                    // values must be in 0–255, because each one is shifted into a single byte
                    // below.
                    residint = Convert.ToInt32(name[1]);
                    resId = name[1];
                }
                if (name.Length > 2)
                {
                    boardint = Convert.ToInt32(name[2]);
                    boardId = name[2];
                }
                SpecificTypes specificAttribute;
                // Specific is encoded only when the name has exactly three dot-separated parts
                // (component.specific.attribute) and the middle part parses as SpecificTypes.
                if (attrName.Length == 3 && EnumUtil.EnumTryParse(attrName[1], out specificAttribute))
                {
                    specificint = (int)specificAttribute;
                    specific = specificAttribute.ToString();
                }
            }
            else if (attributeName.StartsWith("audioinput"))
            {
                string[] name = attrName[0].Split(new char[2] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
                restype = (int)ResourceListTypes.audioinput;
                resType = ResourceListTypes.audioinput.ToString();
                if (name.Length > 1)
                {
                    residint = Convert.ToInt32(name[1]);
                    resId = name[1];
                }
                if (name.Length > 2)
                {
                    boardint = Convert.ToInt32(name[2]);
                    boardId = name[2];
                }
                SpecificTypes specificAttribute;
                if (attrName.Length == 3 && EnumUtil.EnumTryParse(attrName[1], out specificAttribute))
                {
                    specificint = (int)specificAttribute;
                    specific = specificAttribute.ToString();
                }
            }
            else if (attributeName.StartsWith("user"))
            {
                string[] name = attrName[0].Split(new char[2] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
                restype = (int)ResourceListTypes.user;
                resType = ResourceListTypes.user.ToString();
                if (name.Length > 1)
                {
                    residint = Convert.ToInt32(name[1]);
                    resId = name[1];
                }
                if (name.Length > 2)
                {
                    boardint = Convert.ToInt32(name[2]);
                    boardId = name[2];
                }
            }
            else if (attributeName.StartsWith("inputpin"))
            {
                string[] name = attrName[0].Split(new char[2] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
                restype = (int)ResourceListTypes.inputpin;
                resType = ResourceListTypes.inputpin.ToString();
                if (name.Length > 1)
                {
                    residint = Convert.ToInt32(name[1]);
                    resId = name[1];
                }
                if (name.Length > 2)
                {
                    boardint = Convert.ToInt32(name[2]);
                    boardId = name[2];
                }
            }
            else if (attributeName.StartsWith("outputrelay"))
            {
                string[] name = attrName[0].Split(new char[2] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
                restype = (int)ResourceListTypes.outputrelay;
                resType = ResourceListTypes.outputrelay.ToString();
                if (name.Length > 1)
                {
                    residint = Convert.ToInt32(name[1]);
                    resId = name[1];
                }
                if (name.Length > 2)
                {
                    boardint = Convert.ToInt32(name[2]);
                    boardId = name[2];
                }
            }
            else if (attributeName.StartsWith("serialport"))
            {
                string[] name = attrName[0].Split(new char[2] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
                restype = (int)ResourceListTypes.serialport;
                resType = ResourceListTypes.serialport.ToString();
                if (name.Length > 1)
                {
                    residint = Convert.ToInt32(name[1]);
                    resId = name[1];
                }
                if (name.Length > 2)
                {
                    boardint = Convert.ToInt32(name[2]);
                    boardId = name[2];
                }
            }

            // The layout is type << 24 | id << 16 | board << 8 | specific. The example above gives
            // 0<<24 | 2<<16 | 1<<8 | 1 = 131329. When no prefix matches, the result is 0 and the
            // ref strings are untouched.
            return restype << 24 | residint << 16 | boardint << 8 | specificint;
        }

        /// <summary>
        /// Generate the name string from the id
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="id">id</param>
        /// <returns>string name</returns>
        public static string GenerateName(string name, int id)
        {
            string resType = string.Empty;
            string resId = string.Empty;
            string boardId = string.Empty;
            string specific = string.Empty;
            // This decodes the id into its four text parts and then substitutes them into the
            // template.
            ParseId(id, ref resType, ref resId, ref boardId, ref specific);
            return GenerateName(name, resType, resId, boardId, specific);
        }

        /// <summary>
        /// Construct the name from the specifier names.
        /// (names take the form %___% and are replaced with the respective
        /// components of the identifier, e.g. resType, resId, boardId, or specific)
        /// </summary>
        /// <param name="name">string with specifier keywords</param>
        /// <param name="resType">resType</param>
        /// <param name="resId">resId</param>
        /// <param name="boardId">boardId</param>
        /// <param name="specific">specific</param>
        /// <returns>constructed name</returns>
        public static string GenerateName(string name, string resType, string resId, string boardId, string specific)
        {
            // Text between a pair of '%' is never copied. Known specifiers are replaced, and
            // unknown ones vanish. An unmatched '%' drops everything after it. For example,
            // "%restype%_%resid%%boardid%" with videoinput, 2, 1 gives "videoinput_2:1".
            StringBuilder sb = new StringBuilder(name.Length);

            int substart = -1;
            for (int i = 0; i < name.Length; i++)
            {
                if (name[i] == '%')
                {
                    if (substart >= 0)
                    {
                        // The specifier includes both '%' signs and is matched case-sensitively.
                        string specifier = name.Substring(substart, i + 1 - substart);
                        switch (specifier)
                        {
                            case "%restype%":
                                sb.Append(resType);
                                break;
                            case "%resid%":
                                sb.Append(resId);
                                break;
                            case "%boardid%":
                                // The board is the only part given its own separator, which
                                // produces the "type_id:board" form.
                                sb.Append(":" + boardId);
                                break;
                            case "%specific%":
                                sb.Append(specific);
                                break;
                        }
                        // Resetting here lets the next '%' open a new specifier.
                        substart = -1;
                    }
                    else
                    {
                        substart = i;
                    }
                }
                else if (substart == -1)
                {
                    sb.Append(name[i]);
                }
            }

            return sb.ToString();
        }
        #endregion
    }
}
