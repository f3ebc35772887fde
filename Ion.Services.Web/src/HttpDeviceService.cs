/*
 * Exposes IP camera device administration over HTTP: adding, removing and tamper-flagging devices,
 * plus configuration parameter actions and forwarding of device events. Each handler validates the
 * device manager, the caller's administrator role and the required arguments, then calls the
 * device manager. The device manager is looked up once in the constructor and only when the
 * "ip.camera" feature is supported, so every other member must cope with it being null. Parameter
 * actions collect matching configuration components into transactions, one for "devicemanager"
 * components and then one for "device" components, and join their outputs.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;

using Ion.Services.Core;
using Ion.Services.Web.Core;

namespace Ion.Services.Web
{
    #region Http Device Service

    [DisplayName("Http Device Service")]
    [Description("Http Device Service")]
    [ServiceIdentifier("device")]
    public class HttpDeviceService : HttpService
    {
        /// <summary>
        /// Stays null when the "ip.camera" feature is off. Handlers pass it to ValidateService
        /// before use, and event registration skips it when null.
        /// </summary>
        private IDeviceManager m_DeviceManager = null;

        public HttpDeviceService() : base()
        {
            // The three VTable entries map request names to handlers that take the context and
            // arguments and return the response text.
            VTable.Add("adddevice", new Func<HttpContext, HttpRequestArgs, string>(this.AddDevice));
            VTable.Add("removedevice", new Func<HttpContext, HttpRequestArgs, string>(this.RemoveDevice));
            VTable.Add("tampering", new Func<HttpContext, HttpRequestArgs, string>(this.Tampering));

            // A null feature answer counts as unsupported through GetValueOrDefault. If the
            // feature is on but the service cannot be found, construction fails with
            // E_SERVICE_NOT_FOUND rather than leaving a half-working service.
            if (ProductManager.GetInstance().IsFeatureSupported("ip.camera").GetValueOrDefault())
            {
                m_DeviceManager = (IDeviceManager)ServiceManager.GetInstance().GetService("DeviceManagerService");
                if (m_DeviceManager == null)
                    throw new IonException("E_SERVICE_NOT_FOUND", 300, new object[] { "DeviceManagerService" });
            }
        }

        /// <summary>
        /// Hides the "device" and "devicemanager" components, compared case-insensitively, when no
        /// device manager exists. Every other name is reported as supported.
        /// </summary>
        public override bool IsConfigurationComponentSupported(string name)
        {
            if (String.Compare(name, "device", true) == 0 && m_DeviceManager == null)
                return false;

            if (String.Compare(name, "devicemanager", true) == 0 && m_DeviceManager == null)
                return false;

            return true;
        }

        public string AddDevice(HttpContext context, HttpRequestArgs args)
        {
            ValidateService(m_DeviceManager);
            ValidateSecurity(args, IonRole.Administrator);
            ValidateToken("name", args);
            ValidateToken("description", args);
            ValidateToken("username", args);
            ValidateToken("password", args);
            ValidateToken("protocol", args);

            // Protocol and device start at defaults; if the parsed protocol is neither Generic nor
            // OnVif, device stays null and the final throw rejects the request.
            DeviceProtocol protocol = default(DeviceProtocol);
            IDevice device = null;

            if (!EnumUtil.EnumTryParse<DeviceProtocol>(args["protocol"], ref protocol))
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);

            if (protocol == DeviceProtocol.Generic)
            {
                ValidateToken("streamuri", args);
                String streamuri = args["streamuri"];
                // Normalises the stream path so it always begins with a slash, e.g. "live/ch1"
                // becomes "/live/ch1" while "/live/ch1" is left as is.
                if (!streamuri.StartsWith("/")) streamuri = "/" + streamuri;

                device = m_DeviceManager.RegisterGenericDevice(args["name"], args["description"], streamuri, args["username"], args["password"]);
            }
            else if (protocol == DeviceProtocol.OnVif)
            {
                ValidateToken("host", args);
                ValidateToken("port", args);
                ValidateToken("profile", args);
                ValidateToken("transport", args);

                int port;
                DeviceTransport transport = default(DeviceTransport);

                // Port, host and transport are all checked before registration, and any one
                // failing gives the same E_REQUEST_INVALID_QUERYSTRING error (code 101).
                if (!Int32.TryParse(args["port"], out port))
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);

                if (IPAddressEx.TryParse(args["host"]) == null)
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);

                if (!EnumUtil.EnumTryParse<DeviceTransport>(args["transport"], ref transport))
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);

                device = m_DeviceManager.RegisterOnvifDevice(args["name"], args["description"], args["host"], port, args["username"], args["password"], args["profile"], transport);
            }

            // A null result from registration is also reported as an invalid query string, not as
            // a separate error.
            if (device != null)
                return device.ToString();

            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
        }

        public string RemoveDevice(HttpContext context, HttpRequestArgs args)
        {
            ValidateService(m_DeviceManager);
            ValidateSecurity(args, IonRole.Administrator);
            ValidateToken("id", args);

            int id = -1;
            
            // Any id that is not a 32-bit integer is rejected before the device manager is called.
            // The response is whatever UnRegisterDevice returns.
            if (!Int32.TryParse(args["id"], out id))
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);

            return m_DeviceManager.UnRegisterDevice(id);
        }

        public string Tampering(HttpContext context, HttpRequestArgs args)
        {
            ValidateService(m_DeviceManager);
            ValidateSecurity(args, IonRole.Administrator);
            ValidateToken("id", args);
            ValidateToken("state", args);

            int id = -1;
            bool state = false;

            if (!Int32.TryParse(args["id"], out id))
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);

            // bool.TryParse accepts only "true" or "false", ignoring case, so a value such as "1"
            // is rejected.
            if (!bool.TryParse(args["state"], out state))
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);

            m_DeviceManager.Tampering(id, state);

            // Success gives an empty response body. Failures surface only as exceptions.
            return String.Empty;
        }

        /// <summary>
        /// ParamList, SetParams, SaveParams and ReloadParams differ only in the action constant
        /// passed to Execute.
        /// </summary>
        public override string ParamList(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ParamList);
        }

        public override string SetParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SetParams);
        }

        public override string SaveParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SaveParams);
        }

        public override string ReloadParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ReloadParams);
        }

        /// <summary>
        /// Adds or removes the shared generic handler on the device manager's OnEventFired. When
        /// the feature is off there is nothing to subscribe to and the call does nothing.
        /// </summary>
        public override void ProcessEventRegistration(bool register)
        {
            if (m_DeviceManager != null)
            {
                if (register)
                    ((IService)m_DeviceManager).OnEventFired += m_GenericEventHandler;
                else
                    ((IService)m_DeviceManager).OnEventFired -= m_GenericEventHandler;
            }
        }


        public override void OnEventFired(String sender, String topic, EventArgs e)
        {
            // Casts directly, so event args of any other type throw InvalidCastException.
            EventManagerArgs args = (EventManagerArgs)e;

            // Topics are matched case-insensitively. Topics other than these two are ignored.
            if (String.Compare(topic, "Device/ConnectionStateChanged", true) == 0)
            {
                String connectionState = Convert.ToString(args["connectionState"]);
                String xmlData = String.Format("<state>{0}</state>", connectionState);

                HttpEventManager.GetInstance().SendEvent(topic, "deviceconnectionstatechange", xmlData, e);
            }
            else if (String.Compare(topic, "Devices/StateChanged", true) == 0)
            {
                // Only the devices state is lowercased. For example, "Online" is sent as
                // "<state>online</state>", while the connection state is sent as given.
                String state = Convert.ToString(args["state"]).ToLower();
                String xmlData = String.Format("<state>{0}</state>", state);

                HttpEventManager.GetInstance().SendEvent(topic, "devicesstatechange", xmlData, e);
            }
        }

        /// <summary>
        /// All work is done by the named VTable handlers, so the generic request path returns an
        /// empty body.
        /// </summary>
        protected override string ProcessRequestInternal(HttpContext context)
        {
            return String.Empty;
        }


        /// <summary>
        /// Any component name beginning with "device" in any case, which includes "devicemanager"
        /// names, yields the device manager. All other names give null.
        /// </summary>
        private IService GetService(HttpComponent httpComponent)
        {
            if (httpComponent.Name.StartsWith("device", true, CultureInfo.InvariantCulture))
                return m_DeviceManager;
            else if (httpComponent.Name.StartsWith("devicemanager", true, CultureInfo.InvariantCulture))
                return m_DeviceManager;

            return null;
        }

        private string Execute(HttpContext context, HttpRequestArgs args, String action)
        {
            // The "devicemanager" pass runs before the "device" pass, so its output comes first in
            // the joined result.
            StringBuilder strbuilder = new StringBuilder();

            strbuilder.Append(ExecuteRequestForService(context, args, action, m_DeviceManager, "devicemanager"));
            strbuilder.Append(ExecuteRequestForService(context, args, action, m_DeviceManager, "device"));

            // In XML mode the two concatenated fragments are regrouped into one component
            // structure.
            if (args.RequestOutputFormat == ResquestOutputFormat.xml)
                return HttpComponent.RegroupComponents(strbuilder.ToString());

            return strbuilder.ToString();
        }

        private string ExecuteRequestForService(HttpContext context, HttpRequestArgs args, String action, IService service, String component)
        {
            // A transaction is created only when a component matches, so a pass with no matches
            // returns an empty string without validating the service.
            List<HttpComponent> httpComponentList = args.HttpComponentList;
            HttpTransaction httpTransaction = null;

            foreach (HttpComponent httpComponent in httpComponentList)
            {
                // Only components owned by DeviceManagerService whose name starts with the given
                // prefix are enlisted. A name starting with "devicemanager" also starts with
                // "device", so it is left out of the "device" pass.
                if (httpComponent.ComponentInfo.IonServiceName.Equals("DeviceManagerService")
                    && httpComponent.ComponentInfo.Name.StartsWith(component, true, CultureInfo.InvariantCulture)
                    && !(String.Compare(component, "device", true) == 0
                        && httpComponent.ComponentInfo.Name.StartsWith("devicemanager", true, CultureInfo.InvariantCulture)))
                {
                    // Validation runs for each matching component, so a request naming device
                    // components fails here when the device manager is absent.
                    ValidateService(service);

                    if (httpTransaction == null)
                        httpTransaction = new HttpTransaction(args);

                    httpTransaction.Enlist(httpComponent);
                }
            }
            // All components enlisted in this pass are handled together in one transactional call
            // for the requested action.
            if (httpTransaction != null)
                return ExecuteTransactionalConfigurationAction(httpTransaction, action, service);

            return String.Empty;
        }

        private static ILogger m_Logger = IonLogger.GetInstance();
    }

    #endregion
}
