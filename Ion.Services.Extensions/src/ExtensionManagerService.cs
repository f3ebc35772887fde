/*
 * Loads extension controllers listed in repository manifests, wraps each one in a lifecycle
 * manager, and drives those managers through cleanup, startup and shutdown. The managed-extensions
 * dictionary, keyed by extension id, is the only state these steps share. Initialize must fill it
 * through manifest processing before data-object registration, optional user-data cleanup and
 * concurrent startup can see any extension. Shutdown stops all managers concurrently. A static
 * handler on the agent-started event registers the extension HTTP service separately from this
 * lifecycle.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Extensions.Common;
using Ion.Services.Extensions.Helpers;
using Ion.Services.Web;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Ion.Services.Extensions
{
    /// <summary>
    /// Manages the lifecycle of loaded extensions within the Ion framework.
    /// </summary>
    [DisplayName("Extension Manager Service")]
    [Description("Extension Manager Service")]
    [ServiceIdentifier("ExtensionManagerService")]
    [ServiceCategory("B4B9F5F3-E62F-4B32-8339-98786C4502D8")]
    [ServiceVersion("1.0")]
    [HealthCheck("ExtensionManagerService", "Extension Manager", "internalservice",
        "Internal Services")]
    public class ExtensionManagerService : BaseService
    {
        /// <summary>
        /// Maps each extension's id to its lifecycle manager. Entries are only added while
        /// manifests are processed.
        /// </summary>
        private readonly ExtensionRepository m_ExtensionRepository = new ExtensionRepository();
        /// <summary>
        /// Keys are manifest extension ids, and values are added only after the controller has been
        /// registered with the service manager.
        /// </summary>
        private readonly Dictionary<string, ExtensionLifecycleManager> m_ManagedExtensions = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensionManagerService"/> class.
        /// </summary>
        public ExtensionManagerService() : base("extension", true)
        {
            // The handler is subscribed in the constructor, so it is wired up before Initialize
            // runs. It is static and touches no instance state.
            AddEventSubscriber("System/PostOnAgentStarted", OnPostAgentStarted);
        }

        /// <inheritdoc/>
        public override bool Initialize()
        {
            try
            {
                // When base initialization fails, this returns before any manifest is read, so the
                // dictionary stays empty.
                if (!base.Initialize())
                {
                    m_Logger.Log(TraceModule.Generic, TraceLevel.Error, "Base initialization failed.");
                    return false;
                }

                // ProcessExtensionManifests must run first because the next three calls only
                // iterate the dictionary it fills. Load errors for individual manifests are caught
                // inside it, so a single broken extension does not make Initialize fail.
                ProcessExtensionManifests();
                RegisterDataObjectCollections();

                // Initialize is synchronous, so it blocks on the async steps.
                // GetAwaiter().GetResult() rethrows the original exception rather than an
                // AggregateException. Cleanup finishes before any extension starts monitoring.
                CleanUserDataIfNeededAsync().GetAwaiter().GetResult();
                StartAllExtensions().GetAwaiter().GetResult();

                return true;
            }
            catch (Exception ex)
            {
                // Any exception that reaches this point, including the rethrow from
                // RegisterDataObjectCollections, makes Initialize report false instead of
                // throwing.
                m_Logger.Log(TraceModule.Generic, TraceLevel.Fatal, $"Initialization error: {ex}");
                return false;
            }
        }

        private async Task CleanUserDataIfNeededAsync()
        {
            // This returns unless the CleanUserData bit is set in the service manager's reset
            // flags.
            if (!ServiceManager.GetInstance().ResetSettingsFlags.HasFlag(ResetSettingsFlags.CleanUserData))
                return;

            // Managers are cleaned one at a time in sequence. A failure is logged and the loop
            // moves on to the next extension.
            foreach (ExtensionLifecycleManager currentManager in m_ManagedExtensions.Values)
            {
                try
                {
                    await currentManager.CleanUserDataAsync();
                    m_Logger.Log(TraceModule.Generic, TraceLevel.Verbose, $"User data cleaned for extension '{currentManager.Manifest.Extension.Id}' due to reset flag.");
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.Generic, TraceLevel.Error, $"Failed to clean user data for extension '{currentManager.Manifest.Extension.Id}': {ex.Message}", ex);
                }
            }
        }

        /// <inheritdoc/>
        public override bool Validate()
        {
            return true;
        }

        /// <inheritdoc/>
        public override void Shutdown()
        {
            // Blocks until every shutdown task has finished. Per-extension errors are caught
            // inside StopAllExtensions, so they do not escape from here.
            StopAllExtensions().GetAwaiter().GetResult();
        }

        private void ProcessExtensionManifests()
        {
            // A manifest whose Extension is null also falls into the skip branch, because the ?.
            // chain yields null for Controller.
            foreach (ExtensionManifest extensionManifest in m_ExtensionRepository.GetExtensionManifests())
            {
                m_Logger.Log(TraceModule.Generic, TraceLevel.Verbose, $"Found extension: {extensionManifest.Extension?.Name} v{extensionManifest.Extension?.Version} by {extensionManifest.Extension?.Author} ({extensionManifest.Extension?.Id})");

                if (string.IsNullOrEmpty(extensionManifest.Extension?.Controller))
                {
                    m_Logger.Log(TraceModule.Generic, TraceLevel.Warning, $"No controller defined for extension: {extensionManifest.Extension?.Id}. Skipping controller loading.");
                    continue;
                }

                try
                {
                    LoadExtensionController(extensionManifest);
                }
                catch (Exception ex)
                {
                    // Extension cannot be null here, because the controller check above would
                    // already have skipped the manifest. Duplicate ids, missing DLLs, bad formats
                    // and unresolved types all end up in this catch.
                    m_Logger.Log(TraceModule.Generic, TraceLevel.Error, $"Failed to load controller for extension '{extensionManifest.Extension.Id}'. Error: {ex}");
                }
            }
        }

        /// <summary>
        /// The DLL path is RepositoryPath/Id/dllName. For example, id "abc" with "Ctl.dll;Ns.Ctl,
        /// Ctl" resolves to RepositoryPath/abc/Ctl.dll. The file check runs first, so a missing DLL
        /// throws FileNotFoundException before any lookup or registration happens.
        /// </summary>
        private void LoadExtensionController(ExtensionManifest manifest)
        {
            (string controllerDllName, string controllerTypeName) = ParseControllerInfo(manifest);

            string extensionDirectory = Path.Combine(m_ExtensionRepository.RepositoryPath, manifest.Extension.Id);
            string controllerDllPath = Path.Combine(extensionDirectory, controllerDllName);

            if (!File.Exists(controllerDllPath))
            {
                throw new FileNotFoundException($"Extension Controller DLL not found at: {controllerDllPath} for type: {controllerTypeName}.", controllerDllPath);
            }

            // The DLL's directory is handed to ProbingHelper before the controller type is
            // resolved below.
            ProbingHelper.AddProbingPath(Path.GetDirectoryName(controllerDllPath));

            var lifecycleManager = ExtensionLifecycleManager.Create(
                GetControllerType(controllerTypeName),
                extensionDirectory,
                manifest
            );

            ServiceManager.GetInstance().RegisterService(lifecycleManager.Controller, "Extensions");

            // Dictionary.Add throws ArgumentException on a repeated extension id. That exception
            // surfaces in ProcessExtensionManifests' catch.
            m_ManagedExtensions.Add(manifest.Extension.Id, lifecycleManager);

            IonLogger.GetInstance().Log(TraceModule.Generic, TraceLevel.Verbose, "Extension Controller loaded: " + controllerTypeName);
        }

        /// <summary>
        /// Splits on ';' and takes the first two parts. "Ctl.dll;Ns.Ctl, Ctl" gives ("Ctl.dll",
        /// "Ns.Ctl, Ctl"), any further parts are ignored, and a string with no ';' throws
        /// FormatException.
        /// </summary>
        private static (string dllName, string typeName) ParseControllerInfo(ExtensionManifest manifest)
        {
            string[] parts = manifest.Extension.Controller.Split(';');
            if (parts.Length < 2)
            {
                throw new FormatException($"Invalid controller format for extension {manifest.Extension.Id}: '{manifest.Extension.Controller}'. Expected 'dll_name;fully_qualified_type_name'.");
            }

            return (parts[0], parts[1]);
        }

        private static Type GetControllerType(string controllerType)
        {
            if (string.IsNullOrWhiteSpace(controllerType))
                throw new ArgumentNullException(nameof(controllerType));

            // This overload of Type.GetType returns null when the type cannot be found, and that
            // null is turned into a TypeLoadException. The name generally needs to be
            // assembly-qualified to resolve from another assembly.
            return Type.GetType(controllerType) ?? throw new TypeLoadException($"Type '{controllerType}' not found.");
        }

        private void RegisterDataObjectCollections()
        {
            try
            {
                // Only controllers that implement IDataObject take part, grouped by ComponentName.
                // When two controllers share a name, only the first in dictionary enumeration
                // order is kept. A null ComponentName makes ToDictionary throw
                // ArgumentNullException, which lands in the catch below.
                Dictionary<string, IDataObject> dataObjects = m_ManagedExtensions.Values
                    .Select(manager => manager.Controller)
                    .OfType<IDataObject>()
                    .GroupBy(controller => controller.ComponentName)
                    .ToDictionary(
                        group => group.Key,
                        group =>
                        {
                            var first = group.FirstOrDefault();

                            if (group.Count() > 1)
                            {
                                string types = string.Join(", ", group.Select(d => d.GetType().FullName));
                                m_Logger.Log(TraceModule.Generic, TraceLevel.Warning,
                                    $"Duplicate IDataObject ComponentName '{group.Key}' found. " +
                                    $"Types involved: {types}. Keeping the first instance.");
                            }

                            return first;
                        }
                    );

                // An empty map is never added, so no collection entry appears when no controller
                // is a data object.
                if (dataObjects.Any())
                {
                    m_DataObjectCollections2.Add(dataObjects);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(
                    TraceModule.Generic,
                    TraceLevel.Error,
                    $"An unexpected error occurred while processing IDataObject collections. Exception: {ex.Message}",
                    ex
                );

                // Rethrowing lets Initialize's catch log the error at Fatal level and return
                // false.
                throw;
            }
        }
        /// <summary>
        /// Each manager's StartMonitoring runs on the thread pool, so extensions start
        /// concurrently. Exceptions are caught inside each task, so WhenAll does not fault because
        /// of them and one failure does not hold up the others. With no managers, WhenAll completes
        /// at once.
        /// </summary>
        private async Task StartAllExtensions()
        {
            m_Logger.Log(TraceModule.Generic, TraceLevel.Verbose, "Starting lifecycle monitoring for all loaded extensions.");

            var startTasks = new List<Task>();

            foreach (ExtensionLifecycleManager currentManager in m_ManagedExtensions.Values)
            {
                // Each foreach iteration has its own currentManager variable, so every lambda
                // captures a different manager.
                Task task = Task.Run(async () =>
                {
                    try
                    {
                        await currentManager.StartMonitoring();

                        m_Logger.Log(TraceModule.Generic, TraceLevel.Verbose,
                            $"Started monitoring for extension '{currentManager.Manifest.Extension.Id}'.");
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.Generic, TraceLevel.Fatal,
                            $"Failed to start monitoring for extension '{currentManager.Manifest.Extension.Id}': {ex.Message}", ex);
                    }
                });

                startTasks.Add(task);
            }

            await Task.WhenAll(startTasks);
            m_Logger.Log(TraceModule.Generic, TraceLevel.Verbose, "Finished starting all extension monitoring tasks.");
        }

        /// <summary>
        /// Stops all managed extensions and disposes of their resources.
        /// </summary>
        public async Task StopAllExtensions()
        {
            // Uses the same pattern as startup: one Task.Run per manager, errors logged inside
            // each task, and a wait on all of them together.
            m_Logger.Log(TraceModule.Generic, TraceLevel.Verbose, "Stopping all extensions...");

            var shutdownTasks = new List<Task>();

            foreach (ExtensionLifecycleManager currentManager in m_ManagedExtensions.Values)
            {
                Task task = Task.Run(async () =>
                {
                    try
                    {
                        // Shutdown is called for every manager in the dictionary, whether or not
                        // its monitoring started successfully.
                        await currentManager.Shutdown();

                        m_Logger.Log(TraceModule.Generic, TraceLevel.Verbose,
                            $"Successfully shut down extension '{currentManager.Manifest.Extension.Id}'.");
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.Generic, TraceLevel.Fatal,
                            $"Error shutting down extension '{currentManager.Manifest.Extension.Id}': {ex.Message}", ex);
                    }
                });

                shutdownTasks.Add(task);
            }

            // Completes only after every manager's shutdown has either finished or been logged as
            // failed.
            await Task.WhenAll(shutdownTasks);
            m_Logger.Log(TraceModule.Generic, TraceLevel.Verbose, "All extensions have been stopped.");
        }

        /// <summary>
        /// Handler invoked after the agent has started, so HTTP extension endpoints can be registered.
        /// </summary>
        public static void OnPostAgentStarted(object sender, string topicName, EventArgs e)
        {
            // The profiler start and stop calls share the same name pair, bracketing the HTTP
            // service registration.
            ProfilerHelper.Start("PostOnAgentStarted", "ExtensionManagerService");
            // The service name "extension" matches the name this service passes to its base
            // constructor.
            HttpServicesManager.GetInstance().RegisterHttpService(
                    "Ion.Services.Extensions, Ion.Services.Extensions.HttpExtensionService", "extension", true, true);
            ProfilerHelper.Stop("PostOnAgentStarted", "ExtensionManagerService");
        }
    }
}
