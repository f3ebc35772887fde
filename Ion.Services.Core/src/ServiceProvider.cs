/*
 * Builds service instances for this provider and hands them to the base class for registration.
 * The parameterless overload queues AccessControlService and SystemService if they are not yet
 * recorded. It then adds further services according to product features, the render-useless flag
 * and the board type. The other overload creates only those same two services, chosen by name.
 * Both overloads share m_ServiceList, which records the names of those two services, so a later
 * call of either overload skips one already queued.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Framework.Service;
using Ion.Services.Core.MetadataRecorderSession;
using Ion.Services.Core.PerceptServices.BodyCam;
using Ion.Services.Core.PerceptServices.BodyCam2025;
using Ion.Services.Core.PerceptServices.DockingStationTesting;
using Ion.Services.Core.PerceptServices.EvraLix2;
using Ion.Services.Core.TemperatureService;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Ion.Services.Core
{
    /// <summary>
    /// Service provider
    /// </summary>
    [DisplayName("System Services Providers")]
    [Description("Publish and register all system services")]
    [ServiceIdentifier("SystemServicesProvider"), ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceVersion("1.0")]
    public class ServiceProvider : BaseServiceProvider
    {
        #region Variables

        /// <summary>
        /// List of registered services
        /// </summary>
        private readonly List<string> m_ServiceList = new List<string>();

        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public ServiceProvider() :
            base("SystemServicesProvider")
        {
        }

        /// <summary>
        /// Method that registers services
        /// </summary>
        /// <param name="identifiers">The list of services to bring on line</param>
        public override void RegisterServices(List<string> identifiers)
        {
            var services = new List<IService>();

            // For each service in the list, get the identifier
            foreach (var identifier in identifiers.Where(identifier => !m_ServiceList.Contains(identifier)))
            {
                // The Where predicate runs lazily during the loop, so it sees names added in
                // earlier iterations: for ["SystemService", "SystemService"] the second entry is
                // filtered out. The name match below ignores case, while the Contains check uses
                // the list's default string comparison. Identifiers matching neither name are
                // ignored.
                if (String.Compare(identifier, "AccessControlService", true) == 0)
                {
                    m_ServiceList.Add("AccessControlService");
                    services.Add(new AccessControlService());
                }

                if (String.Compare(identifier, "SystemService", true) == 0)
                {
                    m_ServiceList.Add("SystemService");
                    services.Add(new SystemService());
                }
            }

            // If nothing matched, an empty list is still passed to the base class.
            base.RegisterServices(services);
        }

        /// <summary>
        /// Method that registers services
        /// </summary>
        public override void RegisterServices()
        {
            var services = new List<IService>();

            // Only these two names are recorded in m_ServiceList. The feature-gated services added
            // below are created on every call of this overload without that check.
            if (!m_ServiceList.Contains("AccessControlService"))
            {
                m_ServiceList.Add("AccessControlService");
                services.Add(new AccessControlService());
            }

            if (!m_ServiceList.Contains("SystemService"))
            {
                m_ServiceList.Add("SystemService");
                services.Add(new SystemService());
            }

            // Check render useless override
            var isRenderUseless = ServiceManager.GetInstance().IsRenderUselessActive();

            // Get product
            var pm = ProductManager.GetInstance();

            // Run services
            if (!isRenderUseless)
            {
                // Workflow service
                if (pm.IsFeatureSupported("workflow") ??
                    false)
                {
                    // Everything inside this block is skipped when render-useless mode is active,
                    // leaving only the two core services, the gateway service and the temperature
                    // service as candidates. Each IsFeatureSupported result is nullable, and "??
                    // false" treats an unknown feature as unsupported.
                    services.Add(
                        new WorkflowService()
                        );
                }

                // Alarm manager service
                if (pm.IsFeatureSupported("alarm.management") ??
                    false)
                {
                    services.Add(
                        new AlarmManagerService()
                        );
                }

                // Metadata recorder service
                if ((pm.IsFeatureSupported("gps.recorder") ??
                    false)
                    || (pm.IsFeatureSupported("canbus.recorder") ??
                        false))
                {
                    // Either recorder feature is enough, and having both still adds just one
                    // instance.
                    services.Add(new MetadataRecorderService());
                }

                // Metadata recorder service2 and session manager
                if (pm.IsFeatureSupported("metadata.recorder") ??
                    false)
                {
                    // In this method the session manager is registered only together with the
                    // second recorder.
                    services.Add(new MetadataRecorderService2());
                    services.Add(new MetadataRecorderSessionManagerService());
                }

                // Event recorder service
                if (pm.IsFeatureSupported("event.recorder") ??
                    false)
                {
                    services.Add(
                        new EventRecorderService()
                        );
                }

                // Metadata service
                if ((pm.IsFeatureSupported("rtsp.metadata") ??
                        false)
                    || (pm.IsFeatureSupported("metadata.streaming") ??
                        false))
                {
                    services.Add(
                        new MetadataService()
                        );
                }

                // BodyCam service

                if (pm.IsFeatureSupported("bodycam") ??
                    false)
                {
                    // On an EvraLix2 board, EvraLix2Service takes the place of BodyCamService.
                    if (BoardInfoWrapper.IsEvraLix2())
                    {
                        services.Add(new EvraLix2Service());
                    }
                    else
                    {
                        services.Add(new BodyCamService());
                    }
                }


                // This check is independent of the bodycam one above, so a product with both
                // features gets both a body-cam service and BodyCam2025Service.
                if (pm.IsFeatureSupported("bodycamv3") ??
                    false)
                {
                    services.Add(
                        new BodyCam2025Service()
                        );
                }
                // DockingStation service

                if (pm.IsFeatureSupported("dockingstationtester") ??
                    false)
                {
                    services.Add(
                        new DockingStationTestingService()
                        );
                }
            }

            // Gateway service
            if (pm.IsFeatureSupported("gateway") ??
                false)
            {
                // Gateway support is checked outside the render-useless block, so it applies in
                // either mode.
                services.Add(
                    new ConnectionManagerService()
                    );
            }

            // The temperature service depends only on the board type, not on product features:
            // every board except FourSinDock gets it.
            if (BoardInfoWrapper.GetBoardType() != BoardInfoBoardType.FourSinDock)
            {
                services.Add(
                    new TemperatureManagerService()
                    );
            }

            // The base class receives the services in the order they were added here.
            base.RegisterServices(services);
        }

        #endregion
    }
}
