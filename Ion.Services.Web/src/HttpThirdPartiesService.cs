/*
 * Exposes configuration actions (list, set, save, reload) and a JSON upload route for three
 * backend services over HTTP. The three service references are looked up by name once in the
 * constructor and shared by every request this instance handles; any of them may be null if not
 * registered. Each configuration action goes through Execute, which calls ExecuteRequestForService
 * once per service. That call gathers the request components whose name matches the service's key
 * into one transaction, runs it, and returns a response fragment. The fragments are joined in
 * service order, and for XML output they are regrouped.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.ThirdParties.Common;
using Ion.Services.Web.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;

namespace Ion.Services.Web
{
    [DisplayName("Http Third-Parties Service")]
    [Description("Http Third-Parties Service")]
    [ServiceIdentifier("thirdparties")]
    public class HttpThirdPartiesService : HttpService
    {
        private static ILogger m_Logger = IonLogger.GetInstance();

        /// <summary>
        /// These three fields are assigned only in the constructor and are not refreshed elsewhere
        /// in this class, so a service registered after construction is not seen.
        /// </summary>
        private IService m_SpsServerService;
        private IService m_LantedorIntegrationService;
        private IService m_ClearanceService;

        #region Constructors...

        public HttpThirdPartiesService()
        {
            m_SpsServerService = ServiceManager.GetInstance().GetService("SpsServerService");
            m_LantedorIntegrationService = ServiceManager.GetInstance().GetService("LantedorIntegrationManagerService");
            m_ClearanceService = ServiceManager.GetInstance().GetService("ClearanceService");

            // Routes the "lantedorjsonfile" request to the upload handler.
            VTable.Add("lantedorjsonfile", LantedorJsonFile);
        }

        #endregion

        #region Implement abstract methods...

        /// <summary>
        /// Returns false only when the name is one of the three known service names, compared
        /// without case, and that service is null. For example, "clearanceservice" with no
        /// Clearance service gives false, while an unknown name such as "Foo" gives true.
        /// </summary>
        public override bool IsConfigurationComponentSupported(string name)
        {
            if (string.Compare(name, "SpsServerService", true) == 0)
            {
                if (m_SpsServerService == null)
                {
                    return false;
                }
            }
            else if (string.Compare(name, "LantedorIntegrationManagerService", true) == 0)
            {
                if (m_LantedorIntegrationService == null)
                {
                    return false;
                }
            }
            else if (string.Compare(name, "ClearanceService", true) == 0)
            {
                if (m_ClearanceService == null)
                {
                    return false;
                }
            }
            return true;
        }

        public override string ParamList(HttpContext context, HttpRequestArgs args)
        {
            // Each of the four configuration overrides passes its own action constant to Execute,
            // so all of them share the same per-service transaction flow.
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
        /// Requires the Admin role. Every uploaded file is copied into the upload folder before the
        /// integration checks it, so a rejected file stays on disk. The first rejected file throws,
        /// and later files are not processed. With no files, or with no Lantedor service, the method
        /// returns an empty string without validating anything.
        /// </summary>
        public string LantedorJsonFile(HttpContext context, HttpRequestArgs args)
        {

            try
            {
                // The role check runs before the upload folder is created or any form data is
                // read.
                ValidateSecurity(args, IonRole.Administrator);

                // The folder lives under a private data store directory identified by a fixed
                // GUID, with "upload" appended.
                string lantedorConfigurationFolderPath =
                    Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(Guid.Parse("61368846-A745-47D9-9C46-8BC12FFC5FEC"), true).FullName, "upload");
                if (!Directory.Exists(lantedorConfigurationFolderPath))
                {
                    Directory.CreateDirectory(lantedorConfigurationFolderPath);
                }

                var form = context.Request.Form;
                var files = form.GetFiles();
                if (files != null && files.Length > 0)
                {
                    foreach (var file in files)
                    {
                        // The using block disposes each uploaded file before the next one is read,
                        // including when the validation below throws.
                        using (var httpFile = form.GetFile(file))
                        {
                            // CopyTo returns the path of the copy on disk, and the integration
                            // validates that path.
                            string assetFilePath = httpFile.CopyTo(lantedorConfigurationFolderPath);
                            if (m_LantedorIntegrationService != null)
                            {
                                // The cast throws InvalidCastException if the registered service
                                // does not implement ILantedorBWCRoleIntegration.
                                if (!((ILantedorBWCRoleIntegration)m_LantedorIntegrationService).DeviceJsonConfiguration(assetFilePath))
                                {
                                    throw new IonException("E_INVALID_FILE", 101);
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
                throw;
            }
            return string.Empty;
        }

        protected override string ProcessRequestInternal(HttpContext context)
        {
            // Returns an empty string whatever the context holds.
            return string.Empty;
        }

        /// <summary>
        /// Matching is by case-insensitive prefix, so "LantedorX" maps to the Lantedor service. Names
        /// with no known prefix give null.
        /// </summary>
        private IService GetService(HttpComponent httpComponent)
        {
            // The comparison ignores case and uses the invariant culture, so matching does not
            // depend on the server's locale.
            if (httpComponent.Name.StartsWith("spsserverservice", true, CultureInfo.InvariantCulture))
            {
                return m_SpsServerService;
            }
            else if (httpComponent.Name.StartsWith("lantedor", true, CultureInfo.InvariantCulture))
            {
                return m_LantedorIntegrationService;
            }
            else if (httpComponent.Name.StartsWith("clearance", true, CultureInfo.InvariantCulture))
            {
                return m_ClearanceService;
            }
            return null;
        }


        #endregion

        #region Configuration...
        /// <summary>
        /// Services run in a fixed order: SPS, then Lantedor, then Clearance. Each one gets its own
        /// transaction, so a failure in one does not roll back a service that has already run.
        /// </summary>
        private string Execute(HttpContext context, HttpRequestArgs args, string action)
        {
            // Fragments are appended in the fixed service order, so the concatenated output always
            // lists SPS results first.
            StringBuilder responseFragment = new StringBuilder();

            // Loop through the list requested components to find the ones matching service
            // Setup transactional context for all user component
            responseFragment.Append(ExecuteRequestForService(context, args, action, m_SpsServerService, "spsserverservice"));
            responseFragment.Append(ExecuteRequestForService(context, args, action, m_LantedorIntegrationService, "lantedor"));
            responseFragment.Append(ExecuteRequestForService(context, args, action, m_ClearanceService, "clearance"));
            // Return response
            if (args.RequestOutputFormat == ResquestOutputFormat.xml)
            {
                // Only XML output is passed through RegroupComponents; every other format gets the
                // raw concatenated fragments.
                return HttpComponent.RegroupComponents(responseFragment.ToString());
            }
            else
            {
                return responseFragment.ToString();
            }
        }

        /// <summary>
        /// Matching here is an exact, case-insensitive comparison of ComponentInfo.Name with the
        /// key. A component named "LANTEDOR" matches "lantedor", but "lantedor2" does not.
        /// </summary>
        private string ExecuteRequestForService(HttpContext context, HttpRequestArgs args, string action, IService service, string component)
        {
            List<HttpComponent> httpComponentList = args.HttpComponentList;
            HttpTransaction transaction = null;
            foreach (HttpComponent httpComponent in httpComponentList)
            {
                if (string.Compare(httpComponent.ComponentInfo.Name, component, true) == 0)
                {
                    // The service is validated only when at least one component matches. A request
                    // that names none of its components never checks it, so a null service then
                    // yields an empty fragment without error.
                    ValidateService(service);
                    if (transaction == null)
                    {
                        // The transaction is created on the first match, and every later matching
                        // component is enlisted in that same transaction.
                        transaction = new HttpTransaction(args);
                    }
                    transaction.Enlist(httpComponent);
                }
            }
            if (transaction != null)
            {
                // The whole batch of enlisted components runs as one action against this service,
                // and the result becomes this service's fragment.
                return ExecuteTransactionalConfigurationAction(transaction, action, service);
            }
            return string.Empty;
        }
        #endregion
    }
}
