/*
 * Estimates an ambient light percentage from the camera sensor's exposure time while a background
 * monitor runs. One shared instance waits for a boot notification, then registers with the event
 * manager; the shutdown and reboot topics it subscribes to stop monitoring. UpdateStatus(true)
 * creates a reset event and a polling thread. Every four seconds that thread reads exposure time
 * and gain level, recomputes the percentage and raises AutoLowLightChanged with whether it moved.
 * UpdateStatus(false), also reached from Dispose, signals the event, stops the thread and restores
 * the defaults.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;

namespace Ion.Framework.Core
{
    public class AutoLowLightManager : IAutoLowLightManager, IEventSubscribers, IDisposable
    {
        private static AutoLowLightManager s_Manager = null;
        private static readonly object s_SingletonLock = new object();
        private AutoLowLightManager() 
        {
            // Registration with EventManager waits until the board reports boot, so the shutdown
            // and reboot subscriptions only take effect after that.
            BoardInfoWrapper.OnSystemBooted += new BoardInfoWrapper.SystemBootedDelegate(BoardInfoWrapper_OnSystemBooted);
        }

        /// <summary>
        /// A new event is created on each start and cleared on stop, and the monitor loop waits on
        /// it, so it must exist before the thread starts.
        /// </summary>
        private ManualResetEvent m_MonitorResetEvent = null;
        /// <summary>
        /// -1 means not running, and both IsStart and UpdateStatus use it as the running flag.
        /// </summary>
        private int m_MonitorThreadId = -1;
        private uint m_TargetFrameRate = 30;
        /// <summary>
        /// This is the frame-rate cap chosen by Force25Fps, and it is copied into m_TargetFrameRate
        /// only when monitoring stops.
        /// </summary>
        private uint m_CurrentMaxFps = 30;
        private bool m_Force25Fps = false;
        private readonly Dictionary<uint, Tuple<long, long>> m_30FpsLowLight = new Dictionary<uint, Tuple<long, long>>()
        {
            {30, new Tuple<long, long>(0, 30*1000000)},
            {20, new Tuple<long, long>(25*1000000, 48*1000000)},
            {15, new Tuple<long, long>(43*1000000, 63*1000000)},
            {10, new Tuple<long, long>(60*1000000, 90*1000000)},
            {8,  new Tuple<long, long>(85*1000000, long.MaxValue)}
        };

        private readonly Dictionary<uint, Tuple<long, long>> m_25FpsLowLight = new Dictionary<uint, Tuple<long, long>>()
        {
            {25, new Tuple<long, long>(0, 30*1000000)},
            {13,  new Tuple<long, long>(25*1000000, 75*1000000)},
            {8,  new Tuple<long, long>(70*1000000, long.MaxValue)}
        };
        private long m_ExposureTime = 0;
        private int m_GainLevel = 0;
        /// <summary>
        /// 100 is the value restored on stop, and ComputeAmbientLight compares against the stored
        /// value to decide whether to report a change.
        /// </summary>
        private uint m_AmbientLightPercentage = 100;

        public static IAutoLowLightManager GetInstance()
        {
            // Creation happens under the lock, so concurrent first calls share one instance.
            lock (s_SingletonLock)
            {
                if (s_Manager == null)
                {
                    s_Manager = new AutoLowLightManager();
                }
            }

            return s_Manager;
        }

        // Event
        public event AutoLowLightChanged AutoLowLightChanged;
        
        private void BoardInfoWrapper_OnSystemBooted()
        {
            EventManager.GetInstance().Register(this);
        }

        /// <summary>
        /// A start while running, or a stop while stopped, does nothing.
        /// </summary>
        public void UpdateStatus(bool start)
        {
            if (start && m_MonitorThreadId == -1)
            {
                m_MonitorResetEvent = new ManualResetEvent(false);
                m_MonitorThreadId = ThreadManager.GetInstance().CreateThread("AutoLowLight", AutoLowLightMonitor, true);
            }
            else if (!start && m_MonitorThreadId != -1)
            {
                // Setting the event first lets the loop leave its wait and exit by itself within
                // StopThread's one-second limit.
                m_MonitorResetEvent.Set();
                ThreadManager.GetInstance().StopThread(m_MonitorThreadId, 1000);
                m_AmbientLightPercentage = 100;
                if (AutoLowLightChanged != null)
                {
                    // The event reports true because the percentage was just reset to 100, which
                    // counts as a change for listeners.
                    AutoLowLightChanged.Invoke(true);
                }

                m_MonitorThreadId = -1;
                m_GainLevel = 0;
                m_ExposureTime = 0;
                m_TargetFrameRate = m_CurrentMaxFps;
                m_MonitorResetEvent = null;
            }
        }

        public bool IsStart()
        {
            return m_MonitorThreadId != -1;
        }
        public uint TargetFrameRate 
        { 
            get { return m_TargetFrameRate; } 
        }

        public uint AmbientLightPercentage 
        { 
            get { return m_AmbientLightPercentage; } 
        }

        /// <summary>
        /// Setting this only changes the cap, and TargetFrameRate picks it up at the next stop of
        /// monitoring.
        /// </summary>
        public bool Force25Fps
        {
            get { return m_Force25Fps; }
            set 
            { 
                m_Force25Fps = value;
                if (value)
                {
                    m_CurrentMaxFps = 25;
                }
                else
                {
                   m_CurrentMaxFps = 30;
                }
            }
        }

        private void AutoLowLightMonitor()
        {
            var serviceManager = ServiceManager.GetInstance();
			// WaitOne returns false on its 4000 ms timeout, so the body runs every four seconds
			// until the event is set.
			while(!m_MonitorResetEvent.WaitOne(4000, true))
			{
				try
				{
                    PropertyDescription exposureTimeProperty = serviceManager.GetPropertyDescription("videoinput_1:0.sensor.exposuretime");
                    PropertyDescription gainLevelProperty = serviceManager.GetPropertyDescription("videoinput_1:0.sensor.gainlevel");
                    var exposureTime = Convert.ToInt64(exposureTimeProperty.Value); //fps = 1000000000/et
                    var gainLevel = Convert.ToInt32(gainLevelProperty.Value);
                    m_ExposureTime = exposureTime;
                    m_GainLevel = gainLevel;
                    // The event fires on every successful poll, and its argument says whether the
                    // percentage changed, not whether light is low.
                    var lowLightStatusChanged = ComputeAmbientLight(exposureTime, gainLevel);
                    if (AutoLowLightChanged != null)
                    {
                        AutoLowLightChanged.Invoke(lowLightStatusChanged);
                    }
				}
				catch(Exception e)
				{
					// A failed property read or conversion is logged, and polling continues.
					IonLogger.GetInstance().Log(TraceModule.System, e);
				}
			}	
		}

        /// <summary>
        /// The frame target is 1e9 divided by the exposure in nanoseconds. Below 8.5 ms the result
        /// is target/22 + 70, clamped to 75..100, so 5,000,000 ns gives 200, then 79.09, stored as
        /// 79. From 8.5 ms up it is (target - 30) * 4/3, clamped to 1..75, so 20,000,000 ns gives
        /// 50, then 26, and 10,000,000 ns gives 100, capped to 75. The method returns true only
        /// when the stored percentage changes.
        /// </summary>
        private bool ComputeAmbientLight(long exposureTime_ns, int gainLevel)
        {
            uint newAmbientLightPercentage = 100;
            double currentFrameTarget = (double)1000000000/exposureTime_ns;

             // An exposure of zero or less keeps the default of 100.
             if (exposureTime_ns > 0)
             {
                if (exposureTime_ns < 8500000)
                {
                    newAmbientLightPercentage = (uint)Math.Min(100, Math.Max(75, (currentFrameTarget/22 + 70)));
                }
                else
                {
                    newAmbientLightPercentage = (uint)Math.Min(75, Math.Max(1, ((currentFrameTarget - 30) * 4 )/3));
                }
             }  
           
            if (m_AmbientLightPercentage != newAmbientLightPercentage)
            {
                m_AmbientLightPercentage = newAmbientLightPercentage;
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// The shutdown and reboot topics both route here to stop the monitor thread.
        /// </summary>
        private void OnShutdown(object sender, string topicName , EventArgs e)
        {
            UpdateStatus(false);
        }

        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> list = new List<EventSubscriberAttribute>();
            list.Add(new EventSubscriberAttribute( "System/Shutdown", new Action<object,string,EventArgs>(OnShutdown)));
            list.Add(new EventSubscriberAttribute( "System/RebootTriggered", new Action<object,string,EventArgs>(OnShutdown)));
            return list.GetEnumerator();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Stopping the monitor is the only cleanup, and it does nothing when monitoring is not
            // running.
            UpdateStatus(false);
        }
        
    }
}
