using System;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// This class allows for the parsing and generation of altetix style names
    /// </summary>
    public class AltetixProtocolHandler
    {
        /// <summary>
        /// Parse the resource type, id, board id, specific and attribute from the
        /// component attribute name
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="resType">resource type parameter</param>
        /// <param name="resId">resource id parameter</param>
        /// <param name="boardId">boardId</param>
        /// <param name="specific">specific</param>
        /// <param name="attribute">attribute</param>
        public static void ParseComponentAttributeName(string name, ref string resType, ref string resId, ref string boardId, ref string specific, ref string attribute)
        {
            // Empty segments are removed, so "a..b" counts as two parts. Two parts mean
            // component.attribute, and three or more mean component.specific.attribute, with any
            // extra parts ignored. A name without a dot throws IndexOutOfRangeException at
            // splitName[1].
            string[] splitName = name.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (splitName.Length == 2)
            {
                // splitName[0] contains no dot, so ParseComponentName parses all of it.
                ParseComponentName(splitName[0], ref resType, ref resId, ref boardId);
                attribute = splitName[1];
            }
            else
            {
                ParseComponentName(splitName[0], ref resType, ref resId, ref boardId);
                specific = splitName[1];
                attribute = splitName[2];
            }
        }

        /// <summary>
        /// Validate that the component attribute name is well formed.
        /// </summary>
        /// <param name="name">component attribute name</param>
        /// <returns>validated name</returns>
        public static string ValidateWellFormedComponentAttributeName(string name)
        {
            // check if name is already validated
            if (name.Contains(":") || !name.Contains("."))
            {
                // A name that already has a board (':') or has no attribute part ('.') is returned
                // unchanged.
                return name;
            }

            string resType = null;
            string resId = null;
            string boardId = "0";
            string specific = null;
            string attribute = null;
            // ParseComponentName always overwrites boardId, defaulting it to "0" when no board
            // part is given.
            ParseComponentAttributeName(name, ref resType, ref resId, ref boardId, ref specific, ref attribute);
            // Specific stays null for two-part names. For example, "videoinput_2.enabled" becomes
            // "videoinput_2:0.enabled", and "videoinput_2.h264_1.enabled" becomes
            // "videoinput_2:0.h264_1.enabled".
            if (specific == null)
            {
                if (resId == null)
                {
                    return string.Format("{0}:{1}.{2}", resType, boardId, attribute);
                }
                else
                {
                    return string.Format("{0}_{1}:{2}.{3}", resType, resId, boardId, attribute);
                }
            }
            else
            {
                if (resId == null)
                {
                    return string.Format("{0}:{1}.{2}.{3}", resType, boardId, specific, attribute);
                }
                else
                {
                    return string.Format("{0}_{1}:{2}.{3}.{4}", resType, resId, boardId, specific, attribute);
                }
            }
        }

        /// <summary>
        /// Get the instance name
        /// </summary>
        /// <param name="name">component attribute name</param>
        /// <returns>instance name</returns>
        public static string GetInstanceName(string name)
        {
            string resType = null;
            string resId = null;
            string boardId = "0";
            ParseComponentName(name, ref resType, ref resId, ref boardId);
            if (resId != null)
            {
                // This returns "id:board", for example "2:1" for "videoinput_2:1". A name with no
                // id part yields an empty string.
                return string.Format("{0}:{1}", resId, boardId);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the component attribute name
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>component attribute name</returns>
        public static string GetComponentName(string name)
        {
            string resType = null;
            string resId = null;
            string boardId = "0";
            ParseComponentName(name, ref resType, ref resId, ref boardId);
            if (resId != null)
            {
                // This normalises "videoinput_2" to "videoinput_2:0" and drops anything after the
                // first dot. A name without an id returns only the type, with no board suffix.
                return string.Format("{0}_{1}:{2}", resType, resId, boardId);
            }
            else
            {
                return resType;
            }
        }

        /// <summary>
        /// Parse the component name for resource type, id and board id
        /// </summary>
        /// <param name="componentName">component  name</param>
        /// <param name="resType">resType</param>
        /// <param name="resId">resId</param>
        /// <param name="boardId">boardId</param>
        private static void ParseComponentName(string componentName, ref string resType, ref string resId, ref string boardId)
        {
            // parse component name
            string[] splitAttr = null;
            int otherAttr = componentName.IndexOf('.');
            // A dot at index 0 fails this test, so such a name is split whole.
            if (otherAttr > 0)
            {
                string splitNameStr = componentName.Substring(0, otherAttr);
                splitAttr = splitNameStr.Split(new char[2] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                splitAttr = componentName.Split(new char[2] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
            }

            // An empty name, or one made only of separators, leaves splitAttr empty, and this
            // index throws.
            resType = splitAttr[0];
            if (splitAttr.Length >= 2)
            {
                resId = splitAttr[1];
            }
            // The third part is the board. Parts beyond the third are ignored.
            if (splitAttr.Length >= 3)
            {
                boardId = splitAttr[2];
            }
            else
            {
                boardId = "0";
            }
        }
    }
}
