/*
 * Starts one agent in its own application domain with system, port and web service providers, then
 * drives its web server over raw TCP as a client would: HTTP requests with MD5 digest
 * authentication, WebSocket event and firmware update channels, and the FTP server the agent
 * starts. AgentFixture builds a throwaway folder tree, launches AgentRun inside the new domain and
 * waits until the HTTP port accepts connections; every test then reuses that one agent. AgentRun
 * runs in the agent's domain and reaches across to publish events, add users and register
 * components on the tests' behalf. The private helpers of WebServerTests get a 401 challenge
 * first, answer it with a digest on the same connection, and read responses by Content-Length or
 * as WebSocket frames, so each exchange depends on the previous one having been read to its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using FtpServer.Tests;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Http.Authentication;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Xunit;

// The tests share one agent (service manager, event manager, data folder).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Services.Web.Tests
{
    /// <summary>
    /// The agent started once as the loader starts it, with SystemServicesProvider,
    /// PortServicesProviders and WebServicesProvider listed in its configuration, the shipped board
    /// layout (two relays among its I/O), its web server on a free port of this machine (-http, -http.internal for
    /// its watchdog channel), and a user added to its access control service.
    /// A file left in the common store stands for an earlier session's: the board start deletes it.
    /// </summary>
    public class AgentFixture : IDisposable
    {
        /// <summary>
        /// The two users get the roles User and Poweruser in the constructor; both share Password.
        /// </summary>
        public const string UserName = "webuser1";
        public const string PowerUserName = "webpower1";
        public const string Password = "Sunny-Day42";
        /// <summary>
        /// Written to www/index.html and expected verbatim as the body of GET /index.html.
        /// </summary>
        public const string PageText = "<html><body>ion web root</body></html>";

        private readonly string m_Root;
        private readonly string m_CurrentDirectory;
        private readonly AppDomain m_Domain;
        /// <summary>
        /// Written before the agent starts; WaitForBoardStartCleanup reports whether the agent's
        /// board start has deleted it.
        /// </summary>
        private readonly string m_EarlierSessionFile;

        public AgentFixture()
        {
            // A fresh GUID-named root under the temp folder keeps each run's data apart; Dispose
            // deletes the whole tree.
            m_Root = Path.Combine(Path.GetTempPath(), "ion-web-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(m_Root, "ionapp", "bin");
            string configuration = Path.Combine(m_Root, "ionapp", "configuration");
            Directory.CreateDirectory(Path.Combine(bin, "www"));
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(m_Root, "iondata"));
            Directory.CreateDirectory(Path.Combine(m_Root, "ionprod"));
            // The common store folder is named by the GUID form of Constants.CommonStoreId, under
            // iondata/applicationdata.
            string commonStore = Path.Combine(m_Root, "iondata", "applicationdata", new Guid(Constants.CommonStoreId).ToString());
            Directory.CreateDirectory(commonStore);
            m_EarlierSessionFile = Path.Combine(commonStore, "earlier-session.tmp");
            File.WriteAllText(m_EarlierSessionFile, "earlier session");
            // Logging goes only to the console at Error level, and the three service providers
            // listed here are the ones the agent loads.
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Error\" /></system.diagnostics><networking apply=\"false\" />" +
                "<service.providers>" +
                "<service.provider name=\"SystemServicesProvider\" type=\"Ion.Services.Core.ServiceProvider, Ion.Services.Core\" />" +
                "<service.provider name=\"PortServicesProviders\" type=\"Ion.Services.Ports.ServiceProvider, Ion.Services.Ports\" />" +
                "<service.provider name=\"WebServicesProvider\" type=\"Ion.Services.Web.ServiceProvider, Ion.Services.Web\" />" +
                "</service.providers></configuration>");
            // The board layout must sit in the configuration folder beside Ion.Framework.config;
            // it is copied from the test output folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BoardInfo.IonServer.1.0.0.0.config"), Path.Combine(configuration, "BoardInfo.IonServer.1.0.0.0.config"));
            // Every file of the test output, assemblies included, goes into bin, which becomes the
            // new domain's ApplicationBase, so the agent loads its services from there.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }
            File.WriteAllText(Path.Combine(bin, "www", "index.html"), PageText);

            // The port is probed free first; the agent then binds it through the -http argument.
            HttpPort = FreePort();
            m_CurrentDirectory = Directory.GetCurrentDirectory();
            // A separate domain is created so the agent can be unloaded as a whole in Dispose.
            m_Domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            // AgentRun derives from MarshalByRefObject, so Run is a proxy and every call on it
            // runs inside the agent's domain.
            Run = (AgentRun)m_Domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
            // The internal channel gets a second free port of its own; Start returns false if
            // System/OnAgentStarted does not fire within 60 s, failing the fixture.
            Assert.True(Run.Start(new[] { "-http", HttpPort.ToString(), "-http.internal", FreePort().ToString() }), "System/OnAgentStarted was not fired");
            // Users are added only after the agent started, since AddUser looks up the access
            // control service in the running service manager.
            Assert.True(Run.AddUser(UserName, Password, "User") && Run.AddUser(PowerUserName, Password, "Poweruser"), "the users were not added");
            // Start can return before the web server listens, so its port is polled here.
            Assert.True(WaitForListener(HttpPort), "the web server does not listen on its port");
        }

        public AgentRun Run { get; private set; }

        public int HttpPort { get; private set; }

        /// <summary>
        /// The port of the web service's FTP server, as shipped.
        /// </summary>
        public const int FtpPort = 21;

        /// <summary>
        /// Waits until the board start has emptied the common store of the earlier session's file.
        /// </summary>
        public bool WaitForBoardStartCleanup()
        {
            // Polls every 500 ms for up to 120 tries, about 60 s.
            for (int i = 0; i < 120 && File.Exists(m_EarlierSessionFile); i++)
            {
                Thread.Sleep(500);
            }
            // Checked again after the loop so that a deletion during the last sleep still counts.
            return !File.Exists(m_EarlierSessionFile);
        }

        public void Dispose()
        {
            // Stop runs in try so that unloading, restoring the directory and deleting the tree
            // happen even when stopping throws.
            try
            {
                Run.Stop();
            }
            finally
            {
                AppDomain.Unload(m_Domain);
                // Restores the working directory saved before the agent domain was created.
                Directory.SetCurrentDirectory(m_CurrentDirectory);
                Directory.Delete(m_Root, true);
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port; the listener is stopped at once
            // so the agent can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static bool WaitForListener(int port)
        {
            // Up to 60 connection attempts 500 ms apart, about 30 s; the first accepted connection
            // returns true and is closed by the using block.
            for (int i = 0; i < 60; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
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
    public class AgentRun : MarshalByRefObject, ILoader
    {
        /// <summary>
        /// Set from the System/OnAgentStarted subscriber; Start waits on it.
        /// </summary>
        private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
        private Thread m_Launch;

        /// <summary>
        /// The minimal IAccessControlUser the access control service takes in AddUser.
        /// </summary>
        private class NewUser : IAccessControlUser
        {
            public string Name { get; set; }
            public string Password { get; set; }
            public List<string> Roles { get; set; }
        }

        public bool Start(string[] args)
        {
            // The subscriber is registered before the agent is launched, so a
            // System/OnAgentStarted fired early is not missed.
            EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
            // Launch runs on a thread of its own and keeps it until IonAgent.Stop is called, so
            // Start can return once the start event fires.
            m_Launch = new Thread(() => IonAgent.Launch(args, this, false));
            m_Launch.Start();
            // True only if the start event came within 60 s.
            return m_Started.WaitOne(60000);
        }

        public bool Stop()
        {
            IonAgent.Stop();
            // True if the launch thread ended within 60 s of IonAgent.Stop.
            return m_Launch.Join(60000);
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Adds a user through the access control service, as the security service does.
        /// </summary>
        public bool AddUser(string name, string password, string role)
        {
            // The cast needs the registered AccessControlService type; the name lookup works only
            // after the agent has registered its services.
            AccessControlService accessControl = (AccessControlService)ServiceManager.GetInstance().GetService("AccessControlService");
            // Each user gets exactly one role, and the service's own result is returned.
            return accessControl.AddUsers(new List<IAccessControlUser> { new NewUser { Name = name, Password = password, Roles = new List<string> { role } } });
        }

        /// <summary>
        /// Publishes the event a storage cleaning raises.
        /// </summary>
        public void PublishCleanStorage(string drive)
        {
            // The arguments carry drive and success; the web socket test expects them as the
            // attributes drive='D1' and success='True'.
            EventManagerArgs args = new EventManagerArgs("system");
            args["drive"] = drive;
            args["success"] = true;
            EventManager.GetInstance().Fire("system", "System/CleanStorage", args);
        }

        /// <summary>
        /// Publishes the event the command console's 'event system=memory:value' raises.
        /// </summary>
        public void PublishLowMemory(int value)
        {
            EventManagerArgs args = new EventManagerArgs("system");
            args["value"] = value;
            // QueryEventsSendsTheRecordedEvents expects value to come back as an argument of the
            // recorded System/OnLowMemory event.
            EventManager.GetInstance().Fire("System", "System/OnLowMemory", args);
        }

        /// <summary>
        /// Registers the attributes of a sensor component, as a board does when a sensor appears.
        /// </summary>
        public void AddSensor(string name)
        {
            // The sensor is kept so that RemoveSensor unregisters the same object; a later
            // AddSensor replaces it.
            m_Sensor = new Sensor(name);
            ServiceManager.GetInstance().RegisterComponentAttributes(m_Sensor);
        }

        /// <summary>
        /// Unregisters the sensor's attributes, as a board does when the sensor goes away.
        /// </summary>
        public void RemoveSensor()
        {
            // Unregisters the sensor of the last AddSensor call.
            ServiceManager.GetInstance().UnregisterComponentAttributes(m_Sensor);
        }

        private Sensor m_Sensor;

        private class Sensor : Ion.Framework.Service.ApiObject
        {
            public Sensor(string name) : base(0, name, false)
            {
                // Registers the Reading property, which the Property attribute below publishes as
                // a component attribute.
                AddPropertyRegInfo("Reading");
            }

            /// <summary>
            /// Readable by the User role under the system HTTP service; the reading is always 21.
            /// </summary>
            [Property(ComponentAttributeName = "#.reading", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService")]
            public int Reading { get { return 21; } }
        }
    }

    /// <summary>
    /// The web server of the agent, as its clients reach it on 127.0.0.1.
    /// </summary>
    public class WebServerTests : IClassFixture<AgentFixture>
    {
        private readonly AgentFixture m_Agent;

        public WebServerTests(AgentFixture agent)
        {
            m_Agent = agent;
        }

        [Fact]
        public void IonApiRefusesARequestWithoutCredentialsAndAnswersAUsersDigest()
        {
            const string target = "/services/system.ion?sel=healthstatus";
            using (TcpClient client = new TcpClient("127.0.0.1", m_Agent.HttpPort))
            {
                NetworkStream stream = client.GetStream();
                // The first request goes without Authorization; its 401 carries the digest
                // challenge the next request answers on the same connection.
                string refused = Exchange(stream, "GET " + target + " HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");
                Assert.StartsWith("HTTP/1.1 401", refused);

                // The nonce and opaque of the first 401 are reused, and the connection stays open
                // across all three exchanges.
                string accepted = Exchange(stream, "GET " + target + " HTTP/1.1\r\nHost: 127.0.0.1\r\nAuthorization: " +
                    Authorization(refused, "GET", target, AgentFixture.UserName, AgentFixture.Password) + "\r\n\r\n");
                Assert.StartsWith("HTTP/1.1 200", accepted);
                Assert.Contains("<ionrsp stat=\"ok\"", accepted);
                Assert.Contains("<system.ion>", accepted);
                Assert.Contains("<healthstatus>", accepted);

                // The same challenge answered with a wrong password must be refused again with
                // 401.
                string wrong = Exchange(stream, "GET " + target + " HTTP/1.1\r\nHost: 127.0.0.1\r\nAuthorization: " +
                    Authorization(refused, "GET", target, AgentFixture.UserName, "Wrong-Pass42") + "\r\n\r\n");
                Assert.StartsWith("HTTP/1.1 401", wrong);
            }
        }

        [Fact]
        public void IonApiAsksForCredentialsOfAServiceRequestCarryingTheRtspTunnelTypes()
        {
            // Only the media service's RTSP tunnel goes without HTTP authentication.
            using (TcpClient client = new TcpClient("127.0.0.1", m_Agent.HttpPort))
            {
                // The 30 s receive timeout keeps a missing answer from blocking the test forever.
                client.ReceiveTimeout = 30000;
                NetworkStream stream = client.GetStream();
                // Both the Accept form on a GET and the Content-Type form on a POST must still be
                // challenged with 401.
                Assert.StartsWith("HTTP/1.1 401", Exchange(stream, "GET /services/system.ion?sel=healthstatus HTTP/1.1\r\nHost: 127.0.0.1\r\n" +
                    "Accept: application/x-rtsp-tunnelled\r\n\r\n"));
                Assert.StartsWith("HTTP/1.1 401", Exchange(stream, "POST /services/system.ion?sel=healthstatus HTTP/1.1\r\nHost: 127.0.0.1\r\n" +
                    "Content-Type: application/x-rtsp-tunnelled\r\nContent-Length: 0\r\n\r\n"));
            }
        }

        [Fact]
        public void IonApiAppliesTheUsersRoleAndRefusesAnUnknownTarget()
        {
            // The current user target reports the digest user's name and its User role.
            Assert.Contains("<user name='" + AgentFixture.UserName + "' role='User'/>", GetAsUser("/services/security.ion?sel=currentuser"));

            // The user list is for administrators; an unknown target is a bad query string.
            string users = GetAsUser("/services/security.ion?sel=users");
            // The refusal is an err element inside the answer, not an HTTP 401, and no user
            // entries may leak into it.
            Assert.Contains("<err code=\"401\"", users);
            Assert.DoesNotContain("<user ", users);
            // An unknown sel target answers with err code 400.
            Assert.Contains("<err code=\"400\"", GetAsUser("/services/security.ion?sel=nosuchtarget"));
        }

        [Fact]
        public void IonApiSetsARelayByItsNumberedNameAndReadsItBack()
        {
            // The relay stands in the registry with its board (outputrelay_1:0); clients name it without.
            string set = GetAsUser("/services/io.ion?action=setparams", AgentFixture.PowerUserName,
                "<ion><setparams><component name='outputrelay_1'><attributes><attribute name='state'>closed</attribute></attributes></component></setparams></ion>");
            // The setparams answer echoes the new state; the paramlist read must then give closed
            // as well.
            Assert.Contains("<attribute name='state' readonly='False'>closed</attribute>", set);
            Assert.Contains("<attribute name='state' readonly='False'>closed</attribute>", GetAsUser("/services/io.ion?sel=paramlist&params=outputrelay_1.state", AgentFixture.PowerUserName));
            // The serial port's UART is absent here: its attribute answers unknown, as its read does.
            Assert.Matches("<attribute name=.baudrate. stat=.unknown.", GetAsUser("/services/io.ion?action=setparams", AgentFixture.PowerUserName,
                "<ion><setparams><component name='serialport_1'><attributes><attribute name='baudrate'>9600</attribute></attributes></component></setparams></ion>"));
        }

        [Fact]
        public void IonApiRefusesAValueOutsideTheAttributesPossibleValues()
        {
            // The web server checks its authentication mode under its type name (its ToString()).
            string set = GetAsUser("/services/system.ion?action=setparams", AgentFixture.UserName,
                "<ion><setparams><component name='webserver'><attributes><attribute name='authenticationmode'>Basic</attribute></attributes></component></setparams></ion>");
            // Basic is refused as invalid, and a read afterwards still gives Digest, so the
            // refused value was not applied.
            Assert.Matches("<attribute name=.authenticationmode. stat=.invalid.>", set);
            Assert.Matches(">Digest</attribute>", GetAsUser("/services/system.ion?sel=paramlist&params=webserver.authenticationmode"));
        }

        [Fact]
        public void FileUnderTheWebRootIsServed()
        {
            using (TcpClient client = new TcpClient("127.0.0.1", m_Agent.HttpPort))
            {
                NetworkStream stream = client.GetStream();
                string answer = Exchange(stream, "GET /index.html HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");
                // The web root may answer with or without a challenge; either way the second step
                // must end with 200.
                if (answer.StartsWith("HTTP/1.1 401", StringComparison.Ordinal))
                {
                    answer = Exchange(stream, "GET /index.html HTTP/1.1\r\nHost: 127.0.0.1\r\nAuthorization: " +
                        Authorization(answer, "GET", "/index.html", AgentFixture.UserName, AgentFixture.Password) + "\r\n\r\n");
                }
                Assert.StartsWith("HTTP/1.1 200", answer);
                // The page must be the whole body, right after the empty line of the head.
                Assert.EndsWith("\r\n\r\n" + AgentFixture.PageText, answer);
            }
        }

        [Fact]
        public void FileInAFolderNamedLikeTheJoystickAsksForCredentials()
        {
            // Only the joystick files themselves go without authentication.
            using (TcpClient client = new TcpClient("127.0.0.1", m_Agent.HttpPort))
            {
                NetworkStream stream = client.GetStream();
                // The joystick file itself is not in the web root, so it gets 404 without a
                // challenge; a file under a folder of the same name gets 401.
                Assert.StartsWith("HTTP/1.1 404", Exchange(stream, "GET /html5/joystick.js HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n"));
                Assert.StartsWith("HTTP/1.1 401", Exchange(stream, "GET /html5/joystick.js.d/settings.html HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n"));
            }
        }

        [Fact]
        public void WebSocketOnTheSystemServiceReceivesAnEventTheAgentPublishes()
        {
            using (TcpClient client = new TcpClient("127.0.0.1", m_Agent.HttpPort))
            {
                // OpenEvents leaves a 1 s receive timeout, so each ReadTextFrame below throws
                // IOException after a second of silence.
                NetworkStream stream = OpenEvents(client, "cleanstorage:*=on");
                DateTime end = DateTime.UtcNow.AddSeconds(30);
                string received = string.Empty;
                // Publishing again on each round covers the time before the subscription is
                // active; the loop ends on the cleanstorage event or after 30 s.
                while (DateTime.UtcNow < end && !received.Contains("type='cleanstorage'"))
                {
                    m_Agent.Run.PublishCleanStorage("D1");
                    try
                    {
                        received += ReadTextFrame(stream);
                    }
                    catch (IOException)
                    {
                        // Nothing within the second: publish again.
                    }
                }

                // The ok answer to the events message and the event itself must both have arrived.
                Assert.Contains("<ionrsp stat='ok'", received);
                Assert.Contains("<cleanstorage drive='D1' success='True'>", received);
            }
        }

        [Fact]
        public void SubscribedConfigurationChangeArrivesOnce()
        {
            using (TcpClient client = new TcpClient("127.0.0.1", m_Agent.HttpPort))
            {
                NetworkStream stream = OpenEvents(client, "configurationchange:*=on");
                // The change is made through the configuration service as admin while the socket
                // is subscribed to configurationchange.
                Assert.Contains("<setparams>", Ask("POST", "/services/configuration.ion?action=setparams", "admin", "admin",
                    "<ionreq><setparams><component name=\"system\"><attributes><attribute name=\"streamingmtu\">1300</attribute></attributes></component></setparams></ionreq>"));

                // The change goes out a second after it is set; a second copy would follow within milliseconds.
                string received = string.Empty;
                DateTime end = DateTime.UtcNow.AddSeconds(20);
                // Reads until the deadline; timeouts of one second are swallowed so the loop keeps
                // listening.
                while (DateTime.UtcNow < end)
                {
                    try
                    {
                        received += ReadTextFrame(stream);
                    }
                    catch (IOException)
                    {
                    }
                    // Once the parameter is seen, the deadline is moved to 3 s from now, but never
                    // later than it was; seen at 2 s, the test listens until 5 s instead of 20 s.
                    if (received.Contains("<param>system.streamingmtu</param>") && end > DateTime.UtcNow.AddSeconds(3))
                    {
                        end = DateTime.UtcNow.AddSeconds(3);
                    }
                }

                // Exactly one occurrence in everything read means the change arrived once.
                Assert.Single(Regex.Matches(received, "<param>system.streamingmtu</param>"));
            }
        }

        [Fact]
        public void RemovedComponentIsReportedAsRemoved()
        {
            using (TcpClient client = new TcpClient("127.0.0.1", m_Agent.HttpPort))
            {
                NetworkStream stream = OpenEvents(client, "componentschange:*=on");
                DateTime end = DateTime.UtcNow.AddSeconds(30);
                string received = string.Empty;
                // Stops on removed or updated, so an updated report ends the loop and then fails
                // the assertion below.
                while (DateTime.UtcNow < end && !Regex.IsMatch(received, "<components status='(removed|updated)'>websensor_1"))
                {
                    // Adding and removing again on each round covers the time before the
                    // subscription is active.
                    m_Agent.Run.AddSensor("websensor_1");
                    m_Agent.Run.RemoveSensor();
                    try
                    {
                        received += ReadTextFrame(stream);
                    }
                    catch (IOException)
                    {
                        // Nothing within the second: add and remove it again.
                    }
                }

                Assert.Contains("<components status='removed'>websensor_1", received);
            }
        }

        [Fact]
        public void QueryEventsSendsTheRecordedEvents()
        {
            // The shipped topic filters record System/OnLowMemory; the recorder stores it from its own thread.
            m_Agent.Run.PublishLowMemory(7);
            string answer = string.Empty;
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while (DateTime.UtcNow < end && !answer.Contains("topic=\"System/OnLowMemory\""))
            {
                Thread.Sleep(200);
                answer = GetAsUser("/services/system.ion?sel=queryevents&topic=System/OnLowMemory");
            }

            Assert.Contains("<ionrsp stat=\"ok\"", answer);
            // The value 7 published above must come back as the event's value argument.
            Assert.Contains("<argument name=\"value\">7</argument>", answer);
        }

        [Fact]
        public void FtpServerStartedByTheAgentServesItsUsersAfterTheBoardStart()
        {
            // The FTP server is checked only after the board start has cleaned the common store,
            // so the stored clip is not removed by that cleanup.
            Assert.True(m_Agent.WaitForBoardStartCleanup(), "the board start did not clean the common store");
            Assert.True(AgentFixture.WaitForListener(AgentFixture.FtpPort), "the FTP server does not listen on its port");

            using (FtpControl control = new FtpControl(AgentFixture.FtpPort))
            {
                // FTP codes: 220 greeting, 331 user accepted and password needed, 530 login
                // refused, 230 logged in, 200 command done.
                Assert.Equal(220, control.ReadCode());
                Assert.Equal(331, control.Send("USER " + AgentFixture.UserName));
                Assert.Equal(530, control.Send("PASS Wrong-Pass42"));
                Assert.Equal(331, control.Send("USER " + AgentFixture.UserName));
                Assert.Equal(230, control.Send("PASS " + AgentFixture.Password));
                Assert.Equal(200, control.Send("TYPE I"));

                byte[] clip = Encoding.ASCII.GetBytes("clip recorded elsewhere");
                control.Store("STOR clip1.asf", clip);
                Assert.Contains("clip1.asf", Encoding.ASCII.GetString(control.Receive("LIST")));
                // The bytes retrieved must equal the stored bytes exactly, which needs the binary
                // type set by TYPE I.
                Assert.Equal(clip, control.Receive("RETR clip1.asf"));
            }
        }

        [Fact]
        public void SecondFirmwareUpdateWebSocketIsRefusedWhileOneIsOpen()
        {
            // The firmware update channel is opened by a user with the System role added here.
            Assert.True(m_Agent.Run.AddUser("websystem1", AgentFixture.Password, "System"), "the system user was not added");
            using (TcpClient first = new TcpClient("127.0.0.1", m_Agent.HttpPort))
            {
                // The first update channel stays open while the second one is tried.
                OpenFirmwareUpdate(first, "websystem1");
                using (TcpClient second = new TcpClient("127.0.0.1", m_Agent.HttpPort))
                {
                    NetworkStream stream = OpenFirmwareUpdate(second, "websystem1");
                    second.ReceiveTimeout = 5000;
                    // The second channel is upgraded, then refused with an error text frame within
                    // 5 s.
                    Assert.Equal("!E_ALREADY_IN_PROGRESS", ReadTextFrame(stream));
                }
            }

            // Once the first connection has closed, an update can be opened again.
            bool opened = false;
            // The server may still count the first channel as open for a while; up to 20 tries are
            // made, 500 ms apart after each refusal.
            for (int i = 0; i < 20 && !opened; i++)
            {
                using (TcpClient again = new TcpClient("127.0.0.1", m_Agent.HttpPort))
                {
                    NetworkStream stream = OpenFirmwareUpdate(again, "websystem1");
                    again.ReceiveTimeout = 1000;
                    try
                    {
                        // A refusal frame means the first update is still counted; no frame within
                        // 1 s throws IOException, which counts as the channel opened.
                        Assert.Equal("!E_ALREADY_IN_PROGRESS", ReadTextFrame(stream));
                        Thread.Sleep(500);
                    }
                    catch (IOException)
                    {
                        opened = true;
                    }
                }
            }
            Assert.True(opened, "a firmware update could not be opened after the first one closed");
        }

        /// <summary>
        /// Answers the challenge of the target with the user's digest and gives the response; a
        /// body is posted as XML.
        /// </summary>
        private string GetAsUser(string target, string user = AgentFixture.UserName, string body = null)
        {
            // A body turns the request into a POST; without one it is a GET.
            return Ask(body == null ? "GET" : "POST", target, user, AgentFixture.Password, body);
        }

        /// <summary>
        /// Sends the request with the user's digest (and an XML body when given) and gives the response.
        /// </summary>
        private string Ask(string method, string target, string user, string password, string body)
        {
            // Content-Length counts UTF-8 bytes, not characters, so a body outside ASCII is still
            // framed right.
            string content = body == null ? string.Empty : "Content-Type: text/xml\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\n";
            using (TcpClient client = new TcpClient("127.0.0.1", m_Agent.HttpPort))
            {
                NetworkStream stream = client.GetStream();
                // The challenge is always fetched with a GET, also for a POST; the digest below is
                // computed with the real method.
                string refused = Exchange(stream, "GET " + target + " HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");
                // The body follows the empty line of the head directly, on the same connection as
                // the challenge.
                return Exchange(stream, method + " " + target + " HTTP/1.1\r\nHost: 127.0.0.1\r\n" + content + "Authorization: " +
                    Authorization(refused, method, target, user, password) + "\r\n\r\n" + body);
            }
        }

        /// <summary>
        /// Opens the system service's event WebSocket for the subscription as the user and sends the
        /// client's first message, on which the service starts sending the events.
        /// </summary>
        private static NetworkStream OpenEvents(TcpClient client, string subscription)
        {
            string target = "/services/system.ion?sel=events&subs1=" + subscription;
            NetworkStream stream = client.GetStream();
            string upgrade = "GET " + target + " HTTP/1.1\r\nHost: 127.0.0.1\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n" +
                "Sec-WebSocket-Key: dGhlIHNhbXBsZSBub25jZQ==\r\nSec-WebSocket-Version: 13\r\n";
            // The first upgrade request carries no Authorization and must be refused with a
            // challenge.
            string refused = Exchange(stream, upgrade + "\r\n");
            Assert.StartsWith("HTTP/1.1 401", refused);

            byte[] request = Encoding.ASCII.GetBytes(upgrade + "Authorization: " +
                Authorization(refused, "GET", target, AgentFixture.UserName, AgentFixture.Password) + "\r\n\r\n");
            stream.Write(request, 0, request.Length);
            string head = ReadHead(stream);
            Assert.StartsWith("HTTP/1.1 101", head);
            // The server must answer with the RFC 6455 accept value derived from the fixed key
            // sent above.
            Assert.Contains("Sec-WebSocket-Accept: s3pPLMBiTxaQ9kYGzzhZRbK+xOo=", head);

            // The service starts sending events only after this first client message.
            WriteTextFrame(stream, "events");
            // Set after the handshake so the reads above wait without a timeout and later frame
            // reads give up after 1 s.
            client.ReceiveTimeout = 1000;
            return stream;
        }

        /// <summary>
        /// Opens the system service's firmware update WebSocket as the user.
        /// </summary>
        private static NetworkStream OpenFirmwareUpdate(TcpClient client, string user)
        {
            const string target = "/services/system.ion?action=updatefirmware";
            NetworkStream stream = client.GetStream();
            string upgrade = "GET " + target + " HTTP/1.1\r\nHost: 127.0.0.1\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n" +
                "Sec-WebSocket-Key: dGhlIHNhbXBsZSBub25jZQ==\r\nSec-WebSocket-Version: 13\r\n";
            // The challenge response is not checked here, but Authorization asserts that it
            // carries a digest challenge.
            string refused = Exchange(stream, upgrade + "\r\n");
            byte[] request = Encoding.ASCII.GetBytes(upgrade + "Authorization: " +
                Authorization(refused, "GET", target, user, AgentFixture.Password) + "\r\n\r\n");
            stream.Write(request, 0, request.Length);
            Assert.StartsWith("HTTP/1.1 101", ReadHead(stream));
            return stream;
        }

        /// <summary>
        /// The Authorization header answering the MD5 digest challenge of a 401 response
        /// (RFC 2617, qop=auth).
        /// </summary>
        private static string Authorization(string refused, string method, string uri, string user, string password)
        {
            // The header must list realm, nonce, opaque, qop and algorithm in exactly this order;
            // any other form fails the assertion with the response as its message.
            Match challenge = Regex.Match(refused, "WWW-Authenticate: Digest realm=\"([^\"]*)\", nonce=\"([^\"]*)\", opaque=\"([^\"]*)\", qop=\"auth\", algorithm=MD5");
            Assert.True(challenge.Success, refused);
            string realm = challenge.Groups[1].Value;
            string nonce = challenge.Groups[2].Value;
            // A fixed nonce count and client nonce are used, so every request answers its
            // challenge as the first use of that nonce.
            string response = DigestAuthentication.Encrypt(realm, user, password, method, uri, "auth", nonce, "00000001", "0a4f113b");
            // The opaque value of the challenge is sent back unchanged, as the digest scheme
            // requires.
            return "Digest username=\"" + user + "\", realm=\"" + realm + "\", nonce=\"" + nonce + "\", uri=\"" + uri + "\", algorithm=MD5, " +
                "qop=auth, nc=00000001, cnonce=\"0a4f113b\", response=\"" + response + "\", opaque=\"" + challenge.Groups[3].Value + "\"";
        }

        /// <summary>
        /// Sends a request and reads the response, whose body has a Content-Length.
        /// </summary>
        private static string Exchange(NetworkStream stream, string request)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(request);
            stream.Write(bytes, 0, bytes.Length);

            string head = ReadHead(stream);
            // Without a Content-Length header the response is taken as having no body.
            Match length = Regex.Match(head, "Content-Length: (\\d+)", RegexOptions.IgnoreCase);
            int count = length.Success ? int.Parse(length.Groups[1].Value) : 0;
            // The body must be read to its end so the next exchange on the same connection starts
            // at the next head.
            byte[] body = ReadExactly(stream, count);
            return head + Encoding.UTF8.GetString(body);
        }

        /// <summary>
        /// The head of a response, up to and with its empty line.
        /// </summary>
        private static string ReadHead(NetworkStream stream)
        {
            StringBuilder head = new StringBuilder();
            // Reads one byte at a time so nothing past the empty line is consumed, leaving the
            // body or frames in the stream.
            while (!head.ToString().EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    throw new IOException("The connection ended within a response head.");
                }
                // Each byte becomes one character, which keeps ASCII header text as it is.
                head.Append((char)b);
            }
            return head.ToString();
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                // A read may give fewer bytes than asked, so it loops until count bytes are in; a
                // count of zero reads nothing.
                int n = stream.Read(buffer, read, count - read);
                // A closed connection ends the read with an IOException rather than a short
                // buffer; a receive timeout surfaces as IOException too.
                if (n <= 0)
                {
                    throw new IOException("The connection ended within a body.");
                }
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Sends a masked text frame, as a client must (RFC 6455).
        /// </summary>
        private static void WriteTextFrame(NetworkStream stream, string text)
        {
            byte[] payload = Encoding.UTF8.GetBytes(text);
            byte[] mask = { 0x12, 0x34, 0x56, 0x78 };
            byte[] frame = new byte[6 + payload.Length];
            // FIN bit with the text opcode, a single unfragmented text frame.
            frame[0] = 0x81;
            // The mask bit with a 7-bit length, so the payload must be at most 125 bytes; the
            // events message is 6.
            frame[1] = (byte)(0x80 | payload.Length);
            Buffer.BlockCopy(mask, 0, frame, 2, 4);
            for (int i = 0; i < payload.Length; i++)
            {
                // Each payload byte is XORed with the mask byte at its position modulo 4.
                frame[6 + i] = (byte)(payload[i] ^ mask[i % 4]);
            }
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Reads one unmasked frame of the server and gives its payload as text.
        /// </summary>
        private static string ReadTextFrame(NetworkStream stream)
        {
            byte[] header = ReadExactly(stream, 2);
            // The low 7 bits give the length; 126 and 127 mean a 16-bit or 64-bit length follows,
            // in network byte order.
            long length = header[1] & 0x7f;
            if (length == 126)
            {
                byte[] extended = ReadExactly(stream, 2);
                // For example, 0x01 0x2C gives 256 + 44 = 300 bytes.
                length = (extended[0] << 8) | extended[1];
            }
            else if (length == 127)
            {
                byte[] extended = ReadExactly(stream, 8);
                length = 0;
                for (int i = 0; i < 8; i++)
                {
                    // Shifts in the eight bytes from the most significant down.
                    length = (length << 8) | extended[i];
                }
            }
            // The opcode and mask bit are not checked, so the payload of any server frame is
            // returned as text.
            return Encoding.UTF8.GetString(ReadExactly(stream, (int)length));
        }
    }
}
