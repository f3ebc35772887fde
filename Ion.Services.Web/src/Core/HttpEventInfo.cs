/*
 * Builds a read-only description of an event from the attributes of the XmlReader's current
 * element. Each attribute is optional: when one is absent its field keeps the default, so events
 * are public, both access roles are "0" and the supported version is -1 unless the element says
 * otherwise. Values are parsed here, so a value in the wrong format throws from the constructor.
 */
using System;
using System.Xml;

namespace Ion.Services.Web.Core
{
    public class HttpEventInfo
    {
        public HttpEventInfo(XmlReader reader)
        {
            if (reader.GetAttribute("name") != null)
            {
                m_Name = reader.GetAttribute("name");
            }

            if (reader.GetAttribute("http.service") != null)
            {
                m_HttpService = reader.GetAttribute("http.service");
            }

            if (reader.GetAttribute("ispublic") != null)
            {
                // Boolean.Parse accepts only "true" or "false", ignoring case and surrounding
                // whitespace, and throws FormatException on anything else.
                m_IsPublic = Boolean.Parse(reader.GetAttribute("ispublic"));
            }

            if (reader.GetAttribute("access.role") != null)
            {
                // The value must hold a slash, e.g. "2/3" sets the get role to "2" and the set
                // role to "3"; with no slash, role[1] throws IndexOutOfRangeException.
                var role = reader.GetAttribute("access.role").Split('/');
                m_AccessGetRole = role[0];
                m_AccessSetRole = role[1];
            }
            // A "*" value is handled like a missing attribute and keeps -1; any other value must
            // be an integer or Convert.ToInt32 throws.
            if (reader.GetAttribute("supported.version") != null && reader.GetAttribute("supported.version") != "*")
            {
                m_SupportedVersion = Convert.ToInt32(reader.GetAttribute("supported.version"));
            }
            if (reader.GetAttribute("topic") != null)
            {
                m_Topic = reader.GetAttribute("topic");
            }
            if (reader.GetAttribute("multiboard") != null)
            {
                m_MultiBoard = Convert.ToBoolean(reader.GetAttribute("multiboard"));
            }
        }

        public String Name
        {
            get { return m_Name; }
        }

        public String HttpServiceIdentifier
        {
            get { return m_HttpService; }
        }

        public Boolean IsPublic
        {
            get { return m_IsPublic; }
        }


        public string GetAccessRole(bool isGetAccess)
        {
            // Returns the get role for true and the set role for false, both "0" when no
            // access.role attribute was read.
            return isGetAccess ? m_AccessGetRole : m_AccessSetRole;
        }

        public int SupportedVersion
        {
            get { return m_SupportedVersion; }
        }

        public String Topic
        {
            get { return m_Topic; }
        }

        public Boolean IsMultiBoard
        {
            get { return m_MultiBoard; }
        }

        readonly String m_Name;
        readonly String m_HttpService;
        readonly String m_Topic;
        readonly Boolean m_MultiBoard;
        readonly Boolean m_IsPublic = true;
        readonly String m_AccessGetRole = "0";
        readonly String m_AccessSetRole = "0";
        readonly int m_SupportedVersion = -1;
    }
}
