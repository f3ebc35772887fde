using System;
using System.IO;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Xunit;

namespace Ion.Agent.Tests
{
    public class IonAgentTests
    {
        /// <summary>
        /// EnvironmentInfo takes the install root from the AppDomain's base directory, so the
        /// agent runs in a domain based on the bin folder of a temporary root holding these
        /// assemblies, a configuration that lists no provider, the board's factory data and its
        /// layout. The agent brings the board up, and the native core announces it once booted.
        /// </summary>
        [Fact]
        public void LaunchStartsTheAgentWithItsBoardAndReturnsOnceStopped()
        {
            string root = Path.Combine(Path.GetTempPath(), "ion-agent-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(root, "ionapp", "bin");
            string configuration = Path.Combine(root, "ionapp", "configuration");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(configuration);
            Directory.CreateDirectory(Path.Combine(root, "iondata"));
            Directory.CreateDirectory(Path.Combine(root, "ionprod"));
            File.WriteAllText(Path.Combine(configuration, "Ion.Framework.config"),
                "<configuration><system.diagnostics log.module.mask=\"FFFFFFFF\" /><service.providers /></configuration>");
            File.WriteAllText(Path.Combine(root, "ionprod", "BoardInfoData.dat"), "ProdDate = 01-Jan-2024\nSerialNumber = 0000AABBCCDDEEFF\nEth0Mac = AA-BB-CC-DD-EE-FF\n");
            // The layout of the stand-in board that the agent ships with.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BoardInfo.IonServer.1.0.0.0.config"), Path.Combine(configuration, "BoardInfo.IonServer.1.0.0.0.config"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            string currentDirectory = Directory.GetCurrentDirectory();
            AppDomain domain = AppDomain.CreateDomain("IonAgent", null, new AppDomainSetup { ApplicationBase = bin + Path.DirectorySeparatorChar });
            try
            {
                AgentRun run = (AgentRun)domain.CreateInstanceAndUnwrap(typeof(AgentRun).Assembly.FullName, typeof(AgentRun).FullName);
                Assert.True(run.Start(), "System/OnAgentStarted was not fired");
                Assert.Equal("0000AABBCCDDEEFF 2", run.Board());
                Assert.Equal(0, run.StartedBoard());
                Assert.True(run.Stop(), "Launch did not return after Stop");
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.SetCurrentDirectory(currentDirectory);
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// The loader of the test, living in the agent's domain.
        /// </summary>
        public class AgentRun : MarshalByRefObject, ILoader
        {
            private readonly ManualResetEvent m_Started = new ManualResetEvent(false);
            private readonly ManualResetEvent m_BoardStarted = new ManualResetEvent(false);
            private EventManagerArgs m_BoardStartedArgs;
            private Thread m_Launch;
            private bool m_Shutdown;

            public bool Start()
            {
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/OnAgentStarted", (sender, topic, e) => m_Started.Set()));
                EventManager.GetInstance().Register(this, new EventSubscriberAttribute("System/BoardStarted", (sender, topic, e) =>
                {
                    m_BoardStartedArgs = (EventManagerArgs)e;
                    m_BoardStarted.Set();
                }));
                m_Launch = new Thread(() => IonAgent.Launch(new string[0], this, false));
                m_Launch.Start();
                return m_Started.WaitOne(30000);
            }

            /// <summary>
            /// The serial number of the local board and the inputs of its cpu, as this domain's
            /// copy of the native library holds them.
            /// </summary>
            public string Board()
            {
                BoardInfoString serial = new BoardInfoString();
                BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.BOARDINFO_BOARD_LOCAL, ref serial);
                return (string)serial + " " + BoardInfoWrapper.GetNbIoInputs(BoardInfoWrapper.LOCAL_CPU);
            }

            /// <summary>
            /// The board of the first new board's start, -1 when none was announced.
            /// </summary>
            public int StartedBoard()
            {
                if (!m_BoardStarted.WaitOne(30000) || !(bool)m_BoardStartedArgs[EventArgsNames.IsNew])
                    return -1;
                return (int)m_BoardStartedArgs[EventArgsNames.BoardId];
            }

            /// <summary>
            /// True when Launch returned and the loader was shut down.
            /// </summary>
            public bool Stop()
            {
                IonAgent.Stop();
                return m_Launch.Join(30000) && m_Shutdown;
            }

            public void Shutdown()
            {
                m_Shutdown = true;
            }
        }
    }
}
