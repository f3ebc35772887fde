/*
 * Turns the security service's user list into a GetUsers response. The ION payload is scanned as
 * an XML fragment for user elements. The name and role attributes of each element become an ONVIF
 * User, with a level mapped from the role.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Lists the users of the security service (sel=users), their ION role given as an ONVIF user level.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/security.ion", "sel=users", true)]
    public class GetUsers : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystemsecret; }
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            List<User> users = new List<User>();
            // An empty or null payload returns a response with no users.
            if (!string.IsNullOrEmpty(ionApiPayload))
            {
                // Fragment conformance lets the payload hold several top-level elements; a payload
                // containing a DTD makes the reader throw.
                XmlReaderSettings settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit };
                using (XmlReader reader = XmlReader.Create(new StringReader(ionApiPayload), settings))
                {
                    while (reader.Read())
                    {
                        // Matches by local name at any depth and in any namespace.
                        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "user")
                        {
                            string role = reader.GetAttribute("role");
                            // Role comparison ignores case: Administrator maps to Administrator,
                            // Superuser or Poweruser to Operator, and anything else, including a
                            // missing role, to User.
                            UserLevel level = UserLevel.User;
                            if (string.Compare(role, "Administrator", true) == 0)
                            {
                                level = UserLevel.Administrator;
                            }
                            else if (string.Compare(role, "Superuser", true) == 0 || string.Compare(role, "Poweruser", true) == 0)
                            {
                                level = UserLevel.Operator;
                            }
                            users.Add(new User { Username = reader.GetAttribute("name"), UserLevel = level });
                        }
                    }
                }
            }
            return OnVifService.Serialize(new GetUsersResponse { User = users.ToArray() });
        }
    }
}
