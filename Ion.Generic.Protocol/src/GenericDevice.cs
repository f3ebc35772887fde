/*
 * Connects a generic RTSP device to the video-input framework. StartInternal probes the device
 * through a GenericNetworkProtocol; on the first successful start it builds one video input with
 * one video source and registers it with the video input manager service. Later starts and
 * RefreshConnectionStatus treat an actively streaming source as proof of connection and only fall
 * back to a network probe when nothing streams. StopInternal unregisters and disposes the inputs,
 * so the next start rebuilds them from scratch.
 */
using Ion.Common.Protocol;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Media;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Generic.Protocol
{
    [ProtocolAttribute(DeviceProtocol.Generic)]
    public class GenericDevice: Device, IGenericDevice, IDisposable
    {
        /// <summary>
        /// Cached video input manager service, fetched on first use by the VideoInputManager
        /// property.
        /// </summary>
        private IVideoInputManager m_VIM = null;
        private GenericNetworkProtocol m_NetworkProtocol = null;
        /// <summary>
        /// Registered video inputs keyed by VideoInputId; an empty dictionary is what StartInternal
        /// takes to mean the components still have to be created.
        /// </summary>
        private Dictionary<string, IVideoInput> m_VideoInputs =
            new Dictionary<string, IVideoInput>();
        /// <summary>
        /// Held while StopInternal tears the inputs down.
        /// </summary>
        private readonly object m_LockObject = new object();

        // Constructors

        public GenericDevice(int id, DeviceConfiguration deviceConfiguration)
            : base(id, deviceConfiguration)
        {
            // Both constructors finish with Initialize, so the protocol object, model and serial
            // number are set before any start.
            Initialize();
        }

        public GenericDevice(DeviceConfiguration deviceConfiguration)
            : base(deviceConfiguration)
        {
            Initialize();
        }

        // Method overrides

        protected override void Initialize()
        {
            base.Initialize();

            // The null check keeps a single protocol instance if Initialize runs more than once.
            if (m_NetworkProtocol == null)
            {
                m_NetworkProtocol = new GenericNetworkProtocol(this);
            }

            Model = "Generic";
            // For example, a device with Id 7 gets the serial number "Generic_7".
            SerialNumber = "Generic_" + Id;

            // Registers the attribute-declared properties of this device, such as the device.url
            // property on Url, with the service manager.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        protected override bool StartInternal()
        {
            if (String.Equals(Host, "0.0.0.0"))
            {
                CurrentConnectionStatus = ConnectionStatus.NotStarted;
                return false;
            }

            CurrentConnectionStatus = ConnectionStatus.Starting;

            if (m_NetworkProtocol == null)
            {
                CurrentConnectionStatus = ConnectionStatus.ConnectionError;
                return false;
            }

            try
            {
                // First start: the device must answer the 1500 ms connection check before any
                // components are built.
                if (m_VideoInputs.Count == 0)
                {
                    ConnectionStatus status = m_NetworkProtocol.GetConnectionStatus(1500);

                    if (status != ConnectionStatus.Connected)
                    {
                        // The probe's own status (for example Unauthorized or InvalidUri) is
                        // reported, not a generic error.
                        CurrentConnectionStatus = status;
                        return false;
                    }

                    if (CreateVideoComponents())
                    {
                        CurrentConnectionStatus = ConnectionStatus.Connected;
                    }
                    else
                    {
                        CurrentConnectionStatus = ConnectionStatus.ConnectionError;
                    }
                }
                else
                {
                    // Inputs already exist from an earlier start, so a streaming source counts as
                    // connected without probing the network.
                    if (CheckPhysicalConnection())
                    {
                        CurrentConnectionStatus = ConnectionStatus.Connected;
                    }
                    else
                    {
                        CurrentConnectionStatus = m_NetworkProtocol.GetConnectionStatus(1500);
                    }
                }

                // The device counts as started only when the resulting status is Connected.
                m_IsStarted = CurrentConnectionStatus == ConnectionStatus.Connected;

                return m_IsStarted;
            }
            catch (TimeoutException)
            {
                CurrentConnectionStatus = ConnectionStatus.ConnectionError;
                return false;
            }
            catch (Exception)
            {
                // This also covers exceptions rethrown by RegisterVideoInputSource when building
                // the components fails.
                CurrentConnectionStatus = ConnectionStatus.BadRecord;
                return false;
            }
        }

        protected override bool StopInternal(bool Deleted)
        {
            m_IsStarted = false;
            CurrentConnectionStatus = ConnectionStatus.NotStarted;

            lock (m_LockObject)
            {
                // Deleted is passed on to the video input manager when each input is unregistered.
                UnregisterVideoInputSource(Deleted);
            }

            return true;
        }

        protected override DeviceProtocol CurrentDeviceProtocol
        {
            get { return DeviceProtocol.Generic; }
        }

        public override void RefreshConnectionStatus()
        {
            if (m_NetworkProtocol == null)
            {
                // With no protocol object, a device marked as started reports ConnectionError
                // rather than NotStarted.
                CurrentConnectionStatus = m_IsStarted ? ConnectionStatus.ConnectionError : ConnectionStatus.NotStarted;
                return;
            }

            if (!m_IsStarted)
            {
                CurrentConnectionStatus = ConnectionStatus.NotStarted;
                return;
            }

            // Same shortcut as StartInternal: live streaming avoids a network probe.
            if (CheckPhysicalConnection())
            {
                CurrentConnectionStatus = ConnectionStatus.Connected;
                return;
            }

            CurrentConnectionStatus = m_NetworkProtocol.GetConnectionStatus(1500);
        }

        private bool CheckPhysicalConnection()
        {
            // True if any source of any input is a GenericVideoSource whose Streaming flag is set;
            // sources of any other type count as not streaming.
            return m_VideoInputs.Values.Any(vi => vi.VideoSourceList.Any(vs => ((vs as GenericVideoSource)?.Streaming ?? false)));
        }

        public override bool IsConnected
        {
            get { return CurrentConnectionStatus == ConnectionStatus.Connected; }
        }

        [PropertyAttribute(
            ComponentAttributeName = "device.url",
            MaxSize = 1024)]
        public override string Url
        {
            // Url reads and writes the device's StreamingUri, exposed as the device.url component
            // property limited to 1024 characters.
            get { return StreamingUri; }
            set { StreamingUri = value; }
        }

        // Private methods

        private bool CreateVideoComponents()
        {
            // Builds a single input on board input 0.
            RegisterVideoInputSource(0);
            
            // Returns true whenever registration completes; a failure surfaces as an exception
            // instead of false.
            return true;
        }

        private void RegisterVideoInputSource(int boardInput)
        {
            // The input and its one source (index 0) share this device's protocol object.
            IVideoInput vi = new GenericVideoInput(boardInput, Id, m_NetworkProtocol);
            IVideoSource vs = new GenericVideoSource(0, vi, m_NetworkProtocol);

            bool streamInitialized = false;
            try
            {
                // The stream is initialized first; streamInitialized records this so the catch
                // block only shuts down a stream that was actually started.
                vs.Base.Initialize(vs.StreamManagerStreamId);
                streamInitialized = true;

                vi.Base.AddVideoSource(vs);

                // Both objects pull their configuration with a null argument before the input is
                // handed to the manager.
                vi.GetConfigFromDestination(null);
                vs.GetConfigFromDestination(null);

                VideoInputManager.RegisterVideoInput(vi);

                // The input is tracked locally only after the manager has accepted it, so a failed
                // registration leaves the dictionary empty and the next start tries again.
                m_VideoInputs.Add(vi.VideoInputId, vi);
            }
            catch (Exception)
            {
                if (streamInitialized)
                {
                    vs.Base.Shutdown();
                }
                
                vs.Dispose();

                // The source is cleaned up and the exception rethrown so StartInternal can map it
                // to a status.
                throw;
            }
        }

        private void UnregisterVideoInputSource(bool Deleted)
        {
            // Iterates over a copy of the keys because entries are removed from the dictionary
            // inside the loop.
            foreach (string viKey in new List<string>(m_VideoInputs.Keys))
            {
                IVideoInput vi = m_VideoInputs[viKey];

                m_VideoInputs.Remove(viKey);
                VideoInputManager.UnregisterVideoInput(vi, Deleted);

                // Every source attached to the input is disposed after the input is unregistered.
                foreach (IVideoSource vs in vi.Base.VideoSourceList)
                {
                    vs.Dispose();
                }
            }       
        }

        private IVideoInputManager VideoInputManager
        {
            get
            {
                if (m_VIM == null)
                {
                    // If the service lookup returns null, nothing is cached and the lookup is
                    // repeated on the next access.
                    m_VIM = (IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");
                }

                return m_VIM;
            }
        }

        public override bool Enabled
        {
            set
            {
                // Only an actual change is applied and propagated to the inputs.
                if (Enabled != value)
                {
                    base.Enabled = value;
                    UpdateInputsEnabledState();
                }
            }
            get
            {
                return base.Enabled;
            }
        }

        #region IGenericDevice Members
        public DeviceTransport Transport { get { throw new NotImplementedException(); } }
        #endregion

        private void UpdateInputsEnabledState()
        {
            IServiceManager sm = ServiceManager.GetInstance();
            List<PropertyDescription> pdList = new List<PropertyDescription>();

            foreach (IVideoInput inp in m_VideoInputs.Values)
            {
                // The property name is the input's string form followed by ".enabled"; inputs for
                // which the service manager generates no description are skipped.
                PropertyDescription pd = sm.GeneratePropertyDescription(string.Format("{0}.enabled", inp));
                if (pd != null)
                {
                    pd.Value = Enabled;
                    pdList.Add(pd);
                }
            }

            // All changed properties are sent to the video input manager in one call, and only
            // when there is at least one and the manager implements IService.
            if (pdList.Count > 0)
            {
                IService vserv = VideoInputManager as IService;
                if (vserv != null)
                {
                    vserv.SetProperties(pdList);
                }
            }
        }
    }
}
