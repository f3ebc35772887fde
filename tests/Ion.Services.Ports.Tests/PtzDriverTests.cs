using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Ptz;
using Xunit;

namespace Ion.Services.Ports.Tests
{
    /// <summary>
    /// The serial commands of the PTZ drivers, each driver built as PtzManager builds it.
    /// </summary>
    public class PtzDriverTests
    {
        // The pools PtzManager hands its drivers.
        private readonly SimpleObjectPool<IPtzCommandBuffer> m_Buffers = new SimpleObjectPool<IPtzCommandBuffer>(() => new PtzCommandBuffer(280));

        private SimpleObjectPool<PtzCommandBufferList> Lists
        {
            get { return new SimpleObjectPool<PtzCommandBufferList>(() => new PtzCommandBufferList(m_Buffers)); }
        }

        [Fact]
        public void PrivaRenZoomInAtFullSpeedInAMoveSendsTheTopVariableZoomRate()
        {
            PrivaRen driver = new PrivaRen("videoinput_1:0", Lists, m_Buffers);
            driver.Initialize(1, 0);

            PtzCommandBufferList frames = driver.Move(PtzMoveCommand.STOP, 0, 0, PtzZoomCommand.ZOOM_TELE, 100);

            // Address 1, camera command, zoom tele at variable rate 7 of 0..7.
            IPtzCommandBuffer zoom = frames.Last();
            Assert.Equal(new byte[] { 0x81, 0x01, 0x04, 0x07, 0x27, 0xFF }, zoom.Buffer.Take(zoom.ValidSize).ToArray());
        }

        [Fact]
        public void CzM007AbsoluteZoomAndFocusAtFullScaleGoToTheLensMaximum()
        {
            PtzCommandBufferList commands = new CzM007("videoinput_1:0", Lists, m_Buffers).GotoPosition(new Dictionary<PtzPositionElement, int> { { PtzPositionElement.Zoom, 65535 }, { PtzPositionElement.Focus, 65535 } });

            // The lens range: zoom 200 to 12800, focus 300 to 9800.
            Assert.Equal(new[] { "#/MPAv 12800, e\r", "#/MPAf 9800, e\r" }, commands.Select(Text));
        }

        [Fact]
        public void CzM007FocusSpeedIsSentWithADecimalPointOnACommaCultureHost()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Speed 5 is 5 * 100 / 1000 = 0.5 of the focus motor's speed.
                PtzCommandBufferList commands = new CzM007("videoinput_1:0", Lists, m_Buffers).Focus(PtzFocusCommand.FocusFarContinuous, 5);

                Assert.Equal("#/MPAf 300, e, 0.5\r", Text(Assert.Single(commands)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ZenvoniaFirmwareRecordsRunningOnFromANonzeroAddressMakeOneWholeBlockSection()
        {
            ZenvoniaCanPtzDriver driver = new ZenvoniaCanPtzDriver("videoinput_1:0", Lists, m_Buffers, null);
            // Two 16-byte data records at 0x0100 and 0x0110, then the end record.
            string hex = ":10010000" + new string('0', 32) + "EF\n:10011000" + new string('0', 32) + "DF\n:00000001FF\n";

            IList sections = (IList)typeof(ZenvoniaCanPtzDriver).GetMethod("ProcessUpdateData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(driver, new object[] { Encoding.ASCII.GetBytes(hex) });

            // The upload sends whole 256-byte blocks, so the 32 data bytes are padded with 0xff.
            byte[] data = (byte[])Assert.Single(sections).GetType().GetField("Data").GetValue(sections[0]);
            Assert.Equal(256, data.Length);
            Assert.Equal(0xff, data[255]);
        }

        [Fact]
        public void ZenvoniaFirmwareUpdateThatFailsDoesNotHoldTheShutdown()
        {
            // No bus here, so the update fails at its first message.
            ZenvoniaCanPtzDriver driver = new ZenvoniaCanPtzDriver("videoinput_1:0", Lists, m_Buffers, null);
            string hex = ":10010000" + new string('0', 32) + "EF\n:00000001FF\n";
            int waitTimeMs = 0;
            Assert.ThrowsAny<System.Exception>(() => driver.CmdFwUpdate(new Dictionary<string, string> { { "_data", System.Convert.ToBase64String(Encoding.ASCII.GetBytes(hex)) } }, ref waitTimeMs));

            // Shutdown waits while an update runs; it then fails on the missing bus too.
            Assert.True(System.Threading.Tasks.Task.Run(() => Record.Exception(() => driver.Shutdown())).Wait(3000), "Shutdown still waits for the failed update");
        }

        [Fact]
        public void PtzManagerKeepsThePositionAndStatusQueriesOfEachCamera()
        {
            // Not started, so the queued commands stay in the queue.
            PtzManager ptz = new PtzManager();
            ptz.QueryPosition("videoinput_1:0");
            ptz.GetStatus("videoinput_2:0");
            ptz.QueryPosition("videoinput_2:0");
            ptz.QueryPosition("videoinput_2:0");

            object queue = typeof(PtzManager).GetField("m_PtzCommandQueue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ptz);
            IEnumerable commands = (IEnumerable)queue.GetType().GetField("m_List", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(queue);
            Assert.Equal(new[] { PtzCommandType.QueryPosition + " videoinput_1:0", PtzCommandType.GetStatus + " videoinput_2:0", PtzCommandType.QueryPosition + " videoinput_2:0" },
                commands.Cast<object>().Select(c => c.GetType().GetField("m_CommandType").GetValue(c) + " " + ((object[])c.GetType().GetField("m_Args").GetValue(c))[0]));
        }

        private static string Text(IPtzCommandBuffer command)
        {
            return Encoding.ASCII.GetString(command.Buffer, 0, command.ValidSize);
        }
    }
}
