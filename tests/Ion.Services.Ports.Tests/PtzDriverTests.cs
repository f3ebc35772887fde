using System.Linq;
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
    }
}
