/*
 * Starts the whole agent once in a separate application domain, with the core, media and web
 * providers, and exercises its ONVIF services over HTTP with SOAP 1.2 envelopes; a few tests
 * instead call serializers or readers directly. The fixture builds a throwaway folder tree, copies
 * the test's binaries and configuration into it, chooses free loopback ports and creates an
 * OnVifAgentRun inside the new domain. Because that class derives from MarshalByRefObject, the
 * tests reach the agent's singletons through it: they read properties, add the user, publish
 * events and register the TestArchive and TestAnalyticManager fakes. Every SOAP request goes
 * through Post, which builds the envelope and an optional WS-Security digest header and returns
 * the answer's Body element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.OnVif.Protocol;
using Ion.Services.Analytics.Common;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Devices;
using Ion.Services.Media;
using Ion.Services.Media.SnapshotRecorder;
using Xunit;

// The tests share one agent (service manager, event manager, data folder).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Services.Web.OnVif.Tests
{
    /// <summary>
    /// The agent started once as the loader starts it, with the core, media and web providers listed in
    /// its configuration, its web server on a free port of this machine (-http) and an administrator
    /// added to its access control service.
    /// </summary>
    public class OnVifAgentFixture : IDisposable
    {
        /// <summary>
        /// File name of the board layout. It is looked up in this test's output directory and
        /// copied under the same name into the agent's configuration folder.
        /// </summary>
        public const string Layout = "BoardInfo.IonServer.1.0.0.0.config";
        /// <summary>
        /// Login of the administrator the fixture adds to the agent. Post uses it for every
        /// authenticated request, the snapshot and media page requests use it, and the camera in
        /// AddOnVifCamera uses it.
        /// </summary>
        public const string UserName = "onvifadmin";
        public const string Password = "Cloudy-Day42";

        /// <summary>
        /// Root of a folder tree that is unique to each fixture instance. It holds everything the
        /// agent reads and writes, and Dispose deletes it recursively.
        /// </summary>
        private readonly string m_Root;
        /// <summary>
        /// The test process's working directory as it was before the agent started. Dispose puts it
        /// back after the agent's domain is unloaded.
        /// </summary>
        private readonly string m_CurrentDirectory;
        /// <summary>
        /// Domain whose application base is the copied bin folder, so the agent loads its
        /// assemblies from there. Dispose unloads it.
        /// </summary>
        private readonly AppDomain m_Domain;

        public OnVifAgentFixture()
        {
            // The "N" format writes the Guid as 32 hex digits without hyphens, which gives a
            // folder name safe on any platform and different for every run.
            m_Root = Path.Combine(Path.GetTempPath(), "ion-onvif-" + Guid.NewGuid().ToString("N"));
            // The bin and configuration folders sit under ionapp, with iondata and ionprod beside
            // ionapp under the same root. All of these paths are built relative to m_Root.
            string bin = Path.Combine(m_Root, "ionapp", "bin");
            string configuration = Path.Combine(m_Root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(m_Root, "iondata"));
            Directory.CreateDirectory(Path.Combine(m_Root, "ionprod"));
            // The factory data as shipped, which the agent completes with its serial number.
            File.WriteAllText(Path.Combine(m_Root, "ionprod", "BoardInfoData.dat"), string.Empty);
            // Framework configuration for the agent. It logs to the console at Error level with
            // every bit of the module mask set, sets the networking element's apply attribute to
            // false, and lists the three service providers the agent loads.
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Error\" /></system.diagnostics><networking apply=\"false\" />" +
                "<service.providers>" +
                "<service.provider name=\"SystemServicesProvider\" type=\"Ion.Services.Core.ServiceProvider, Ion.Services.Core\" />" +
                "<service.provider name=\"MediaServicesProviders\" type=\"Ion.Services.Media.ServiceProvider, Ion.Services.Media\" />" +
                "<service.provider name=\"WebServicesProvider\" type=\"Ion.Services.Web.ServiceProvider, Ion.Services.Web\" />" +
                "</service.providers></configuration>");
            // The board's layout that the agent ships with: its video input with the encoders, from
            // which the media service makes its encoders and the OnVif service its profiles.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Layout), Path.Combine(configuration, Layout));
            // The ONVIF device plugin's event mapping, which it reads from there.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OnVifEventsMapping.xml"), Path.Combine(configuration, "OnVifEventsMapping.xml"));
            // Copies the top-level files of the test output directory into bin (GetFiles does not
            // recurse). This includes the test assembly itself, which the new domain needs in
            // order to create OnVifAgentRun.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            // The port the tests address. The -http.internal and -console ports below are drawn
            // the same way, but they are used only on the command line.
            HttpPort = FreePort();
            m_CurrentDirectory = Directory.GetCurrentDirectory();
            // The trailing separator marks the application base as a directory.
            m_Domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            // Creates OnVifAgentRun inside the agent's domain and returns a proxy to it. Every
            // later call on Run executes in that domain, against the agent's own singletons.
            Run = (OnVifAgentRun)m_Domain.CreateInstanceAndUnwrap(typeof(OnVifAgentRun).Assembly.FullName, typeof(OnVifAgentRun).FullName);
            // Start blocks until the agent fires System/OnAgentStarted, for up to 60 s. The user
            // can only be added after this, because the access control service is found through
            // the service manager the agent sets up.
            Assert.True(Run.Start(new[] { "-http", HttpPort.ToString(), "-http.internal", FreePort().ToString(), "-console", FreePort().ToString() }), "System/OnAgentStarted was not fired");
            Assert.True(Run.AddUser(UserName, Password), "the user was not added");
            // A started agent may still be opening its web server, so the fixture waits until a
            // TCP connection to the HTTP port succeeds.
            Assert.True(WaitForListener(HttpPort), "the web server does not listen on its port");
            // Polls up to 60 times at 500 ms, so for at most 30 s, until the OnVif service has
            // built profiles. Nothing is asserted if none appear; the tests that need a token fail
            // on their own.
            for (int i = 0; i < 60 && Run.GetProfileTokens().Length == 0; i++)
            {
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Proxy to the loader in the agent's domain. It is set once in the constructor.
        /// </summary>
        public OnVifAgentRun Run { get; private set; }

        public int HttpPort { get; private set; }

        /// <summary>
        /// Stop runs inside try so that the domain is unloaded, the working directory restored and
        /// the folder deleted even when stopping throws. The domain is unloaded before the folder
        /// tree it runs from is deleted.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Run.Stop();
            }
            finally
            {
                AppDomain.Unload(m_Domain);
                Directory.SetCurrentDirectory(m_CurrentDirectory);
                Directory.Delete(m_Root, true);
            }
        }

        /// <summary>
        /// Binds a listener to port 0 on loopback so that the operating system picks an unused
        /// port. It reads that port, then releases the listener and returns the number.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Tries to connect up to 60 times, 500 ms apart, so for about 30 s. It returns true on the
        /// first connection that is accepted and false if none is.
        /// </summary>
        private static bool WaitForListener(int port)
        {
            for (int i = 0; i < 60; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        // A SocketException such as connection refused means nothing listens yet.
                        // The catch below sleeps and lets the loop try again.
                        client.Connect(IPAddress.Loopback, port);
                        return true;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(500);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// The loader of the tests, living in the agent's domain.
    /// </summary>
    public class OnVifAgentRun : MarshalByRefObject, ILoader
    {
        /// <summary>
        /// Set by the System/OnAgentStarted subscriber; Start waits on it.
        /// </summary>
        private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
        /// <summary>
        /// Thread that runs IonAgent.Launch. Stop joins it after asking the agent to stop.
        /// </summary>
        private Thread m_Launch;

        /// <summary>
        /// The smallest user object AddUsers accepts: a name, a password and a list of roles.
        /// </summary>
        private class NewUser : IAccessControlUser
        {
            public string Name { get; set; }
            public string Password { get; set; }
            public List<string> Roles { get; set; }
        }

        /// <summary>
        /// Subscribes to the started event before launching, so the event cannot fire before anyone
        /// listens. It returns false when 60 s pass without the event.
        /// </summary>
        public bool Start(string[] args)
        {
            EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
            // Launch runs on a thread of its own so that Start can wait on the event instead of
            // blocking on the launch.
            m_Launch = new Thread(() => IonAgent.Launch(args, this, false));
            m_Launch.Start();
            return m_Started.WaitOne(60000);
        }

        public bool Stop()
        {
            IonAgent.Stop();
            // Returns false if the launch thread has not ended within 60 s of the stop request.
            return m_Launch.Join(60000);
        }

        /// <summary>
        /// Part of ILoader; here it does nothing.
        /// </summary>
        public void Shutdown()
        {
        }

        /// <summary>
        /// Adds one user with the Administrator role.
        /// GetUsersListsTheUsersOfTheAccessControlService checks that the role comes back as that
        /// UserLevel.
        /// </summary>
        public bool AddUser(string name, string password)
        {
            // The cast throws InvalidCastException if the service registered under this name has
            // another type.
            AccessControlService accessControl = (AccessControlService)ServiceManager.GetInstance().GetService("AccessControlService");
            return accessControl.AddUsers(new List<IAccessControlUser> { new NewUser { Name = name, Password = password, Roles = new List<string> { "Administrator" } } });
        }

        /// <summary>
        /// The value a property of the system service holds.
        /// </summary>
        public string GetProperty(string name)
        {
            // When the property is unknown, the null-conditional gives null, and Convert.ToString
            // of a null object returns an empty string instead of throwing.
            return Convert.ToString(ServiceManager.GetInstance().GetPropertyDescription(name)?.Value);
        }

        /// <summary>
        /// The tokens of the profiles the OnVif service built from the media service's inputs and encoders.
        /// </summary>
        public string[] GetProfileTokens()
        {
            // The OnVif service is reached through its media interface. The tokens are those of
            // GetProfileList(0), in its order.
            IOnVifServiceMedia media = (IOnVifServiceMedia)ServiceManager.GetInstance().GetService("OnVifService");
            return media.GetProfileList(0).Select(profile => profile.token).ToArray();
        }

        /// <summary>
        /// Behind the licence check: the device manager registered as its provider registers it, then
        /// an ONVIF camera added to it as device.ion adds one, pointed at this agent's ONVIF services.
        /// Gives the device's connection status, model and serial number once it is connected, reports
        /// them and has built its video sources (or after 60 s), with the stream URI its first video
        /// source plays, then removes it.
        /// </summary>
        public string AddOnVifCamera(int port, string profile)
        {
            // A fresh device manager, registered under the provider name DeviceServicesProviders
            // so the service manager knows it.
            DeviceManagerService manager = new DeviceManagerService();
            ServiceManager.GetInstance().RegisterService(manager, "DeviceServicesProviders");
            IDevice device = manager.RegisterOnvifDevice("Camera", string.Empty, "127.0.0.1", port, OnVifAgentFixture.UserName, OnVifAgentFixture.Password, profile, DeviceTransport.Unicast);
            // Polls up to 120 times at 500 ms, so for at most 60 s. It stops as soon as the device
            // is connected, started and has a serial number.
            for (int i = 0; i < 120 && !(device.IsConnected && device.IsStarted && !string.IsNullOrEmpty(device.SerialNumber)); i++)
            {
                Thread.Sleep(500);
            }
            IVideoInputManager inputs = (IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");
            // Takes the ClientUri of the first OnVifVideoSource across every video input. If there
            // is none the URI is null and the reported string ends with a space.
            string uri = inputs.VideoInputList.SelectMany(input => input.VideoSourceList).OfType<OnVifVideoSource>().Select(source => source.ClientUri).FirstOrDefault();
            string reported = device.DeviceState + " " + device.Model + " " + device.SerialNumber + " " + uri;
            // Removes the camera so that it does not stay registered while later tests run.
            manager.UnRegisterDevice(device.Id);
            return reported;
        }

        /// <summary>
        /// The token and description of the video track of the recording of an input, as the recording
        /// service keeps them.
        /// </summary>
        public string GetVideoTrack(string recordingToken)
        {
            OnVifService service = (OnVifService)ServiceManager.GetInstance().GetService("OnVifService");
            // The track configuration is refreshed first, so the lookups below see the recording's
            // current tracks.
            service.UpdateTrackConfiguration(recordingToken);
            // The video track's token is taken as the video encoder token of the media profile
            // whose token is the recording's source id.
            string track = service.GetMediaProfile(service.GetRecordingConfiguration(recordingToken).Source.SourceId).Configurations.VideoEncoder.token;
            // Returns "token description". The track test splits on the first space to recover the
            // token and compares the whole string before and after its request.
            return track + " " + service.GetTrackConfiguration(recordingToken, track).Description;
        }

        /// <summary>
        /// Deletes a profile of the OnVif service.
        /// </summary>
        public void DeleteProfile(string token)
        {
            ((IOnVifServiceMedia)ServiceManager.GetInstance().GetService("OnVifService")).DeleteProfile(token);
        }

        /// <summary>
        /// Publishes the event the OnVif service raises when a media profile changes.
        /// </summary>
        public void PublishProfileChanged(string token)
        {
            ((OnVifService)ServiceManager.GetInstance().GetService("OnVifService")).SendMediaProfileChangedEvent(token);
        }

        /// <summary>
        /// Files five snapshots of the first video input, a minute apart from 10:00, in the snapshot index
        /// as the snapshot recorder files those it stores.
        /// </summary>
        public void StoreSnapshots()
        {
            // The archive sits under the agent domain's base directory, which is the copied bin
            // folder.
            string archive = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IonSnapshotArchive");
            string day = Path.Combine(archive, "videoinput_1-0", "2024-01-01");
            Directory.CreateDirectory(day);
            // Five snapshots at minutes 0 to 4. The file name pads the minute with a literal 0, so
            // minute 3 gives 10.03; this holds only while the minute stays below 10.
            for (int minute = 0; minute < 5; minute++)
            {
                DateTime time = new DateTime(2024, 1, 1, 10, minute, 0, DateTimeKind.Utc);
                FileInfo file = new FileInfo(Path.Combine(day, "videoinput_1-0_2024-01-01_10.0" + minute + ".00.000.jpg"));
                // The files hold only the JPEG start and end markers, with no picture between
                // them.
                File.WriteAllBytes(file.FullName, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
                ((SnapshotIndex)SnapshotIndex.GetInstance()).OnFileCreated(archive, "videoinput_1:0", time.Date, file, time, LockState.Unlocked, true);
            }
        }

        /// <summary>
        /// Registers (or, with false, removes) an archive of recordings, as a device's archive registers
        /// itself: one recording of the first video input and three of the second, 30 s each, a minute apart.
        /// </summary>
        public void SetArchive(bool add)
        {
            // The same static instance is registered and unregistered, so that the removal finds
            // what was added.
            if (add)
                VideoClipRangeBuilder.RegisterEventVideoTimeRangeBuilder(TestArchive.Instance);
            else
                VideoClipRangeBuilder.UnregisterEventVideoTimeRangeBuilder(TestArchive.Instance);
        }

        /// <summary>
        /// Registers (or, with false, removes) an analytic manager whose engine "Engine" has a rule and a
        /// module of each type A and B; gives the values each was last updated with.
        /// </summary>
        public string SetAnalytics(bool add)
        {
            // Registers a new manager under an empty provider name. It is removed through the
            // identifier given in its ServiceIdentifier attribute, with both flags set to true.
            if (add)
                ServiceManager.GetInstance().RegisterService(new TestAnalyticManager(), string.Empty);
            else
                ServiceManager.GetInstance().UnregisterService("AnalyticManagerService", true, true);
            // Items is static, so the values outlive the manager. An item never updated still has
            // Updated null, which string.Join writes as an empty string; after the analytics
            // test's requests this gives "a b a b".
            return string.Join(" ", TestAnalyticManager.Items.Select(item => item.Updated));
        }
    }

    /// <summary>
    /// Fake archive. It answers a clip range request with fixed recordings of 30 s each, so that
    /// event searches have known results.
    /// </summary>
    public class TestArchive : IEventVideoTimeRangeBuilder
    {
        /// <summary>
        /// The one instance SetArchive registers and unregisters.
        /// </summary>
        public static readonly TestArchive Instance = new TestArchive();

        /// <summary>
        /// Stores the ranges under the key "source:serial", with the serial in lower case, and
        /// replaces any list already under that key. A null desiredSource gives a key starting with
        /// a colon and takes the three-recording branch.
        /// </summary>
        public void BuildEventVideoTimeRange(IDictionary<string, List<VideoClipRangeBuilder.EventVideoTimeRange>> eventVideoTimeRanges, DateTime? inputStartPoint = null, DateTime? inputEndPoint = null, string desiredSource = null)
        {
            string recording = desiredSource + ":" + Convert.ToString(ServiceManager.GetInstance().GetPropertyDescription("system.serialnum").Value).ToLower();
            DateTime start = new DateTime(2024, 1, 1, 10, 0, 0, DateTimeKind.Utc);
            // Range(start, count): for videoinput_1:0 this is Range(0, 1), which is minute 0. For
            // any other source it is Range(1, 3), which is minutes 1, 2 and 3.
            eventVideoTimeRanges[recording] = Enumerable.Range(desiredSource == "videoinput_1:0" ? 0 : 1, desiredSource == "videoinput_1:0" ? 1 : 3).Select(minute =>
            {
                VideoClipRangeBuilder.EventVideoTimeRange range = new VideoClipRangeBuilder.EventVideoTimeRange { RecordingToken = recording };
                // Each range starts at its minute past 10:00 UTC and ends 30 s later. The four
                // recordings therefore end at 10:00:30, 10:01:30, 10:02:30 and 10:03:30.
                range.StartEventResult.Time = start.AddMinutes(minute);
                range.EndEventResult.Time = start.AddMinutes(minute).AddSeconds(30);
                return range;
            }).ToList();
        }
    }

    /// <summary>
    /// This identifier is the name SetAnalytics(false) uses to unregister the service.
    /// </summary>
    [ServiceIdentifier("AnalyticManagerService")]
    public class TestAnalyticManager : BaseService, IAnalyticManager, IAnalyticEngine
    {
        /// <summary>
        /// Four items. The first two serve as the rules (Take(2)) and the last two as the modules
        /// (Skip(2)), each pair of types A then B.
        /// </summary>
        public static readonly TestAnalyticItem[] Items = { new TestAnalyticItem("A"), new TestAnalyticItem("B"), new TestAnalyticItem("A"), new TestAnalyticItem("B") };

        /// <summary>
        /// Passes the name testanalyticmanager and false to the BaseService constructor.
        /// </summary>
        public TestAnalyticManager() : base("testanalyticmanager", false) { }

        /// <summary>
        /// Validates without any checks.
        /// </summary>
        public override bool Validate() => true;
        public IEnumerable<IAnalyticEngine> AnalyticEngines => new IAnalyticEngine[] { this };
        /// <summary>
        /// Answers only for the id "Engine", which the analytics test sends as its
        /// ConfigurationToken. Any other id gives null.
        /// </summary>
        public IAnalyticEngine GetAnalyticEngine(string uniqueId) => uniqueId == UniqueId ? this : null;
        /// <summary>
        /// Package adding and removing always report failure.
        /// </summary>
        public bool AddPackage(string uniqueId) => false;
        public bool RemovePackage(string path, string packgeId) => false;
        public bool IsAnalyticRulesSupported => true;
        public bool IsAnalyticModulesSupported => true;
        public AnalyticEngineType AnalyticEngineType => AnalyticEngineType.Video;
        /// <summary>
        /// The engine's name is its unique id, "Engine".
        /// </summary>
        string IAnalyticEngine.Name => UniqueId;
        public string UniqueId => "Engine";
        public string SourceId { get; set; }
        bool IAnalyticEngine.Enabled { get; set; }
        /// <summary>
        /// The modules are the second pair of Items and the rules the first pair, so a rule and a
        /// module of the same type are different objects.
        /// </summary>
        public IEnumerable<IAnalyticModule> AnalyticModules => Items.Skip(2);
        public IEnumerable<IAnalyticRule> AnalyticRules => Items.Take(2);
        /// <summary>
        /// Starting and stopping the engine always succeed and do nothing.
        /// </summary>
        bool IAnalyticEngine.Start() => true;
        bool IAnalyticEngine.Stop() => true;
    }

    /// <summary>
    /// One object serves as either a rule or a module. It records the "p" parameters it was last
    /// updated with.
    /// </summary>
    public class TestAnalyticItem : IAnalyticRule, IAnalyticModule
    {
        /// <summary>
        /// The type doubles as the item's name and unique id.
        /// </summary>
        public TestAnalyticItem(string type) { Type = type; }

        /// <summary>
        /// Null until the item is first updated.
        /// </summary>
        public string Updated { get; private set; }
        public string Name => Type;
        public string Type { get; }
        public bool IsActive { get; set; }
        public string UniqueId => Type;
        /// <summary>
        /// Joins the "p" value of each configuration with commas: one configuration {p=a} gives
        /// "a", two give "a,b". A configuration without "p" throws KeyNotFoundException.
        /// </summary>
        public void UpdateRule(List<Dictionary<string, string>> configs) => Updated = string.Join(",", configs.Select(config => config["p"]));
        /// <summary>
        /// Modules are updated the same way as rules.
        /// </summary>
        public void UpdateModule(List<Dictionary<string, string>> configs) => UpdateRule(configs);
        public string ConfigurationToXml() => string.Empty;
        public string DescriptionToXml() => string.Empty;
        /// <summary>
        /// Sets both out values to empty strings and returns an empty string.
        /// </summary>
        public string EventTopicDescriptionToXml(out string topic, out string httpEvent) => topic = httpEvent = string.Empty;
    }

    /// <summary>
    /// SOAP 1.2 requests to the ONVIF device service of the agent's web server on 127.0.0.1.
    /// </summary>
    public class OnVifDeviceServiceTests : IClassFixture<OnVifAgentFixture>
    {
        /// <summary>
        /// XML namespaces used to find elements in the answers; the LINQ to XML lookups below match
        /// these names exactly.
        /// </summary>
        private static readonly XNamespace s_Device = "http://www.onvif.org/ver10/device/wsdl";
        private static readonly XNamespace s_Schema = "http://www.onvif.org/ver10/schema";
        private static readonly XNamespace s_Media = "http://www.onvif.org/ver10/media/wsdl";
        private static readonly XNamespace s_Events = "http://www.onvif.org/ver10/events/wsdl";
        private static readonly XNamespace s_Notification = "http://docs.oasis-open.org/wsn/b-2";
        private static readonly XNamespace s_Envelope = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// The one agent that xUnit creates for this class and shares among its tests.
        /// </summary>
        private readonly OnVifAgentFixture m_Agent;

        public OnVifDeviceServiceTests(OnVifAgentFixture agent)
        {
            m_Agent = agent;
        }

        [Fact]
        public void GetDeviceInformationReturnsTheValuesOfTheSystemService()
        {
            // Passing the password makes Post add a UsernameToken digest header to the request.
            XElement body = Post("/onvif/device_service", "<tds:GetDeviceInformation xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\"/>",
                OnVifAgentFixture.Password, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.OK, status);
            XElement response = body.Element(s_Device + "GetDeviceInformationResponse");
            Assert.NotNull(response);
            // Each value is read inside the agent's domain, from the same system service
            // properties the device service reports.
            Assert.Equal(m_Agent.Run.GetProperty("system.company"), (string)response.Element(s_Device + "Manufacturer"));
            Assert.Equal(m_Agent.Run.GetProperty("system.model"), (string)response.Element(s_Device + "Model"));
            Assert.Equal(m_Agent.Run.GetProperty("system.firmwareversion"), (string)response.Element(s_Device + "FirmwareVersion"));
            Assert.Equal(m_Agent.Run.GetProperty("system.serialnum"), (string)response.Element(s_Device + "SerialNumber"));
        }

        /// <summary>
        /// Ion.OnVif.Protocol's ONVIF device, with Ion.OnVif.Discovery.Protocol's calls through
        /// Ion.OnVif.Client's client, connects to the agent's ONVIF services (which check each
        /// call's action) and reports the camera's model and serial number.
        /// </summary>
        [Fact]
        public void OnVifDeviceConnectsToTheAgentAndReportsItsModelAndSerialNumber()
        {
            // The serial is checked to be non-empty so that the pattern below cannot pass on empty
            // fields.
            string serial = m_Agent.Run.GetProperty("system.serialnum");
            Assert.NotEmpty(serial);
            Assert.Matches("^" + Regex.Escape("Connected " + m_Agent.Run.GetProperty("system.model") + " " + serial + " rtsp://") + @"\S+/onvif\.stm$",
                m_Agent.Run.AddOnVifCamera(m_Agent.HttpPort, m_Agent.Run.GetProfileTokens().First()));
        }

        [Fact]
        public void GetProfilesListsTheProfilesOfTheMediaService()
        {
            XElement body = Post("/onvif/device_service", "<trt:GetProfiles xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\"/>",
                OnVifAgentFixture.Password, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.OK, status);
            XElement response = body.Element(s_Media + "GetProfilesResponse");
            Assert.NotNull(response);
            // Collects the token attribute of each Profiles element in the answer.
            string[] tokens = response.Elements(s_Media + "Profiles").Select(profile => (string)profile.Attribute("token")).ToArray();
            Assert.NotEmpty(tokens);
            // Both lists are sorted, so the order the service returns them in does not matter.
            Assert.Equal(m_Agent.Run.GetProfileTokens().OrderBy(x => x), tokens.OrderBy(x => x));
        }

        [Fact]
        public void GetSnapshotUriGivesThePictureOfTheProfilesSource()
        {
            // First throws InvalidOperationException if the agent built no profiles.
            string token = m_Agent.Run.GetProfileTokens().First();
            XElement body = Post("/onvif/device_service", "<trt:GetSnapshotUri xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\"><trt:ProfileToken>" + token +
                "</trt:ProfileToken></trt:GetSnapshotUri>", OnVifAgentFixture.Password, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.OK, status);
            // The Uri element is found by its local name only, whatever its namespace.
            Uri uri = new Uri(body.Descendants().First(x => x.Name.LocalName == "Uri").Value);
            // Uri.Query includes the leading question mark.
            Assert.Equal("?sel=jpeg&source=videoinput_1:0", uri.Query);
            // The URI, opened with the user's login, gives a plain picture of the input's JPEG
            // encoder at its configured size (704x480), which the reply ends with.
            byte[] jpeg;
            using (WebClient client = new WebClient())
            {
                string server = "http://127.0.0.1:" + m_Agent.HttpPort;
                // The Digest credentials are tied to the server's URI prefix, so WebClient answers
                // the server's Digest challenge with them.
                client.Credentials = new CredentialCache { { new Uri(server), "Digest", new NetworkCredential(OnVifAgentFixture.UserName, OnVifAgentFixture.Password) } };
                jpeg = client.DownloadData(server + uri.PathAndQuery);
            }
            // Looks for the JPEG SOF0 marker FF C0. After the marker come a 2-byte length and a
            // 1-byte precision, then the height and width as big-endian 16-bit values. The range
            // stops 9 bytes short of the end, so frame + 8 always stays inside the array.
            int frame = Enumerable.Range(0, jpeg.Length - 9).First(i => jpeg[i] == 0xFF && jpeg[i + 1] == 0xC0);
            Assert.Equal(480, (jpeg[frame + 5] << 8) | jpeg[frame + 6]);
            Assert.Equal(704, (jpeg[frame + 7] << 8) | jpeg[frame + 8]);
            // The reply must end with the JPEG end-of-image marker FF D9.
            Assert.Equal(new byte[] { 0xFF, 0xD9 }, jpeg.Skip(jpeg.Length - 2));
        }

        [Fact]
        public void GetSystemDateAndTimeNeedsNoCredentialsAndGivesTheClock()
        {
            // A null password makes Post send the request without a security header.
            XElement body = Post("/onvif/device_service", "<tds:GetSystemDateAndTime xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\"/>",
                null, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.OK, status);
            // Follows the path Response, SystemDateAndTime, UTCDateTime. A missing element throws
            // NullReferenceException.
            XElement utc = body.Element(s_Device + "GetSystemDateAndTimeResponse").Element(s_Device + "SystemDateAndTime").Element(s_Schema + "UTCDateTime");
            XElement date = utc.Element(s_Schema + "Date");
            XElement time = utc.Element(s_Schema + "Time");
            DateTime clock = new DateTime((int)date.Element(s_Schema + "Year"), (int)date.Element(s_Schema + "Month"), (int)date.Element(s_Schema + "Day"),
                (int)time.Element(s_Schema + "Hour"), (int)time.Element(s_Schema + "Minute"), (int)time.Element(s_Schema + "Second"), DateTimeKind.Utc);
            // Allows 60 s in either direction between the agent's clock and this process's clock,
            // which also covers the time the request takes.
            Assert.InRange((DateTime.UtcNow - clock).TotalSeconds, -60, 60);
        }

        [Fact]
        public void WrongUsernameTokenDigestGetsTheFaultNotAuthorized()
        {
            // The digest is built from a different password, so it cannot match the one the server
            // computes for the user.
            XElement body = Post("/onvif/device_service", "<tds:GetDeviceInformation xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\"/>",
                "Wrong-Pass42", out HttpStatusCode status);

            // Checks only that the status is not OK; the status code itself is not checked.
            Assert.NotEqual(HttpStatusCode.OK, status);
            XElement fault = body.Element(s_Envelope + "Fault");
            Assert.NotNull(fault);
            Assert.Contains("NotAuthorized", fault.ToString());
        }

        [Fact]
        public void GetServicesAdvertisesTheDeviceServiceWithoutCredentials()
        {
            // IncludeCapability is false, so only the service entries are requested, without their
            // capabilities.
            XElement body = Post("/onvif/device_service", "<tds:GetServices xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\"><tds:IncludeCapability>false</tds:IncludeCapability></tds:GetServices>",
                null, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.OK, status);
            XElement[] services = body.Element(s_Device + "GetServicesResponse").Elements(s_Device + "Service").ToArray();
            // Single requires exactly one entry for the device service namespace.
            XElement device = services.Single(x => (string)x.Element(s_Device + "Namespace") == s_Device.NamespaceName);
            Assert.EndsWith("/onvif/device_service", (string)device.Element(s_Device + "XAddr"));
            Assert.Contains(services, x => (string)x.Element(s_Device + "Namespace") == s_Media.NamespaceName);
        }

        [Fact]
        public void GetUsersListsTheUsersOfTheAccessControlService()
        {
            XElement body = Post("/onvif/device_service", "<tds:GetUsers xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\"/>",
                OnVifAgentFixture.Password, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.OK, status);
            // Single requires the fixture's user to be listed exactly once.
            XElement user = body.Element(s_Device + "GetUsersResponse").Elements(s_Device + "User")
                .Single(x => (string)x.Element(s_Schema + "Username") == OnVifAgentFixture.UserName);
            Assert.Equal("Administrator", (string)user.Element(s_Schema + "UserLevel"));
        }

        [Fact]
        public void AnOperationNoHandlerAnswersGetsAReceiverFault()
        {
            // An operation name in the device namespace that nothing handles.
            XElement body = Post("/onvif/device_service", "<tds:GetNothingKnown xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\"/>",
                OnVifAgentFixture.Password, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.BadRequest, status);
            XElement code = body.Element(s_Envelope + "Fault").Element(s_Envelope + "Code");
            // The fault code values are compared as literal strings, so they depend on the
            // prefixes soapenv and ter that the server writes.
            Assert.Equal("soapenv:Receiver", (string)code.Element(s_Envelope + "Value"));
            Assert.Equal("ter:Action", (string)code.Element(s_Envelope + "Subcode").Element(s_Envelope + "Value"));
        }

        [Fact]
        public void PullMessagesReturnsAnEventTheAgentPublished()
        {
            // PT60S is an XML duration that asks the subscription to last 60 s.
            XElement created = Post("/onvif/device_service", "<tev:CreatePullPointSubscription xmlns:tev=\"http://www.onvif.org/ver10/events/wsdl\">" +
                "<tev:InitialTerminationTime>PT60S</tev:InitialTerminationTime></tev:CreatePullPointSubscription>",
                OnVifAgentFixture.Password, out HttpStatusCode status);
            Assert.Equal(HttpStatusCode.OK, status);
            string address = created.Descendants().First(x => x.Name.LocalName == "Address").Value;
            string subscription = new Uri(address).AbsolutePath;
            Assert.StartsWith("/onvif/subs_mgr/", subscription);

            // The event is published after the subscription exists, so it can reach the pull
            // point's queue.
            m_Agent.Run.PublishProfileChanged("OnVifTestProfile");

            string pull = "<tev:PullMessages xmlns:tev=\"http://www.onvif.org/ver10/events/wsdl\"><tev:Timeout>PT5S</tev:Timeout><tev:MessageLimit>10</tev:MessageLimit></tev:PullMessages>";
            XElement messages = null;
            // Pulls up to 5 times, each pull asking the server to wait up to 5 s. It stops as soon
            // as an answer mentions the token.
            for (int i = 0; i < 5 && (messages == null || !messages.ToString().Contains("OnVifTestProfile")); i++)
            {
                messages = Post(subscription, pull, OnVifAgentFixture.Password, out status);
                Assert.Equal(HttpStatusCode.OK, status);
            }
            // Takes the first notification whose XML mentions the token; there may be other
            // messages in the same answer.
            XElement notification = messages.Element(s_Events + "PullMessagesResponse").Elements(s_Notification + "NotificationMessage")
                .FirstOrDefault(x => x.ToString().Contains("OnVifTestProfile"));
            Assert.NotNull(notification);
            Assert.Contains("Media/ProfileChanged", (string)notification.Element(s_Notification + "Topic"));
        }

        /// <summary>
        /// The media 2 audio output options of a device with two audio outputs, as the service
        /// serializes them, give each available output token in an element of its own.
        /// </summary>
        [Fact]
        public void AudioOutputOptionsGiveEachAvailableTokenInItsOwnElement()
        {
            // Builds the answer object directly and serializes it with the service's serializer,
            // without any HTTP request.
            var response = new Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse();
            response.Options = new Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions();
            response.Options.OutputTokensAvailable = new[] { "AudioOutput_1", "AudioOutput_2" };
            response.Options.SendPrimacyOptions = new[] { "www.onvif.org/ver20/HalfDuplex/Auto" };

            XElement options = XElement.Parse(Ion.Services.Web.OnVifService.Serialize(response));

            // The two tokens must come back as two OutputTokensAvailable elements, in the order
            // they were set.
            Assert.Equal(new[] { "AudioOutput_1", "AudioOutput_2" }, options.Descendants(s_Schema + "OutputTokensAvailable").Select(x => x.Value));
        }

        /// <summary>
        /// A subscription asked to last until a date and time ten minutes ahead ends then.
        /// </summary>
        [Fact]
        public void CreatePullPointSubscriptionUntilADateTimeLastsUntilThen()
        {
            // An absolute UTC time ten minutes ahead, written with a Z suffix and no fractions of
            // a second.
            string until = DateTime.UtcNow.AddMinutes(10).ToString("yyyy-MM-ddTHH:mm:ssZ");
            XElement created = Post("/onvif/device_service", "<tev:CreatePullPointSubscription xmlns:tev=\"http://www.onvif.org/ver10/events/wsdl\">" +
                "<tev:InitialTerminationTime>" + until + "</tev:InitialTerminationTime></tev:CreatePullPointSubscription>",
                OnVifAgentFixture.Password, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.OK, status);
            XElement response = created.Element(s_Events + "CreatePullPointSubscriptionResponse");
            DateTime current = (DateTime)response.Element(s_Notification + "CurrentTime");
            DateTime termination = (DateTime)response.Element(s_Notification + "TerminationTime");
            // The window of 9 to 11 minutes covers the lost fraction of a second and the time
            // between writing the request and the server's answer.
            Assert.InRange((termination - current).TotalMinutes, 9, 11);
        }

        /// <summary>
        /// A subscription renewed until a date and time ten minutes ahead ends then.
        /// </summary>
        [Fact]
        public void RenewUntilADateTimeLastsUntilThen()
        {
            XElement created = Post("/onvif/device_service", "<tev:CreatePullPointSubscription xmlns:tev=\"http://www.onvif.org/ver10/events/wsdl\">" +
                "<tev:InitialTerminationTime>PT60S</tev:InitialTerminationTime></tev:CreatePullPointSubscription>",
                OnVifAgentFixture.Password, out HttpStatusCode status);
            Assert.Equal(HttpStatusCode.OK, status);
            // The renewal goes to the path of the subscription just created.
            string subscription = new Uri(created.Descendants().First(x => x.Name.LocalName == "Address").Value).AbsolutePath;

            string until = DateTime.UtcNow.AddMinutes(10).ToString("yyyy-MM-ddTHH:mm:ssZ");
            // Renew carries an absolute termination time instead of a duration.
            XElement renewed = Post(subscription, "<wsnt:Renew xmlns:wsnt=\"http://docs.oasis-open.org/wsn/b-2\"><wsnt:TerminationTime>" + until +
                "</wsnt:TerminationTime></wsnt:Renew>", OnVifAgentFixture.Password, out status);

            Assert.Equal(HttpStatusCode.OK, status);
            XElement response = renewed.Element(s_Notification + "RenewResponse");
            DateTime current = (DateTime)response.Element(s_Notification + "CurrentTime");
            DateTime termination = (DateTime)response.Element(s_Notification + "TerminationTime");
            Assert.InRange((termination - current).TotalMinutes, 9, 11);
        }

        /// <summary>
        /// Asked without tokens, the encoder options of the input's H.264 and JPEG encoders both stand in the
        /// options' extension.
        /// </summary>
        [Fact]
        public void GetVideoEncoderConfigurationOptionsExtendsTheH264AndTheJpegOptions()
        {
            // With no configuration or profile token, the request covers the encoders in general.
            XElement body = Post("/onvif/device_service", "<trt:GetVideoEncoderConfigurationOptions xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\"/>",
                OnVifAgentFixture.Password, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.OK, status);
            XElement options = body.Element(s_Media + "GetVideoEncoderConfigurationOptionsResponse").Element(s_Media + "Options");
            Assert.NotNull(options.Element(s_Schema + "H264"));
            Assert.NotNull(options.Element(s_Schema + "JPEG"));
            // The H264 and JPEG options must appear both directly in Options and again inside its
            // Extension element.
            XElement extension = options.Element(s_Schema + "Extension");
            Assert.NotNull(extension.Element(s_Schema + "H264"));
            Assert.NotNull(extension.Element(s_Schema + "JPEG"));
        }

        /// <summary>
        /// A Media 1 encoder configuration sent without its optional rate control and H.264 parts and without
        /// multicast is applied and answered, and the encoder keeps its rate settings.
        /// </summary>
        [Fact]
        public void SetVideoEncoderConfigurationWithoutRateControlKeepsTheRateSettings()
        {
            // Sends a configuration with token videoinput_1:0.h264_2 and Quality 0, leaving out
            // the optional RateControl, H264 and Multicast elements.
            XElement body = Post("/onvif/device_service", "<trt:SetVideoEncoderConfiguration xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\" xmlns:tt=\"http://www.onvif.org/ver10/schema\">" +
                "<trt:Configuration token=\"videoinput_1:0.h264_2\"><tt:Name>H264 #2</tt:Name><tt:UseCount>1</tt:UseCount><tt:Encoding>H264</tt:Encoding>" +
                "<tt:Resolution><tt:Width>704</tt:Width><tt:Height>480</tt:Height></tt:Resolution><tt:Quality>0</tt:Quality><tt:SessionTimeout>PT30S</tt:SessionTimeout>" +
                "</trt:Configuration><trt:ForcePersistence>false</trt:ForcePersistence></trt:SetVideoEncoderConfiguration>",
                OnVifAgentFixture.Password, out HttpStatusCode status);

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.NotNull(body.Element(s_Media + "SetVideoEncoderConfigurationResponse"));
            // Reads back through GetProfiles, so the check sees what the media service holds after
            // the set.
            XElement profiles = Post("/onvif/device_service", "<trt:GetProfiles xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\"/>", OnVifAgentFixture.Password, out status);
            XElement rateControl = profiles.Descendants(s_Schema + "VideoEncoderConfiguration")
                .First(x => (string)x.Attribute("token") == "videoinput_1:0.h264_2").Element(s_Schema + "RateControl");
            // The encoder must still report a frame rate limit of 30 and a bitrate limit of 2000,
            // so leaving RateControl out must not reset these settings.
            Assert.Equal(30, (int)rateControl.Element(s_Schema + "FrameRateLimit"));
            Assert.Equal(2000, (int)rateControl.Element(s_Schema + "BitrateLimit"));
        }

        /// <summary>
        /// A profile a client made, which holds no video source yet, is listed with the others.
        /// </summary>
        [Fact]
        public void GetProfilesListsAProfileMadeWithoutVideoSource()
        {
            // A Media 1 profile named and tokened Empty, which holds no configuration at all.
            Post("/onvif/device_service", "<trt:CreateProfile xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\"><trt:Name>Empty</trt:Name><trt:Token>Empty</trt:Token></trt:CreateProfile>",
                OnVifAgentFixture.Password, out HttpStatusCode status);
            Assert.Equal(HttpStatusCode.OK, status);
            // The profile is deleted in finally. Otherwise it would stay in the shared agent and
            // break the exact token comparison in GetProfilesListsTheProfilesOfTheMediaService.
            try
            {
                XElement body = Post("/onvif/device_service", "<trt:GetProfiles xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\"/>", OnVifAgentFixture.Password, out status);

                Assert.Equal(HttpStatusCode.OK, status);
                Assert.Contains("Empty", body.Element(s_Media + "GetProfilesResponse").Elements(s_Media + "Profiles").Select(profile => (string)profile.Attribute("token")));
            }
            finally
            {
                m_Agent.Run.DeleteProfile("Empty");
            }
        }

        /// <summary>
        /// A track configuration of the other track type is refused and leaves the track's description as it was.
        /// </summary>
        [Fact]
        public void SetTrackConfigurationOfAnotherTypeKeepsTheDescription()
        {
            // The recording token is the input's source id followed by a colon and the serial
            // number.
            string recording = "videoinput_1:0:" + m_Agent.Run.GetProperty("system.serialnum");
            // Holds "token description" as the agent keeps the track before the request.
            string track = m_Agent.Run.GetVideoTrack(recording);

            // The request targets the video track but declares the track type Audio.
            XElement body = Post("/onvif/device_service", "<trc:SetTrackConfiguration xmlns:trc=\"http://www.onvif.org/ver10/recording/wsdl\" xmlns:tt=\"http://www.onvif.org/ver10/schema\">" +
                "<trc:RecordingToken>" + recording + "</trc:RecordingToken><trc:TrackToken>" + track.Split(' ')[0] + "</trc:TrackToken>" +
                "<trc:TrackConfiguration><tt:TrackType>Audio</tt:TrackType><tt:Description>Changed</tt:Description></trc:TrackConfiguration></trc:SetTrackConfiguration>",
                OnVifAgentFixture.Password, out HttpStatusCode status);

            // The refusal must come as a 400 fault, and the track's token and description must
            // read exactly as before.
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.NotNull(body.Element(s_Envelope + "Fault"));
            Assert.Equal(track, m_Agent.Run.GetVideoTrack(recording));
        }

        /// <summary>
        /// An event search made without a scope searches the recordings of every video input and
        /// completes.
        /// </summary>
        [Fact]
        public void GetEventSearchResultsSearchesASearchWithoutScope()
        {
            XNamespace search = "http://www.onvif.org/ver10/search/wsdl";
            // No scope element is sent, so the search covers all recordings. The start point lies
            // well before the snapshot and archive times the other tests use.
            XElement found = Post("/onvif/device_service", "<tse:FindEvents xmlns:tse=\"http://www.onvif.org/ver10/search/wsdl\"><tse:StartPoint>2020-01-01T00:00:00Z</tse:StartPoint>" +
                "<tse:IncludeStartState>false</tse:IncludeStartState><tse:KeepAliveTime>PT30S</tse:KeepAliveTime></tse:FindEvents>", OnVifAgentFixture.Password, out HttpStatusCode status);
            Assert.Equal(HttpStatusCode.OK, status);
            string token = (string)found.Element(search + "FindEventsResponse").Element(search + "SearchToken");

            // A wait time of PT1S lets the server hold the request for up to one second while the
            // search runs.
            XElement body = Post("/onvif/device_service", "<tse:GetEventSearchResults xmlns:tse=\"http://www.onvif.org/ver10/search/wsdl\"><tse:SearchToken>" + token +
                "</tse:SearchToken><tse:WaitTime>PT1S</tse:WaitTime></tse:GetEventSearchResults>", OnVifAgentFixture.Password, out status);

            Assert.Equal(HttpStatusCode.OK, status);
            XNamespace schema = "http://www.onvif.org/ver10/schema";
            // Single requires exactly one SearchState element, and it must read Completed.
            Assert.Equal("Completed", (string)body.Descendants(schema + "SearchState").Single());
        }

        /// <summary>
        /// An event search over the recordings of both video inputs, read two results at a time, gives
        /// the end of each recording once and completes.
        /// </summary>
        [Fact]
        public void GetEventSearchResultsGivesTheRecordingsOfEveryInputTwoAtATime()
        {
            XNamespace search = "http://www.onvif.org/ver10/search/wsdl";
            List<string> times = new List<string>();
            string state = null;
            // Registers the fake archive before the search, so its four recordings are found. It
            // is removed in finally so that later searches do not see it.
            m_Agent.Run.SetArchive(true);
            try
            {
                XElement found = Post("/onvif/device_service", "<tse:FindEvents xmlns:tse=\"http://www.onvif.org/ver10/search/wsdl\"><tse:StartPoint>2020-01-01T00:00:00Z</tse:StartPoint>" +
                    "<tse:IncludeStartState>false</tse:IncludeStartState><tse:KeepAliveTime>PT30S</tse:KeepAliveTime></tse:FindEvents>", OnVifAgentFixture.Password, out HttpStatusCode status);
                string token = (string)found.Element(search + "FindEventsResponse").Element(search + "SearchToken");
                // Up to 10 reads of at most 2 results each, stopping once the state is Completed.
                // Eight results at two per read need at least four reads.
                for (int i = 0; i < 10 && state != "Completed"; i++)
                {
                    XElement body = Post("/onvif/device_service", "<tse:GetEventSearchResults xmlns:tse=\"http://www.onvif.org/ver10/search/wsdl\"><tse:SearchToken>" + token +
                        "</tse:SearchToken><tse:MaxResults>2</tse:MaxResults></tse:GetEventSearchResults>", OnVifAgentFixture.Password, out status);
                    state = (string)body.Descendants(s_Schema + "SearchState").Single();
                    // Keeps the Time of each result, including results returned in the same read
                    // as Completed.
                    times.AddRange(body.Descendants(s_Schema + "Result").Select(result => (string)result.Element(s_Schema + "Time")));
                }
            }
            finally
            {
                m_Agent.Run.SetArchive(false);
            }

            Assert.Equal("Completed", state);
            // The track's and the recording's state at each recording's end.
            Assert.Equal(8, times.Count);
            Assert.Equal(4, times.Distinct().Count());
        }

        /// <summary>
        /// The snapshot list from the fourth of five snapshots, two at a time, gives the fourth and the fifth
        /// and no more.
        /// </summary>
        [Fact]
        public void SnapshotInfoFromANextResultGivesTheSnapshotsFromThere()
        {
            // Files the five snapshots at 10:00 to 10:04 in the agent's snapshot index.
            m_Agent.Run.StoreSnapshots();

            // nextresult=3 is the zero-based index of the fourth snapshot, at 10:03. With
            // maxresults=2 the page gives 10:03 and 10:04, and no sixth snapshot exists for
            // moreresults to announce.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + m_Agent.HttpPort +
                "/services/media.ion?action=snapshotinfo&sources=videoinput_1&nextresult=3&maxresults=2&showsnapshotnames=false");
            // The credentials carry no scheme, so HttpWebRequest answers whichever challenge the
            // server sends.
            request.Credentials = new NetworkCredential(OnVifAgentFixture.UserName, OnVifAgentFixture.Password);
            string page;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                page = reader.ReadToEnd();
            }

            // Takes every time attribute in document order; there must be exactly these two
            // values.
            Assert.Equal(new[] { "2024-01-01T10:03:00.000Z", "2024-01-01T10:04:00.000Z" }, Regex.Matches(page, "time=\"([^\"]+)\"").Cast<Match>().Select(match => match.Groups[1].Value));
            Assert.Contains("<moreresults>False</moreresults>", page);
        }

        /// <summary>
        /// A Media 2 profile made without configurations, and so without a video source, gets its video source
        /// options.
        /// </summary>
        [Fact]
        public void GetVideoSourceConfigurationOptionsAnswersForAProfileWithoutVideoSource()
        {
            // The Media 2 namespace, whose CreateProfile returns the token the service assigns.
            XNamespace media2 = "http://www.onvif.org/ver20/media/wsdl";
            XElement created = Post("/onvif/device_service", "<tr2:CreateProfile xmlns:tr2=\"http://www.onvif.org/ver20/media/wsdl\"><tr2:Name>NoVideo</tr2:Name></tr2:CreateProfile>",
                OnVifAgentFixture.Password, out HttpStatusCode status);
            Assert.Equal(HttpStatusCode.OK, status);
            // Media 2 chooses the token itself, so it is read from the answer.
            string token = (string)created.Element(media2 + "CreateProfileResponse").Element(media2 + "Token");
            try
            {
                XElement body = Post("/onvif/device_service", "<tr2:GetVideoSourceConfigurationOptions xmlns:tr2=\"http://www.onvif.org/ver20/media/wsdl\"><tr2:ProfileToken>" + token +
                    "</tr2:ProfileToken></tr2:GetVideoSourceConfigurationOptions>", OnVifAgentFixture.Password, out status);

                Assert.Equal(HttpStatusCode.OK, status);
                Assert.NotNull(body.Element(media2 + "GetVideoSourceConfigurationOptionsResponse").Element(media2 + "Options"));
            }
            finally
            {
                // The profile is deleted through the Media 2 service even when the asserts fail,
                // so it does not stay in the shared agent.
                Post("/onvif/device_service", "<tr2:DeleteProfile xmlns:tr2=\"http://www.onvif.org/ver20/media/wsdl\"><tr2:Token>" + token + "</tr2:Token></tr2:DeleteProfile>",
                    OnVifAgentFixture.Password, out status);
            }
        }

        /// <summary>
        /// A profile a client made, which holds no video source yet, can't be moved: the move gets the
        /// fault of a profile without source.
        /// </summary>
        [Fact]
        public void AbsoluteMoveOnAProfileWithoutVideoSourceGetsASenderFault()
        {
            // A Media 1 profile with token NoSource and no configurations.
            Post("/onvif/device_service", "<trt:CreateProfile xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\"><trt:Name>NoSource</trt:Name><trt:Token>NoSource</trt:Token></trt:CreateProfile>",
                OnVifAgentFixture.Password, out HttpStatusCode status);
            Assert.Equal(HttpStatusCode.OK, status);
            try
            {
                // A PTZ absolute move to pan 0.5, tilt 0.5 on the profile without a source.
                XElement body = Post("/onvif/device_service", "<tptz:AbsoluteMove xmlns:tptz=\"http://www.onvif.org/ver20/ptz/wsdl\" xmlns:tt=\"http://www.onvif.org/ver10/schema\">" +
                    "<tptz:ProfileToken>NoSource</tptz:ProfileToken><tptz:Position><tt:PanTilt x=\"0.5\" y=\"0.5\"/></tptz:Position></tptz:AbsoluteMove>",
                    OnVifAgentFixture.Password, out status);

                Assert.Equal(HttpStatusCode.BadRequest, status);
                XElement code = body.Element(s_Envelope + "Fault").Element(s_Envelope + "Code");
                // The fault must name the sender as the cause; the subcode is not checked.
                Assert.Equal("soapenv:Sender", (string)code.Element(s_Envelope + "Value"));
            }
            finally
            {
                m_Agent.Run.DeleteProfile("NoSource");
            }
        }

        /// <summary>
        /// The velocity of a continuous move is read in the XML number format, also on a device whose
        /// culture writes numbers with a decimal comma.
        /// </summary>
        [Fact]
        public void ContinuousMoveReadsItsVelocityWithADecimalPointInAnyCulture()
        {
            // The thread's culture is switched to one that writes decimal commas and restored in
            // finally, so that other tests running later on this thread keep their culture.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Parses the request with the PTZ type's own ReadXml, without going through the
                // server.
                Ion.Services.Web.OnVif.Ptz.ContinuousMove move = new Ion.Services.Web.OnVif.Ptz.ContinuousMove();
                using (XmlReader reader = XmlReader.Create(new StringReader("<tptz:ContinuousMove xmlns:tptz=\"http://www.onvif.org/ver20/ptz/wsdl\" xmlns:tt=\"http://www.onvif.org/ver10/schema\">" +
                    "<tptz:ProfileToken>Profile</tptz:ProfileToken><tptz:Velocity><tt:PanTilt x=\"0.5\" y=\"-0.25\"/><tt:Zoom x=\"0.75\"/></tptz:Velocity></tptz:ContinuousMove>")))
                {
                    move.ReadXml(reader);
                }

                // 0.5, -0.25 and 0.75 are exact in binary, so the float comparisons are exact; a
                // culture-dependent parse would fail or give other values.
                Assert.Equal(0.5f, move.Velocity.PanTilt.x);
                Assert.Equal(-0.25f, move.Velocity.PanTilt.y);
                Assert.Equal(0.75f, move.Velocity.Zoom.x);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Each rule and each analytics module of a modify request is updated with its own parameters only.
        /// </summary>
        [Fact]
        public void ModifyRulesAndModulesGiveEachItsOwnParameters()
        {
            // {0} becomes the element name. Item a has type A and p=a, and item b has type B and
            // p=b.
            string items = "<{0} Name=\"a\" Type=\"tt:A\"><tt:Parameters><tt:SimpleItem Name=\"p\" Value=\"a\"/></tt:Parameters></{0}>" +
                "<{0} Name=\"b\" Type=\"tt:B\"><tt:Parameters><tt:SimpleItem Name=\"p\" Value=\"b\"/></tt:Parameters></{0}>";
            string updated;
            m_Agent.Run.SetAnalytics(true);
            try
            {
                // One request modifies the rules and a second modifies the analytics modules, each
                // with the same two items.
                foreach (string[] operation in new[] { new[] { "ModifyRules", "tan:Rule" }, new[] { "ModifyAnalyticsModules", "tan:AnalyticsModule" } })
                {
                    // The inner Format fills in the element name of the items, and the outer one
                    // puts the operation name and the items into the request.
                    Post("/onvif/device_service", string.Format("<tan:{0} xmlns:tan=\"http://www.onvif.org/ver20/analytics/wsdl\" xmlns:tt=\"http://www.onvif.org/ver10/schema\">" +
                        "<tan:ConfigurationToken>Engine</tan:ConfigurationToken>{1}</tan:{0}>", operation[0], string.Format(items, operation[1])), OnVifAgentFixture.Password, out HttpStatusCode status);
                    Assert.Equal(HttpStatusCode.OK, status);
                }
            }
            finally
            {
                // SetAnalytics(false) both removes the manager and returns the Updated values,
                // even when a request fails.
                updated = m_Agent.Run.SetAnalytics(false);
            }
            // Rules A and B, then modules A and B, each hold only their own p. If each item had
            // received both items' parameters, the result would be "a,b a,b a,b a,b".
            Assert.Equal("a b a b", updated);
        }

        /// <summary>
        /// Posts a SOAP 1.2 envelope holding the body element (with a WS-Security UsernameToken made from the
        /// password when one is given) and its action, and returns the answer's Body element.
        /// </summary>
        private XElement Post(string path, string bodyElement, string password, out HttpStatusCode status)
        {
            // The SOAP action of the body element, as clients give it in the content type.
            XElement element = XElement.Parse(bodyElement);
            // For example, the device service namespace followed by /GetDeviceInformation.
            string action = element.Name.NamespaceName + "/" + element.Name.LocalName;
            // Stays empty when no password is given, which leaves the envelope without a Header.
            string header = string.Empty;
            if (password != null)
            {
                // A Guid supplies 16 random bytes for the nonce.
                byte[] nonce = Guid.NewGuid().ToByteArray();
                // The creation time in UTC with milliseconds. The server sees it as text, and the
                // digest must hash the same text.
                string created = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                byte[] created8 = Encoding.UTF8.GetBytes(created);
                byte[] password8 = Encoding.UTF8.GetBytes(password);
                byte[] digested;
                using (SHA1 sha1 = SHA1.Create())
                {
                    // The WS-Security UsernameToken PasswordDigest is Base64(SHA-1(nonce, then
                    // created, then password)), with created and password taken as UTF-8 bytes.
                    digested = sha1.ComputeHash(nonce.Concat(created8).Concat(password8).ToArray());
                }
                // The header sends the digest together with the raw nonce in Base64 and the
                // created text, so the server can rebuild the hash.
                header = "<s:Header><wsse:Security xmlns:wsse=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd\" " +
                    "xmlns:wsu=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\"><wsse:UsernameToken>" +
                    "<wsse:Username>" + OnVifAgentFixture.UserName + "</wsse:Username>" +
                    "<wsse:Password Type=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest\">" + Convert.ToBase64String(digested) + "</wsse:Password>" +
                    "<wsse:Nonce EncodingType=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary\">" + Convert.ToBase64String(nonce) + "</wsse:Nonce>" +
                    "<wsu:Created>" + created + "</wsu:Created></wsse:UsernameToken></wsse:Security></s:Header>";
            }
            // A SOAP 1.2 envelope with the optional header followed by the caller's body element
            // as given.
            string envelope = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\">" +
                header + "<s:Body>" + bodyElement + "</s:Body></s:Envelope>";

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + m_Agent.HttpPort + path);
            request.Method = "POST";
            // SOAP 1.2 passes the action as a parameter of the content type, not as a SOAPAction
            // header.
            request.ContentType = "application/soap+xml; charset=utf-8; action=\"" + action + "\"";
            // A request waits up to 30 s; longer server waits, such as a pull, have to stay below
            // this.
            request.Timeout = 30000;
            byte[] content = Encoding.UTF8.GetBytes(envelope);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(content, 0, content.Length);
            }

            HttpWebResponse response;
            try
            {
                // Error statuses such as 400 throw a WebException that carries the response.
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                // The error response is kept so that tests can read the fault and the status. A
                // WebException with no response, such as a timeout or a refused connection,
                // propagates.
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                status = response.StatusCode;
                string text = reader.ReadToEnd();
                // Throws XmlException when the answer is not XML.
                XElement root = XElement.Parse(text);
                // An envelope yields its Body, or null if it has none. Any other root is wrapped
                // in a new Body element so that callers can use the same Element lookups.
                return root.Name == s_Envelope + "Envelope" ? root.Element(s_Envelope + "Body") : new XElement(s_Envelope + "Body", root);
            }
        }
    }
}
