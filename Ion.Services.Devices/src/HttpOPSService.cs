/*
 * Serves an open-platform device service over HTTP commands. The constructor looks up an
 * IOPSService once and registers eight handlers in the inherited VTable. Each handler calls
 * ValidateService, then ValidateSecurity with the Administrator role and ValidateToken for its
 * required arguments, before calling into that service and rendering the result as XML text.
 * ValidateSecurityKey and AddSecurityKey map some exception types to IonException codes, and every
 * handler logs all other exceptions and rethrows them unchanged. Configuration requests gather
 * components whose names start with openplatform into one HttpTransaction, which the base class
 * executes, and service events reach OnEventFired once ProcessEventRegistration subscribes, where
 * they are rewritten by topic into single-line XML for HttpEventManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.BranoZo.Client;
using Ion.Services.Web;
using Ion.Services.Web.Core;
using Ion.Services.Core.Common;
using Ion.Services.Devices.Common;
using HttpConstants = Ion.Services.Devices.Common.HttpConstants;

namespace Ion.Services.Devices
{
    /// <summary>
    /// Requests reach the public handler methods through the names registered in the constructor.
    /// Each handler takes the request context and arguments and returns the response body as a
    /// string, and returns an empty string when there is nothing to report.
    /// </summary>
    [DisplayName("Http OPS Service")]
    [Description("Http OPS Service")]
    [ServiceIdentifier("openplatform")]
    public class HttpOPSService : HttpService
    {
        #region Private Fields            
        /// <summary>
        /// Resolved by name with an as-cast, so it is null both when nothing is registered under
        /// that name and when the registered object does not implement IOPSService. Being readonly,
        /// it keeps the constructor's value for the life of the instance.
        /// </summary>
        private readonly IOPSService m_OPSService;
        /// <summary>
        /// One logger instance is taken at field initialization and used by every handler's
        /// catch-all block to record exceptions before rethrowing them.
        /// </summary>
        private readonly ILogger m_Logger = IonLogger.GetInstance();        
#endregion

        /// <summary>
        /// The service lookup runs before the handlers are registered, and the field is readonly,
        /// so every dispatched handler sees the final value of m_OPSService, null or not.
        /// </summary>
        public HttpOPSService()
        {
            // The service may be absent; it stays null here, and later checks rely on that.
            m_OPSService = ServiceManager.GetInstance().GetService("OpenPlatformService") as IOPSService;
            
            // register our cgi methods with the base class
            VTable.Add("ValidateSecurityKey".ToLower(), ValidateSecurityKey);
            // Every key is lowered with ToLower before registration, e.g. AddSecurityKey is stored
            // as addsecuritykey, so all stored keys are lowercase.
            VTable.Add("AddSecurityKey".ToLower(), AddSecurityKey);
            VTable.Add("RemoveSecurityKey".ToLower(), RemoveSecurityKey);
            VTable.Add("OrganizationsInfo".ToLower(), OrganizationsInfo);
            VTable.Add("DevicesInfo".ToLower(), DevicesInfo);
            VTable.Add("ActivateDevice".ToLower(), ActivateDevice);
            VTable.Add("DeactivateDevice".ToLower(), DeactivateDevice);
            VTable.Add("DeviceActivationInfo".ToLower(), DeviceActivationInfo);
        }

        /// <summary>
        /// Resolves a security key to its organization id. The id is wrapped by string
        /// concatenation rather than through XElement, so it is inserted into the response as raw
        /// text.
        /// </summary>
        public string ValidateSecurityKey(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                // The service and role checks come before the securitykey argument is examined,
                // and the same order is kept in every handler that validates tokens.
                ValidateService(m_OPSService);
                ValidateSecurity(args, IonRole.Administrator);
                ValidateToken("securitykey", args);

                // An empty or missing key, or one that maps to no organization, yields an empty
                // response rather than an error.
                if(!String.IsNullOrEmpty(Convert.ToString(args["securitykey"])))
                {
                    // The argument is converted twice, once for the emptiness test and once for
                    // the call. For example, a key the service maps to 42 returns an organization
                    // element whose id child holds 42.
                    String organizationId = m_OPSService.ValidateSecurityKey(Convert.ToString(args["securitykey"]));
                    if(!String.IsNullOrEmpty(organizationId))
                        return "<organization><id>" + organizationId + "</id></organization>";
                }
            }
            catch(ArgumentException)
            {
                // ArgumentException and its derived types, such as ArgumentNullException, become
                // E_INVALID_ARGUMENT with status 404. An exception thrown inside a catch clause is
                // not handled by the sibling catch(Exception), so these mapped errors are not
                // logged.
                throw new IonException("E_INVALID_ARGUMENT", 404);
            }
            catch(FormatException)
            {
                // FormatException is mapped the same way. Both specific clauses must stay above
                // catch(Exception), because C# rejects a catch clause that an earlier clause
                // already covers.
                throw new IonException("E_INVALID_ARGUMENT", 404);
            }
            catch(Exception e)
            {
                // Any other exception, whatever its source, is logged under the E_INVALID_ARGUMENT
                // label and rethrown with a bare throw, which keeps the original stack trace.
                m_Logger.Log(TraceModule.Service, "E_INVALID_ARGUMENT", e);
                throw;
            }

            return String.Empty;
        }

        /// <summary>
        /// Registers the security key sent in the XML payload with the service. The value the
        /// service hands back is returned wrapped in an organizationid element, again built by
        /// string concatenation.
        /// </summary>
        public string AddSecurityKey(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateService(m_OPSService);
                ValidateSecurity(args, IonRole.Administrator);

                // Parse throws on malformed or empty payloads, which reaches the generic catch, is
                // logged and rethrown.
                var xDoc = System.Xml.Linq.XDocument.Parse(args.Payload);
                // Element lookups are case-sensitive and expect openplatform.ion as the root. For
                // example, a root openplatform.ion holding securitykey abc passes abc to the
                // service, while a root spelled OpenPlatform.ion yields the empty response.
                var el = xDoc?.Element("openplatform.ion")?.Element("securitykey");

                // A payload without openplatform.ion/securitykey produces an empty response and
                // nothing is added.
                if(el != null)
                {
                    // XElement.Value concatenates all descendant text, so an empty securitykey
                    // element passes an empty string to the service rather than null.
                    var orgKey = el.Value;
                    var orgName = m_OPSService.AddSecurityKey(orgKey);
                    return "<organizationid>" + orgName + "</organizationid>";
                }
            }
            catch(ArgumentException)
            {
                // An ArgumentException raised anywhere in the try block becomes E_INVALID_ARGUMENT
                // with status 404. It is not logged, for the same reason as in
                // ValidateSecurityKey.
                throw new IonException("E_INVALID_ARGUMENT", 404);
            }
            catch(System.Data.DuplicateNameException)
            {
                // A DuplicateNameException raised in the try block becomes E_DUPLICATE_DATA with
                // the conflict status 409.
                throw new IonException("E_DUPLICATE_DATA", 409);
            }
            catch(Exception e)
            {
                m_Logger.Log(TraceModule.Service, "E_INVALID_ARGUMENT", e);
                throw;
            }
                        
            return String.Empty;
        }

        /// <summary>
        /// Removes a key for an organization named in the XML payload and returns an empty string
        /// on success. It maps no exception types, so every failure, argument errors included, is
        /// logged and rethrown as it is.
        /// </summary>
        public string RemoveSecurityKey(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                // This method checks no service before calling it, unlike its siblings.
                ValidateSecurity(args, IonRole.Administrator);

                var xDoc = System.Xml.Linq.XDocument.Parse(args.Payload);

                if(xDoc != null)
                {
                    // Missing elements leave key or id null; both are passed on as they are.
                    var key = xDoc.Element("openplatform.ion")?.Element("securitykey")?.Value;
                    var id = xDoc.Element("openplatform.ion")?.Element("organizationid")?.Value;

                    // Both values come from the same root lookup, repeated per element. A payload
                    // with only securitykey still calls the service, with id null.
                    m_OPSService.RemoveSecurityKey(key, id);
                }
            }
            catch(Exception e)
            {
                m_Logger.Log(TraceModule.Service, "E_INVALID_ARGUMENT", e);
                throw;
            }

            return String.Empty;
        }

        /// <summary>
        /// Lists organizations as XML, choosing at most one lookup from the arguments. An
        /// organization id or key for which the service returns null yields an empty response
        /// rather than an error.
        /// </summary>
        public string OrganizationsInfo(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateService(m_OPSService);
                ValidateSecurity(args, IonRole.Administrator);

                List<CloudOrganizationV1> organizations = new List<CloudOrganizationV1>();

                // Lookup precedence is organizationid, then securitykey, then all organizations;
                // only the first present argument is used.
                if(args["organizationid"] != null)
                {
                    var org = m_OPSService.GetOrganization(Convert.ToString(args["organizationid"]));
                    if(org != null)
                        organizations.Add(org);
                }
                else if(args["securitykey"] != null)
                {
                    var org = m_OPSService.GetOrganizationFromSecurityKey(Convert.ToString(args["securitykey"]));
                    if(org != null)
                        organizations.Add(org);
                }
                else
                {
                    // A null collection from GetOrganizations is treated as no organizations.
                    var orgs = m_OPSService.GetOrganizations();
                    if(orgs != null)
                        organizations.AddRange(orgs);
                }

                StringBuilder resp = new StringBuilder();
                // Each organization is serialized as its own XML element and joined with newlines,
                // so the response has no single root element.
                organizations.ForEach(x =>
                {
                    // Address and Contact are dereferenced for every organization, so each must be
                    // non-null, or the exception is logged and rethrown; a null leaf value gives
                    // an empty element. The contact name joins first and last name with a space,
                    // and the phone appends the extension, e.g. 555-0100 with extension 12 becomes
                    // 555-0100 ext: 12, while a null extension leaves the ext: suffix with nothing
                    // after it.
                    resp.AppendLine(new System.Xml.Linq.XElement("organization",
                    new System.Xml.Linq.XElement("id", x.Id),
                    new System.Xml.Linq.XElement("name", x.DisplayName),
                    new System.Xml.Linq.XElement("address",
                        new System.Xml.Linq.XElement("streetnumber", x.Address.StreetNumber),
                        new System.Xml.Linq.XElement("streetname", x.Address.StreetName),
                        new System.Xml.Linq.XElement("city", x.Address.City),
                        new System.Xml.Linq.XElement("state", x.Address.State),
                        new System.Xml.Linq.XElement("countrycode", x.Address.CountryCode),
                        new System.Xml.Linq.XElement("zipcode", x.Address.ZipCode)
                    ),
                    new System.Xml.Linq.XElement("contact",
                        new System.Xml.Linq.XElement("name", x.Contact.FirstName + " " + x.Contact.LastName),
                        new System.Xml.Linq.XElement("phone", x.Contact.PhoneNumber + " ext: " + x.Contact.PhoneExtension),
                        new System.Xml.Linq.XElement("email", x.Contact.Email)
                    ))
                    .ToString());
                });

                // AppendLine adds a newline after each element, including the last, and with no
                // organizations the result is an empty string.
                return resp.ToString();
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.Service, "E_INVALID_ARGUMENT", e);
                throw;
            }
        }

        /// <summary>
        /// Lists one or all devices of an organization with activation details merged in. When
        /// asked, it also adds each device's video sources and their profiles.
        /// </summary>
        public string DevicesInfo(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateService(m_OPSService);
                ValidateSecurity(args, IonRole.Administrator);
                ValidateToken("organizationid", args);

                bool includeVS = false;
                if(args["includevideosources"] != null)
                {
                    // Boolean.TryParse accepts true or false in any letter case, with surrounding
                    // spaces allowed, e.g. TRUE gives true, while 1 or yes fail and leave the flag
                    // false.
                    Boolean.TryParse(args["includevideosources"], out includeVS);
                }

                List<CloudDevice> devices = new List<CloudDevice>();
                // A deviceid narrows the result to that single device; otherwise every device of
                // the organization is listed.
                if(args["deviceid"] != null)
                {
                    // Both ids are passed on as the raw argument strings. When the service returns
                    // null for the pair, the response is empty.
                    var device = m_OPSService.GetDevice(args["organizationid"], args["deviceid"]);
                    if(device != null)
                        devices.Add(device);
                }
                else
                {
                    var cloudDevices = m_OPSService.GetDevices(args["organizationid"]);
                    if(cloudDevices != null)
                        devices.AddRange(cloudDevices);
                }

                StringBuilder resp = new StringBuilder();
                devices.ForEach(x =>
                {
                    // Activation info is fetched once per device, so a list of N devices makes N
                    // extra service calls.
                    var activationInfo = m_OPSService.GetDeviceActivationInfo(x.DeviceInformation.OrganizationId, x.DeviceInformation.Id);
                    // A device without activation info is listed as inactive.
                    bool isActive = activationInfo != null && activationInfo.IsActive;
                    // Convert.ToInt32 throws FormatException on a non-numeric id, which falls
                    // through to the generic catch, gets logged and is rethrown.
                    int deviceId = activationInfo != null ? Convert.ToInt32(activationInfo.DeviceId) : 0;

                    // isActive is false whenever activationInfo is null, so the isActive guards on
                    // the port values also keep activationInfo from being dereferenced when it is
                    // null. A device whose activation info exists but is not active still reports
                    // deviceid 0 here. The lastupdated pattern writes T and Z as literal text
                    // without converting the value, and a null timestamp gives an empty element.
                    var device = new System.Xml.Linq.XElement("device",
                        new System.Xml.Linq.XElement("organizationid", x.DeviceInformation.OrganizationId),
                        new System.Xml.Linq.XElement("clouddeviceid", x.DeviceInformation.Id),
                        new System.Xml.Linq.XElement("deviceid", isActive ? deviceId : 0),
                        new System.Xml.Linq.XElement("name", x.DeviceInformation.DisplayName),
                        new System.Xml.Linq.XElement("description", x.DeviceInformation.Description),
                        new System.Xml.Linq.XElement("model", x.DeviceInformation.Model),
                        new System.Xml.Linq.XElement("mac", x.DeviceInformation.DeviceMacAddress),
                        new System.Xml.Linq.XElement("connected", x.DeviceInformation.IsConnected),
                        new System.Xml.Linq.XElement("disabled", x.DeviceInformation.IsDisabled),
                        new System.Xml.Linq.XElement("isactive", isActive),
                        new System.Xml.Linq.XElement("httpport", isActive ? activationInfo.HttpPort : 0),
                        new System.Xml.Linq.XElement("httpsport", isActive ? activationInfo.HttpsPort : 0),
                        new System.Xml.Linq.XElement("activevideosources", x.DeviceInformation.ActiveVideoSources),
                        new System.Xml.Linq.XElement("lastupdated", x.DeviceInformation.LastUpdated?.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")));
                    
                    // Video sources are emitted only when includevideosources parses as true; an
                    // unparseable value leaves the flag false.
                    if(includeVS == true)
                    {
                        var vss = new System.Xml.Linq.XElement("videosources");
                        // When the device has no source list, no videosources element is added at
                        // all, rather than an empty one.
                        if(x.VideoSources != null && x.VideoSources.VideoSources != null)
                        {
                            x.VideoSources.VideoSources.ToList().ForEach(vs =>
                            {
                                int id;
                                // The trailing token after splitting on '_' or ':' is the
                                // per-source index; for an active device it is offset by the
                                // activation device id, e.g. device id 1000 and source "cam_2"
                                // give 1002, while an inactive device reports 2.
                                var sid = vs.VideoSourceId.Split(new char[] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                // Both branches read the last token, so a one-token id is handled
                                // like any other. For example, source 3 on an inactive device
                                // gives 3, and source dev:7 on an active device with id 500 gives
                                // 507. The token must be numeric, or Convert.ToInt32 throws
                                // FormatException.
                                if(sid.Length == 1)
                                    id = isActive ? deviceId + Convert.ToInt32(sid[0]) : Convert.ToInt32(sid[0]);
                                else
                                    id = isActive ? deviceId + Convert.ToInt32(sid[sid.Length -1]) : Convert.ToInt32(sid[sid.Length - 1]);

                                var name = vs.DisplayName;
                                // The same split is repeated for the name test. The &&
                                // short-circuit parses the third part only when there are exactly
                                // three parts, and a non-numeric third part still throws.
                                var vsname = vs.VideoSourceId.Split(new char[] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                // Only three-part ids whose last part is below 100 get a generated
                                // name built from the device name and the middle part, e.g.
                                // "x_3_5" on device "Lobby" becomes "Lobby - Cam 3"; all other
                                // sources keep their own display name.
                                if((vsname.Length == 3) && Convert.ToInt32(vsname[2]) < 100)
                                    name = x.DeviceInformation.DisplayName + " - Cam " + vsname[1];
                                    
                                var video = new System.Xml.Linq.XElement("videosource",
                                        new System.Xml.Linq.XElement("id", id),
                                        new System.Xml.Linq.XElement("name", name),
                                        new System.Xml.Linq.XElement("description", vs.Description),
                                        new System.Xml.Linq.XElement("enabled", vs.Enabled),
                                        new System.Xml.Linq.XElement("isonline", vs.IsOnline));

                                // Profiles are optional; a source without them gets no
                                // videoprofiles element.
                                if(vs.VideoProfiles != null)
                                {
                                    var videoProfiles = new System.Xml.Linq.XElement("videoprofiles");

                                    vs.VideoProfiles.ToList().ForEach(vp =>
                                    {
                                        // Resolution is rendered as width x height, e.g. 1920 and
                                        // 1080 give 1920x1080. Resolution is dereferenced for
                                        // every profile, so it must be non-null.
                                        videoProfiles.Add(new System.Xml.Linq.XElement("videoprofile",
                                        new System.Xml.Linq.XElement("id", vp.ProfileId),
                                        new System.Xml.Linq.XElement("name", vp.ProfileDisplayName),
                                        new System.Xml.Linq.XElement("codec", vp.EncoderType),
                                        new System.Xml.Linq.XElement("resolution", String.Format("{0}x{1}", vp.Resolution.Width, vp.Resolution.Height)),
                                        new System.Xml.Linq.XElement("bitrate", vp.Bitrate),
                                        new System.Xml.Linq.XElement("framerate", vp.Framerate)));
                                    });

                                    video.Add(videoProfiles);
                                }

                                vss.Add(video);
                            });
                            
                            // The videosources element is attached even if the list was empty,
                            // giving an empty element.
                            device.Add(vss);
                        }
                    }

                    // Each device is serialized with default indentation and followed by a
                    // newline, and an organization with no devices yields an empty string.
                    resp.AppendLine(device.ToString());
                });
                
                return resp.ToString();
            }
            catch(Exception e)
            {
                m_Logger.Log(TraceModule.Service, "E_INVALID_ARGUMENT", e);
                throw;
            }
        }

        /// <summary>
        /// Activates the device for the organization, then reads the activation info back through
        /// GetXmlFormattedDeviceActivationInfo. That helper yields an empty string if the service
        /// has no record for the pair.
        /// </summary>
        public string ActivateDevice(HttpContext context, HttpRequestArgs args)
        {            
            try
            {                
                ValidateService(m_OPSService);
                ValidateSecurity(args, IonRole.Administrator);
                ValidateToken("organizationid", args);
                ValidateToken("deviceid", args);

                // The activation info returned reflects the state read back after the call, not
                // values supplied by the caller.
                m_OPSService.ActivateDevice(args["organizationid"], args["deviceid"]);

                return GetXmlFormattedDeviceActivationInfo(args["organizationid"], args["deviceid"]);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.Service, "E_INVALID_ARGUMENT", e);
                throw;
            }
        }

        /// <summary>
        /// Uses the same change-then-read-back sequence as ActivateDevice. When the service then
        /// reports the device as inactive, the device id and both ports come back as 0.
        /// </summary>
        public string DeactivateDevice(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateService(m_OPSService);
                ValidateSecurity(args, IonRole.Administrator);
                ValidateToken("organizationid", args);
                ValidateToken("deviceid", args);

                m_OPSService.DeactivateDevice(args["organizationid"], args["deviceid"]);

                return GetXmlFormattedDeviceActivationInfo(args["organizationid"], args["deviceid"]);
            }
            catch(Exception e)
            {
                m_Logger.Log(TraceModule.Service, "E_INVALID_ARGUMENT", e);
                throw;
            }
        }

        /// <summary>
        /// Read-only counterpart of the two previous handlers: after the same validations it
        /// returns the current activation info and changes nothing.
        /// </summary>
        public string DeviceActivationInfo(HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateService(m_OPSService);
                ValidateSecurity(args, IonRole.Administrator);
                ValidateToken("organizationid", args);
                ValidateToken("deviceid", args);
                
                return GetXmlFormattedDeviceActivationInfo(args["organizationid"], args["deviceid"]);
            }
            catch(Exception e)
            {
                m_Logger.Log(TraceModule.Service, "E_INVALID_ARGUMENT", e);
                throw;
            }
        }

        /// <summary>
        /// Returns an empty string when the service has no activation info for the pair.
        /// </summary>
        private string GetXmlFormattedDeviceActivationInfo(string organizationId, string deviceId)
        {
            var info = m_OPSService.GetDeviceActivationInfo(organizationId, deviceId);
            if(info != null)
            {
                // The organizationid element echoes the caller's argument rather than a field of
                // info. Device id and both ports are reported as 0 whenever IsActive is false,
                // e.g. an inactive record with port 8080 shows httpport 0. The element is rendered
                // with default indentation.
                return new System.Xml.Linq.XElement("activationinfo",
                    new System.Xml.Linq.XElement("organizationid", organizationId),                            
                    new System.Xml.Linq.XElement("clouddeviceid", info.CloudDeviceId),
                    new System.Xml.Linq.XElement("deviceid", info.IsActive ? info.DeviceId : 0),
                    new System.Xml.Linq.XElement("httpport", info.IsActive ? info.HttpPort : 0),
                    new System.Xml.Linq.XElement("httpsport", info.IsActive ? info.HttpsPort : 0),
                    new System.Xml.Linq.XElement("isactive", info.IsActive)).ToString();
            }
            
            return String.Empty;
        }

        /// <summary>
        /// The openplatform component is reported unsupported only when the backing service was not
        /// found; every other name is accepted.
        /// </summary>
        public override bool IsConfigurationComponentSupported(string name)
        {
            // The name test is an exact, case-insensitive match. OPENPLATFORM with no service
            // returns false, while openplatform.video returns true even though ExecuteForOPS
            // treats it as an openplatform component by prefix.
            if(String.Compare(name, "openplatform", true) == 0 && m_OPSService == null)
                return false;

            return true;
        }

        /// <summary>
        /// All four configuration overrides differ only in the action constant passed to Execute,
        /// so they share the same component filtering and transaction handling.
        /// </summary>
        public override string ParamList(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ParamList);
        }

        public override string SetParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SetParams);
        }
  
        public override string ReloadParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ReloadParams);
        }

        public override string SaveParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SaveParams);
        }

        /// <summary>
        /// Subscription is skipped when the service is absent, so registering never fails on a null
        /// service.
        /// </summary>
        public override void ProcessEventRegistration(bool register)
        {
            if(m_OPSService != null)
            {
                // Subscription follows delegate semantics: registering twice attaches the handler
                // twice, so each event is handled twice, and one unregister removes only one
                // attachment. Register and unregister calls therefore need to stay paired.
                if(register)
                    m_OPSService.OnEventFired += this.m_GenericEventHandler;
                else
                    m_OPSService.OnEventFired -= this.m_GenericEventHandler;                
            }             
        }

        /// <summary>
        /// Translates a service event into an HTTP event name and an XML body chosen by topic. The
        /// arguments are read by EventArgsNames keys, and the original EventArgs is forwarded along
        /// with the body.
        /// </summary>
        public override void OnEventFired(string sender, string topicName, EventArgs e)
        {
            // The cast assumes the event source always supplies EventManagerArgs; other argument
            // types throw InvalidCastException.
            EventManagerArgs eventArgs = (EventManagerArgs)e;

            string httpEvent = null;
            string httpEventData = null;

            // Topic matching is case-insensitive; topics not listed here send no HTTP event.
            if(String.Compare(topicName, "Device/BranoZoDeviceRemoved", true) == 0)
            {
                httpEvent = HttpConstants.HttpDeviceUpdatedEvent;
                                
                // Added, removed and updated device events share one event type and one shape;
                // only the element holding the device id differs and the other two stay empty.
                var resp = new System.Xml.Linq.XElement("device",
                            new System.Xml.Linq.XElement("organization", eventArgs[EventArgsNames.Organization]),
                            new System.Xml.Linq.XElement("deviceadded"),
                            new System.Xml.Linq.XElement("deviceremoved", eventArgs[EventArgsNames.Device]),
                            new System.Xml.Linq.XElement("deviceupdated"));

                // DisableFormatting keeps the event body on one line, unlike the indented output
                // of the request handlers.
                httpEventData = resp.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            }
            else if(String.Compare(topicName, "Device/BranoZoDeviceAdded", true) == 0)
            {
                httpEvent = HttpConstants.HttpDeviceUpdatedEvent;

                var resp = new System.Xml.Linq.XElement("device",
                            new System.Xml.Linq.XElement("organization", eventArgs[EventArgsNames.Organization]),
                            new System.Xml.Linq.XElement("deviceadded", eventArgs[EventArgsNames.Device]),
                            new System.Xml.Linq.XElement("deviceremoved"),
                            new System.Xml.Linq.XElement("deviceupdated"));

                httpEventData = resp.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

            }
            else if(String.Compare(topicName, "Device/BranoZoDeviceUpdated", true) == 0)
            {
                httpEvent = HttpConstants.HttpDeviceUpdatedEvent;

                var resp = new System.Xml.Linq.XElement("device",
                            new System.Xml.Linq.XElement("organization", eventArgs[EventArgsNames.Organization]),
                            new System.Xml.Linq.XElement("deviceadded"),
                            new System.Xml.Linq.XElement("deviceremoved"),
                            new System.Xml.Linq.XElement("deviceupdated", eventArgs[EventArgsNames.Device]));

                httpEventData = resp.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            }
            else if(String.Compare(topicName, "Device/BranoZoDeviceVideoSourcesUpdated", true) == 0)
            {
                httpEvent = HttpConstants.HttpDeviceVideoSourceUpdatedEvent;

                // The added, removed and updated entries must each be a List of string. A missing
                // entry or another type makes the as-cast null, and reading Count then throws out
                // of OnEventFired, since it has no catch. Only counts are sent, e.g. two added and
                // one updated source give 2, 0 and 1.
                var resp = new System.Xml.Linq.XElement("device",
                            new System.Xml.Linq.XElement("organization", eventArgs[EventArgsNames.Organization]),
                            new System.Xml.Linq.XElement("clouddevice", eventArgs[EventArgsNames.Device]),
                            new System.Xml.Linq.XElement("videosourceadded", (eventArgs[EventArgsNames.AddedSources] as List<string>).Count),
                            new System.Xml.Linq.XElement("videosourceremoved", (eventArgs[EventArgsNames.RemovedSources] as List<string>).Count),
                            new System.Xml.Linq.XElement("videosourceupdated", (eventArgs[EventArgsNames.UpdatedSources] as List<string>).Count)
                            );

                httpEventData = resp.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            }
            else if(String.Compare(topicName, "Device/BranoZoOrganizationUpdated", true) == 0)
            {
                httpEvent = HttpConstants.HttpDeviceOrganizationUpdatedEvent;

                // Organization updates carry only the organization value, under a root that is
                // still named device.
                var resp = new System.Xml.Linq.XElement("device",
                            new System.Xml.Linq.XElement("organization", eventArgs[EventArgsNames.Organization]));

                httpEventData = resp.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            }

            else if(String.Compare(topicName, "OPS/OpenPlatformSolutionDeviceActivated", true) == 0)
            {
                httpEvent = HttpConstants.HttpOpenPlatformSolutionDeviceActivatedEvent;

                var resp = new System.Xml.Linq.XElement("device",
                            new System.Xml.Linq.XElement("organization", eventArgs[EventArgsNames.Organization]),
                            new System.Xml.Linq.XElement("clouddevice", eventArgs[EventArgsNames.Device])
                            );

                httpEventData = resp.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            }
            else if(String.Compare(topicName, "OPS/OpenPlatformSolutionDeviceDeactivated", true) == 0)
            {
                httpEvent = HttpConstants.HttpOpenPlatformSolutionDeviceDeactivatedEvent;

                var resp = new System.Xml.Linq.XElement("device",
                            new System.Xml.Linq.XElement("organization", eventArgs[EventArgsNames.Organization]),
                            new System.Xml.Linq.XElement("clouddevice", eventArgs[EventArgsNames.Device])
                            );

                httpEventData = resp.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            }
            else if(String.Compare(topicName, "OPS/OpenPlatformSolutionLogMessage", true) == 0)
            {
                httpEvent = HttpConstants.HttpOpenPlatformSolutionLogMessageEvent;

                // The timestamp uses the same pattern as lastupdated, with T and Z as literal
                // text. The source element is always the fixed text OpenPlatformService, whatever
                // the sender.
                var resp = new System.Xml.Linq.XElement("log",
                            new System.Xml.Linq.XElement("timestamp", eventArgs.Timestamp.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")),
                            new System.Xml.Linq.XElement("tracelevel", eventArgs[EventArgsNames.TraceLevel]),
                            new System.Xml.Linq.XElement("source", "OpenPlatformService"),
                            new System.Xml.Linq.XElement("message", eventArgs[EventArgsNames.Message]),
                            new System.Xml.Linq.XElement("cloud")
                            );
                            
                // The cloud element is always present in log messages; organization, device and
                // video source children are added only when supplied.
                var cloud = resp.Element("cloud");
                if(eventArgs[EventArgsNames.Organization] != null)
                    cloud.Add(new System.Xml.Linq.XElement("organization", eventArgs[EventArgsNames.Organization]));

                if(eventArgs[EventArgsNames.Device] != null)
                    cloud.Add(new System.Xml.Linq.XElement("device", eventArgs[EventArgsNames.Device]));

                if(eventArgs[EventArgsNames.VideoSource] != null)
                    cloud.Add(new System.Xml.Linq.XElement("videosource", eventArgs[EventArgsNames.VideoSource]));

                httpEventData = resp.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            }

            // An event is forwarded only when a topic above matched and set the event type.
            if(httpEvent != null)
                HttpEventManager.GetInstance().SendEvent(topicName, httpEvent, httpEventData, e);
        }

		#region Private Members

        /// <summary>
        /// Returns the result of ExecuteForOPS unchanged; the StringBuilder holds only that one
        /// string.
        /// </summary>
        private String Execute(HttpContext context, HttpRequestArgs args, String action)
        {
            StringBuilder s = new StringBuilder();                        
            s.Append(ExecuteForOPS(context, args, action));
            
            return s.ToString();
        }

        /// <summary>
        /// Only components whose names start with openplatform, ignoring case, are enlisted, and
        /// all of them go into one shared transaction.
        /// </summary>
        private String ExecuteForOPS(HttpContext context, HttpRequestArgs args, String action)
        {
            // init the whole configuration structure
            List<HttpComponent> configList = args.HttpComponentList;
            // The transaction is created lazily, so it stays null when no component matches, and
            // that null decides the return value below.
            HttpTransaction configTransaction = null;

            foreach(HttpComponent config in configList)
            {
                String name = config.Name;
                // The prefix test ignores case under the invariant culture, e.g.
                // OpenPlatform.Video matches and video.openplatform does not. Unlike
                // IsConfigurationComponentSupported, any name starting with the prefix qualifies.
                if(name.StartsWith("openplatform", true, System.Globalization.CultureInfo.InvariantCulture))
                {                        
                    // Validation happens only when a matching component exists, so requests
                    // without openplatform components succeed even when the service is missing.
                    ValidateService(m_OPSService);
                    
                    // Only the first match creates the transaction from args. Later matches reuse
                    // it, so all openplatform components of one request share a single transaction
                    // and a single action.
                    if(configTransaction == null)
                        configTransaction = new HttpTransaction(args);

                    configTransaction.Enlist(config);
                }
            }

            // With no matching components nothing is executed and an empty string is returned.
            if(configTransaction != null)
                return ExecuteTransactionalConfigurationAction(configTransaction, action, m_OPSService);

            return String.Empty;
        }
#endregion
     }
}
