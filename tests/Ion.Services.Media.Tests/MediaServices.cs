using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Ion.Agent;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Xunit;

// The tests share the singletons (service manager, event manager) and the data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Services.Media.Tests
{
    /// <summary>
    /// The agent started as the loader starts it, in a domain based on the bin folder of a
    /// temporary root: Ion.Framework.config lists SystemServicesProvider, PortServicesProviders
    /// and MediaServicesProviders, the board's layout is the shipped one (a video input with its
    /// encoders, audio input and output, a video output, two input pins), a recording drive is
    /// mounted (a folder bind-mounted onto itself, as an SD card is mounted), and the RTSP server
    /// takes a free port of this machine through the -rtsp start argument. The product enables
    /// JPEG upload and the look encoder's services. The native core announces the board, which
    /// starts the media services.
    /// </summary>
    public sealed class MediaServices : IDisposable
    {
        /// <summary>
        /// The layout of the stand-in board that the agent ships with.
        /// </summary>
        public const string Layout = "BoardInfo.IonServer.1.0.0.0.config";

        public const string Operator = "operator1";
        public const string OperatorPassword = "Sunny-Day42";

        private readonly string m_Root;
        private readonly AppDomain m_Domain;
        private readonly string m_CurrentDirectory = Directory.GetCurrentDirectory();

        public MediaServices()
        {
            m_Root = Path.Combine(Path.GetTempPath(), "ion-media-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(m_Root, "ionapp", "bin");
            string configuration = Path.Combine(m_Root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(m_Root, "iondata"));
            Directory.CreateDirectory(Path.Combine(m_Root, "ionprod"));
            // The factory data of the unit: its serial number names its folder in the archives.
            File.WriteAllText(Path.Combine(m_Root, "ionprod", "BoardInfoData.dat"), "SerialNumber=10004217\n");
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\"><logger destination=\"Console\" level=\"Info\" /></system.diagnostics>" +
                "<networking apply=\"false\" />" +
                "<service.providers><service.provider name=\"SystemServicesProvider\" type=\"Ion.Services.Core.ServiceProvider, Ion.Services.Core\" />" +
                "<service.provider name=\"PortServicesProviders\" type=\"Ion.Services.Ports.ServiceProvider, Ion.Services.Ports\" />" +
                "<service.provider name=\"MediaServicesProviders\" type=\"Ion.Services.Media.ServiceProvider, Ion.Services.Media\" /></service.providers>" +
                "</configuration>");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Layout), Path.Combine(configuration, Layout));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            Drive = Path.Combine(m_Root, "drive");
            Directory.CreateDirectory(Drive);
            File.WriteAllBytes(Path.Combine(Drive, "song.mp3"), new byte[] { 0xFF, 0xFB, 0x90, 0x00 });
            File.WriteAllText(Path.Combine(Drive, "notes.txt"), "not media");
            Run("mount", "--bind " + Drive + " " + Drive);

            RtspPort = FreePort();

            m_Domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            try
            {
                Agent = (AgentRun)m_Domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
                Assert.True(Agent.Start(new[] { "-rtsp", RtspPort.ToString(), "-console", FreePort().ToString() }), "the agent or its board did not start");
                Assert.True(Agent.AddOperator(Operator, OperatorPassword));
                // The board's start creates the input and its encoders, and the RTSP server their
                // streams.
                WaitFor(() => Agent.HasStream(LiveStream));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// The agent in its domain.
        /// </summary>
        public AgentRun Agent { get; private set; }

        /// <summary>
        /// The recording drive of the board.
        /// </summary>
        public string Drive { get; private set; }

        public int RtspPort { get; private set; }

        private string[] m_Clips;
        private string m_Archive;

        /// <summary>
        /// The clips of the recording that runs from the board's start, ended (once) by disabling
        /// RecorderService as the web service does; archive is the base path of the archive it
        /// recorded into.
        /// </summary>
        public string[] RecordedClips(out string archive)
        {
            lock (this)
            {
                if (m_Clips == null)
                {
                    WaitFor(() => Agent.RecorderState(out m_Archive) == "Recording");
                    Agent.DisableRecorder();
                    WaitFor(() => Agent.Clips().Length > 0);
                    m_Clips = Agent.Clips();
                }
                archive = m_Archive;
                return m_Clips;
            }
        }

        /// <summary>
        /// The RTSP path of the first H.264 encoder of the board's video input.
        /// </summary>
        public const string LiveStream = "/videoinput_1:0/h264_1/media.stm";

        public void Dispose()
        {
            try
            {
                if (Agent != null)
                {
                    Agent.Stop();
                }
                AppDomain.Unload(m_Domain);
            }
            finally
            {
                Directory.SetCurrentDirectory(m_CurrentDirectory);
                Run("umount", Drive);
                Directory.Delete(m_Root, true);
            }
        }

        /// <summary>
        /// Waits up to 20 s for the condition, which the services reach on their own threads.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                Thread.Sleep(100);
            }
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void Run(string program, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>
        /// The loader of the test, living in the agent's domain.
        /// </summary>
        public class AgentRun : MarshalByRefObject, ILoader
        {
            private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
            private readonly ManualResetEvent m_BoardStarted = new ManualResetEvent(false);
            private Thread m_Launch;

            public override object InitializeLifetimeService()
            {
                return null;
            }

            /// <summary>
            /// Starts the agent with the product's features that the tests use (a product
            /// configures its features) enabled.
            /// </summary>
            public bool Start(string[] args)
            {
                ProductManager.GetInstance().GetFeature("jpeg.upload").Enable = true;
                ProductManager.GetInstance().GetFeature("oem.look.encoder").Enable = true;
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/BoardStarted", (sender, topic, e) => m_BoardStarted.Set()));
                m_Launch = new Thread(() => IonAgent.Launch(args, this, false));
                m_Launch.Start();
                return m_Started.WaitOne(60000) && m_BoardStarted.WaitOne(60000);
            }

            public bool AddOperator(string user, string password)
            {
                AccessControlService accessControl = (AccessControlService)ServiceManager.GetInstance().GetService("AccessControlService");
                return accessControl.AddUsers(new List<IAccessControlUser> { new NewUser { Name = user, Password = password, Roles = new List<string> { "Poweruser" } } });
            }

            /// <summary>
            /// Points JpegUploadService at an FTP server, enables it, and triggers one upload as
            /// the web service does; the error code when the upload fails.
            /// </summary>
            public string UploadJpeg(int port, string folder, string user, string password, uint keep)
            {
                JpegUpload.JpegUploadService upload = (JpegUpload.JpegUploadService)ServiceManager.GetInstance().GetService("JpegUploadService");
                upload.FtpServerAddress = "127.0.0.1";
                upload.FtpServerPort = (ushort)port;
                upload.FtpServerFolder = folder;
                upload.FtpUsername = user;
                upload.FtpPassword = password;
                upload.PreviousImagesToKeep = keep;
                upload.Enabled = true;
                string code, param;
                return upload.TriggerUpload(out code, out param) ? null : code + " " + param;
            }

            /// <summary>
            /// Uploads as UploadJpeg does, then disables JpegUploadService, which frees its
            /// resources (after freeing those of earlier uploads); the image streams it requested
            /// from the video input manager and did not release.
            /// </summary>
            public int StreamsHeldAfterUpload(int port)
            {
                JpegUpload.JpegUploadService upload = (JpegUpload.JpegUploadService)ServiceManager.GetInstance().GetService("JpegUploadService");
                FieldInfo manager = typeof(JpegUpload.JpegUploadService).GetField("m_VideoInputManager", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo holders = typeof(JpegUpload.JpegUploadService).GetField("m_RessouceCnt", BindingFlags.NonPublic | BindingFlags.Instance);
                upload.Enabled = false;
                WaitFor(() => (int)holders.GetValue(upload) == 0);
                StreamCount streams = new StreamCount(ServiceManager.GetInstance().GetService("VideoInputManagerService"));
                manager.SetValue(upload, streams.GetTransparentProxy());
                try
                {
                    Assert.Null(UploadJpeg(port, "snaps", "camera", "Upload-42", 2));
                    upload.Enabled = false;
                    WaitFor(() => (int)holders.GetValue(upload) == 0);
                    return streams.Held;
                }
                finally
                {
                    manager.SetValue(upload, null);
                }
            }

            /// <summary>
            /// The files of the type that SimpleMediaIndexService has indexed on the drives.
            /// </summary>
            public string[] IndexedFiles(MediaType type)
            {
                return new List<string>(((ISimpleMediaIndex)ServiceManager.GetInstance().GetService("SimpleMediaIndexService")).GetFilesForMedia(type)).ToArray();
            }

            /// <summary>
            /// The state of RecorderService and the base path of its active archive.
            /// </summary>
            public string RecorderState(out string archive)
            {
                Recorder.RecorderService recorder = (Recorder.RecorderService)ServiceManager.GetInstance().GetService("RecorderService");
                archive = recorder.ArchiveConfiguration.ActiveArchiveProfile?.ArchiveBasePath;
                return recorder.RecorderState.ToString();
            }

            /// <summary>
            /// The value of a component attribute ("alarm_1.topic") as the ION API reads it.
            /// </summary>
            public string Attribute(string name)
            {
                return Convert.ToString(ServiceManager.GetInstance().GetPropertyDescriptionValue(name));
            }

            /// <summary>
            /// Whether the recorder's first alarm input of videoinput_1, built (as a spare one, so
            /// as not to take its attributes) from a copy of its stored configuration as the
            /// recorder builds its alarms at a start, is enabled once configured for the record mode.
            /// </summary>
            public bool StoredAlarmEnabled(RecordMode mode)
            {
                Recorder.RecorderInputAlarm alarm = new Recorder.RecorderInputAlarm(99, 0, 1, 1,
                    Ion.Framework.Service.MemoryConfiguration.CreateNewFromTemplate("1", "1", "RecorderInputAlarm", typeof(Data.RecorderInputAlarmConfiguration)));
                alarm.ConfigureForRecordMode("videoinput_1:0", mode);
                ServiceManager.GetInstance().UnregisterComponentAttributes(alarm);
                return alarm.Enabled;
            }

            /// <summary>
            /// Stores a preset of a Hitachi camera, as the camera does when a preset is set on
            /// it (sensor 99 is none of the board's); the preset's number.
            /// </summary>
            public int CreateHitachiPreset(int preset)
            {
                Video.VideoSensorPresetHitachi stored = new Video.VideoSensorPresetsHitachi(99).CreatePreset(preset);
                stored.Save();
                return stored.PresetId;
            }

            /// <summary>
            /// Sets a component attribute through the service manager, which saves it.
            /// </summary>
            public void SetAttribute(string name, string value)
            {
                Ion.Framework.Service.PropertyDescription description = ServiceManager.GetInstance().GetPropertyDescription(name);
                description.Value = value;
                ServiceManager.GetInstance().SetAndSaveProperties(new[] { description });
                Assert.Equal(AttributeStatus.ok, description.Status);
            }

            /// <summary>
            /// The board reports the state of an input ("inputpin_1:0") as its I/O library does.
            /// </summary>
            public void FireInput(string pin, string state)
            {
                EventManagerArgs change = new EventManagerArgs(pin);
                change.Args.Add(EventArgsNames.State, state);
                EventManager.GetInstance().Fire("InputPin", "InputPin/StateChangeInternal", change);
            }

            /// <summary>
            /// Starts or stops (without post recording) an on-demand recording of the sources as
            /// the web service does (media.ion?action=startondemandrecording&amp;sources=...).
            /// </summary>
            public void OnDemandRecording(string sources, bool start)
            {
                Recorder.RecorderService recorder = (Recorder.RecorderService)ServiceManager.GetInstance().GetService("RecorderService");
                if (start)
                {
                    recorder.StartOnDemandRecording(sources, "127.0.0.1");
                }
                else
                {
                    recorder.StopOnDemandRecording(sources, "127.0.0.1", true);
                }
            }

            /// <summary>
            /// Enables RecorderService as the web service does, once a disabling has ended.
            /// </summary>
            public void EnableRecorder()
            {
                Recorder.RecorderService recorder = (Recorder.RecorderService)ServiceManager.GetInstance().GetService("RecorderService");
                if (!recorder.Enabled)
                {
                    WaitFor(() => recorder.RecorderState == RecorderStatus.Disabled);
                    recorder.Enabled = true;
                }
                WaitFor(() => recorder.RecorderState != RecorderStatus.Disabled);
            }

            /// <summary>
            /// Disables RecorderService as the web service does, which ends its recordings.
            /// </summary>
            public void DisableRecorder()
            {
                ((Recorder.RecorderService)ServiceManager.GetInstance().GetService("RecorderService")).Enabled = false;
            }

            /// <summary>
            /// The MP4 file of a clip as the web server's file module exports it for download
            /// (the conversion is deleted once sent).
            /// </summary>
            public byte[] ExportMp4(string clip)
            {
                Recorder.Mp4Converter.Mp4File mp4 = Recorder.Mp4Converter.ConvertMp4FileFromAsfFiles(new[] { clip }, null);
                try
                {
                    return File.ReadAllBytes(mp4.Path);
                }
                finally
                {
                    mp4.DeleteFile();
                }
            }

            /// <summary>
            /// A clip as the web server's file module sends it for download (/mediastore/...asf):
            /// the recorder's decrypted stream of it.
            /// </summary>
            public byte[] DownloadAsf(string clip)
            {
                Recorder.RecorderService recorder = (Recorder.RecorderService)ServiceManager.GetInstance().GetService("RecorderService");
                using (Stream asf = recorder.GetDecryptedStream(clip))
                using (MemoryStream copy = new MemoryStream())
                {
                    asf.CopyTo(copy);
                    return copy.ToArray();
                }
            }

            /// <summary>
            /// The files of the clips in the archive index of RecorderService.
            /// </summary>
            public string[] Clips()
            {
                Recorder.RecorderService recorder = (Recorder.RecorderService)ServiceManager.GetInstance().GetService("RecorderService");
                return recorder.GetClipListInfo("*", "*", DateTime.MinValue, DateTime.MaxValue, true).ConvertAll(clip => clip.FullPath).ToArray();
            }

            /// <summary>
            /// Takes a JPEG of the video input and stores it through SnapshotRecorderService as
            /// the body camera's photo key does, once the snapshot recorder has its archive; the
            /// files of the snapshots in its index.
            /// </summary>
            public string[] StoreSnapshot()
            {
                SnapshotRecorder.SnapshotRecorderService snapshots = (SnapshotRecorder.SnapshotRecorderService)ServiceManager.GetInstance().GetService("SnapshotRecorderService");
                WaitFor(() => snapshots.RecorderState == RecorderStatus.Idle);
                using (MemoryStream jpeg = new MemoryStream())
                {
                    ((IMediaProvider)ServiceManager.GetInstance().GetService("VideoInputManagerService")).RequestJpegToStream("videoinput_1:0", jpeg);
                    jpeg.Position = 0;
                    snapshots.SnapshotRecordToFile("videoinput_1:0", jpeg);
                }
                return snapshots.GetSnapshotListInfo("*", "*", DateTime.MinValue, DateTime.MaxValue, true).ConvertAll(snapshot => snapshot.FullPath).ToArray();
            }

            public bool HasStream(string path)
            {
                return ((Rtsp.RtspServerService)ServiceManager.GetInstance().GetService("RtspServerService")).LookupMediaSession(path) != null;
            }

            public void Stop()
            {
                IonAgent.Stop();
                m_Launch.Join(60000);
            }

            public void Shutdown()
            {
            }
        }

        /// <summary>
        /// The video input manager, counting the image streams requested and not released.
        /// </summary>
        private class StreamCount : RealProxy
        {
            private readonly object m_Target;

            public StreamCount(object target) : base(typeof(IVideoInputManager))
            {
                m_Target = target;
            }

            public int Held;

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                Interlocked.Add(ref Held, call.MethodName == "RequestStream" ? 1 : call.MethodName == "ReleaseStream" ? -1 : 0);
                object[] args = call.Args;
                return new ReturnMessage(call.MethodBase.Invoke(m_Target, args), args, args.Length, call.LogicalCallContext, call);
            }
        }

        private class NewUser : IAccessControlUser
        {
            public string Name { get; set; }
            public string Password { get; set; }
            public List<string> Roles { get; set; }
        }
    }

    [CollectionDefinition("MediaServices")]
    public class MediaServicesCollection : ICollectionFixture<MediaServices>
    {
    }
}
