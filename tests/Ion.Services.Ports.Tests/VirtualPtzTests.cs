/*
 * A virtual PTZ head saves a preset, its driver is discarded and rebuilt, and recalling the preset
 * must move the head back to the saved position. The head's position lives in three fields that
 * each driver reads and writes through the delegates NewDriver passes, so both driver instances
 * act on one shared head. PtzManager is registered with the shared ServiceManager for the test's
 * length and unregistered in a finally block, whatever the outcome.
 */
using System.Threading;
using Ion.Framework.Helpers;
using Ion.Framework.Core;
using Ion.Services.Ports.Ptz;
using Ion.Services.Ports.Ptz.PtzDrivers;
using Xunit;

namespace Ion.Services.Ports.Tests
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel with each other, which matters here
    /// since ServiceManager is a shared instance.
    /// </summary>
    [Collection("PortServices")]
    public class VirtualPtzTests
    {
        /// <summary>
        /// The simulated head's pan, returned by the driver's position getter and set by its move
        /// delegate; the test also writes it directly to stand for where the camera is.
        /// </summary>
        private int m_Pan;
        private int m_Tilt;
        private int m_Zoom;

        [Fact]
        public void PresetSavedBeforeARestartIsRecalledAfterIt()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            // Behind the ptz feature, which keeps the stored preset positions.
            sm.RegisterService(new PtzManager(), "PortServicesProviders");
            try
            {
                m_Pan = 1000;
                m_Tilt = 2000;
                m_Zoom = 3000;
                VirtualPtz before = NewDriver();
                before.Initialize(1, 0);
                // Taken while the head is at 1000/2000/3000, which is what the recall below
                // expects to reach.
                before.SetPreset(3);
                // Shutting the first driver down before the second is made means the recall can
                // only rely on what the first one stored.
                before.Shutdown();

                // The camera moves away, then the driver is made again, as at the next start.
                m_Pan = 0;
                m_Tilt = 0;
                m_Zoom = 0;
                VirtualPtz after = NewDriver();
                after.Initialize(1, 0);
                try
                {
                    after.GotoPreset(3);
                    // The move after GotoPreset is awaited by polling the fields for up to 5
                    // seconds; SpinUntil returns false on timeout, and the message shows where the
                    // head stopped.
                    Assert.True(SpinWait.SpinUntil(() => m_Pan == 1000 && m_Tilt == 2000 && m_Zoom == 3000, 5000),
                        "at " + m_Pan + "/" + m_Tilt + "/" + m_Zoom);
                }
                finally
                {
                    after.Shutdown();
                }
            }
            finally
            {
                sm.UnregisterService("PtzManager", true, true);
            }
        }

        /// <summary>
        /// The driver of a video input's virtual head, on the pools PtzManager hands its drivers.
        /// </summary>
        private VirtualPtz NewDriver()
        {
            // Each driver gets its own fresh pools; only the position fields are shared between
            // the two.
            SimpleObjectPool<IPtzCommandBuffer> buffers = new SimpleObjectPool<IPtzCommandBuffer>(() => new PtzCommandBuffer(280));
            SimpleObjectPool<PtzCommandBufferList> lists = new SimpleObjectPool<PtzCommandBufferList>(() => new PtzCommandBufferList(buffers));
            return new VirtualPtz("videoinput_7:0", lists, buffers,
                (out int zoom) => zoom = m_Zoom,
                (out int pan, out int tilt) => { pan = m_Pan; tilt = m_Tilt; },
                zoom => m_Zoom = zoom,
                (pan, tilt) => { m_Pan = pan; m_Tilt = tilt; });
        }
    }
}
