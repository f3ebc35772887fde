/*
 * Obtains an upload address from a broker over MQTT 5 with TLS. Connect validates its arguments,
 * opens a client and subscribes to a command topic. It then publishes an empty request and a
 * status payload, and blocks until the receive handler stores the address and signals a
 * manual-reset event. The client field, the topic strings, the address and that event are shared
 * by Connect, Disconnect and the handler, which runs on the MQTT library's callback path. A failed
 * Connect undoes its own steps in its finally block, so the instance can be connected again.
 */
using Ion.Clearance.Common;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Formatter;
using Ion.Framework.Logging;
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Clearance.GARSAVIK
{
    /// <summary>
    /// This class provides a simple interface to get url to upload evidence and metadata to the clearance's cloud using MQTT.
    /// </summary>
    public class GarsaVikClearanceMqtt : IClearanceUploadUrlFetcher
    {
        #region Constructor
        public GarsaVikClearanceMqtt(ILogger logger)
        {
            m_Logger = logger;
        }
        #endregion

        #region IClearanceUploadUrlFetcher
        /// <summary>
        /// Returns false only when a client already exists or an argument is bad, and logs why. Any
        /// failure after the client is created is thrown to the caller once the finally block has
        /// cleaned up. True means an address has arrived and Url holds it.
        /// </summary>
        public bool Connect(string broker, int port, string customerId, string clientId, string deviceName, string username, string password)
        {
            bool connectedToMqttClient = false;
            bool connectedToDevice = false;
            bool completed = false;

            // With customerId "C1" and clientId "X", the command prefix is
            // "UEMS2/C1/01/X/command/" and the status prefix is "UEMS2/C1/01/X/". The topic
            // suffixes are appended below.
            var commandTopic = $"UEMS2/{customerId}/{m_DeviceType}/{clientId}/command/";
            var statusTopic = $"UEMS2/{customerId}/{m_DeviceType}/{clientId}/";

            // A non-null client marks an open session, so a second Connect is refused rather than
            // replacing a live client.
            if (m_MqttClient != null)
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    "GarsaVikClearanceMqtt::Connect: Device was already connected to the clearance MQTT!");
                return false;
            }

            if (string.IsNullOrEmpty(broker))
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    "GarsaVikClearanceMqtt::Connect: parameter broker is null or empty");
                return false;
            }

            if (string.IsNullOrEmpty(customerId))
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    "GarsaVikClearanceMqtt::Connect: parameter customerId is null or empty");
                return false;
            }

            if (string.IsNullOrEmpty(clientId))
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    "GarsaVikClearanceMqtt::Connect: parameter clientId is null or empty");
                return false;
            }

            if (string.IsNullOrEmpty(deviceName))
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    "GarsaVikClearanceMqtt::Connect: parameter deviceName is null or empty");
                return false;
            }

            if (string.IsNullOrEmpty(username))
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    "GarsaVikClearanceMqtt::Connect: parameter username is null or empty");
                return false;
            }

            if (string.IsNullOrEmpty(password))
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    "GarsaVikClearanceMqtt::Connect: parameter password is null or empty");
                return false;
            }

            if ((port < 1) || (port > 65535))
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    $"GarsaVikClearanceMqtt::Connect: parameter port is {port}. The port should be between 1 and 65535");
                return false;
            }

            // Clearing the address and resetting the event before anything is sent stops an
            // address or signal left over from an earlier session from satisfying the wait below.
            // Url stays null until a reply comes.
            m_Url = null;
            m_EventWaitUrl.Reset();

            // Stored in fields because Disconnect and the receive handler need the same topics
            // after Connect returns.
            m_PublishStatusTopic = statusTopic + "status";
            m_SubscribeUploadSignatureTopic = commandTopic + "uploadsignature";
            m_PublishUploadSignatureTopic = statusTopic + "uploadsignature";

            try
            {

                // Assigned before connecting, so IsConnected already reads true during the
                // attempt; the finally block clears it again if the attempt fails.
                m_MqttClient = m_Factory.CreateMqttClient();

                MqttClientOptions options = new MqttClientOptionsBuilder()
                    .WithTcpServer(broker, port, System.Net.Sockets.AddressFamily.Unspecified)
                    .WithCredentials(username, password)
                    .WithClientId(clientId)
                    .WithTlsOptions(op => op.UseTls(true))
                    .WithProtocolVersion(MqttProtocolVersion.V500)
                    .Build();

                // Handlers are attached before ConnectAsync so no callback, including the reply
                // carrying the address, can arrive unhandled.
                m_MqttClient.ConnectedAsync += ConnectedTask;
                m_MqttClient.ApplicationMessageReceivedAsync += ApplicationMessageReceived;

                var connectTask = m_MqttClient.ConnectAsync(options);
                // Each MQTT step waits synchronously for at most MQTT_TIMEOUT_MS. A faulted task
                // makes Wait throw, which also ends in the finally block.
                if (!connectTask.Wait(MQTT_TIMEOUT_MS))
                {
                    throw new TimeoutException("Connection to the MQTT server failed.");
                }
                if (connectTask.Result.ResultCode != MqttClientConnectResultCode.Success)
                {
                    throw new Exception("Connection to the MQTT server did not succeed.");
                }
                // From here on the finally block must disconnect, because the broker has accepted
                // the connection.
                connectedToMqttClient = true;

                // The subscription has to exist before anything is published, otherwise a fast
                // reply on the command topic would be missed.
                var subscribeTask = m_MqttClient.SubscribeAsync(
                    new MqttTopicFilterBuilder().WithTopic(m_SubscribeUploadSignatureTopic).Build());
                if (!subscribeTask.Wait(MQTT_TIMEOUT_MS))
                {
                    throw new TimeoutException("Subscribing to the upload signature topic timeout!");
                }
                if (subscribeTask.Result == null)
                {
                    throw new Exception("Subscribe to the upload signature topic did not succeed.");
                }

                // An empty message goes to the upload signature topic. The wait further down ends
                // only when a message arrives on the subscribed command topic.
                var publishTask = m_MqttClient.PublishAsync(
                    new MqttApplicationMessageBuilder()
                        .WithTopic(m_PublishUploadSignatureTopic)
                        .WithPayload("")
                        .WithQualityOfServiceLevel(MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce)
                        .Build());
                if (!publishTask.Wait(MQTT_TIMEOUT_MS))
                {
                    throw new TimeoutException("Publishing to the upload signature topic timeout!");
                }
                if (!publishTask.Result.IsSuccess)
                {
                    throw new Exception("publish to the upload signature topic did not succeed.");
                }

                // The ON payload goes to the status topic after the empty message. Once it is
                // sent, any later failure is answered with the OFF payload.
                var startUploadTask = m_MqttClient.PublishAsync(
                    new MqttApplicationMessageBuilder()
                        .WithTopic(m_PublishStatusTopic)
                        .WithPayload(CLEARANCE_UPLOAD_ON)
                        .WithQualityOfServiceLevel(MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce)
                        .Build());
                if (!startUploadTask.Wait(MQTT_TIMEOUT_MS))
                {
                    throw new TimeoutException("Publishing to the status topic timeout!");
                }
                if (!startUploadTask.Result.IsSuccess)
                {
                    throw new Exception("publish to the status topic did not succeed.");
                }

                connectedToDevice = true;

                // Blocks the calling thread for up to URL_FETCHING_TIMEOUT_MS until
                // ApplicationMessageReceived calls Set. The event is manual-reset, so a reply that
                // arrived before this line still passes the wait.
                if (!m_EventWaitUrl.WaitOne(URL_FETCHING_TIMEOUT_MS))
                {
                    throw new TimeoutException("Waiting for the MQTT url for too long...");
                }

                // Set last, so every earlier throw leaves it false and triggers the rollback.
                completed = true;

                return true;
            }
            finally
            {
                // Runs only on failure and undoes the steps in reverse. It sends OFF if ON was
                // sent, then disconnects if the broker accepted the connection, and clears the
                // client either way.
                if (!completed)
                {
                    if (connectedToDevice)
                    {
                        // A failed publish (the broker connection may be gone) is only logged, so
                        // the disconnect and the clearing below still run.
                        try
                        {
                            var stopUploadTask = m_MqttClient.PublishAsync(
                                new MqttApplicationMessageBuilder()
                                    .WithTopic(m_PublishStatusTopic)
                                    .WithPayload(CLEARANCE_UPLOAD_OFF)
                                    .WithQualityOfServiceLevel(MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce)
                                    .Build());
                            if (!stopUploadTask.Wait(MQTT_TIMEOUT_MS))
                            {
                                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                                    "GarsaVikClearanceMqtt::Connect: Publishing to the status topic during error handling timeout!");
                            }
                        }
                        catch (Exception e)
                        {
                            m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                                $"GarsaVikClearanceMqtt::Connect: Publishing to the status topic during error handling failed: {e}");
                        }
                    }

                    if (connectedToMqttClient)
                    {
                        m_MqttClient.DisconnectAsync();
                    }
                    // Clearing the field lets a later Connect pass the existing-client check; the
                    // exception that led here still propagates.
                    m_MqttClient = null;
                }
            }
        }

        /// <summary>
        /// Sends OFF to the status topic and then tears down the client. A failed or timed-out
        /// publish is only logged, so the teardown in finally still happens.
        /// </summary>
        public void Disconnect()
        {
            if (m_MqttClient == null)
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    "GarsaVikClearanceMqtt::Disconnect: Device wasn't connected!");
                return;
            }

            try
            {
                var publishTask = m_MqttClient.PublishAsync(
                    new MqttApplicationMessageBuilder()
                        .WithTopic(m_PublishStatusTopic)
                        .WithPayload(CLEARANCE_UPLOAD_OFF)
                        .WithQualityOfServiceLevel(MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce)
                        .Build());
                if (!publishTask.Wait(MQTT_TIMEOUT_MS))
                {
                    throw new TimeoutException("Publishing to the status topic timeout!");
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_ERROR,
                    $"GarsaVikClearanceMqtt::Disconnect: Disconnect failed: {e}");
            }
            finally
            {
                // The disconnect is started and the field is cleared straight away, so IsConnected
                // turns false as soon as this returns.
                m_MqttClient.DisconnectAsync();
                m_MqttClient = null;
            }
        }

        /// <summary>
        /// Keeps its value after Disconnect; only the next Connect clears it.
        /// </summary>
        public string Url => m_Url;

        public bool IsConnected => m_MqttClient != null;

        #endregion

        #region Private Methods
        private Task ConnectedTask(MqttClientConnectedEventArgs args)
        {
            m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_DEBUG, 
                "Connected to MQTT Broker!");
            return Task.CompletedTask;
        }

        private Task ApplicationMessageReceived(MqttApplicationMessageReceivedEventArgs args)
        {
            // Only the segment's own bytes are the payload; its array may be longer.
            var payloadSegment = args.ApplicationMessage.PayloadSegment;
            string payload = Encoding.UTF8.GetString(payloadSegment.Array, payloadSegment.Offset, payloadSegment.Count);
            m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_DEBUG, 
                "Received `" + 
                payload + "` from `" 
                + args.ApplicationMessage.Topic + "` topic");

            // Messages on other topics are only logged. Each message on this topic overwrites the
            // address, and a Set on an already signalled event has no further effect.
            if (args.ApplicationMessage.Topic == m_SubscribeUploadSignatureTopic)
            {
                // The first 4 characters of the payload are dropped, and the remainder is used as
                // the address. A payload shorter than 4 characters carries no address and leaves
                // it empty.
                m_Url = payload.Substring(Math.Min(4, payload.Length));
                m_Logger.Log(TraceModule.TRACE_MODULE_USER_APPLICATION, TraceLevel.TRACE_LEVEL_DEBUG, 
                    "receive url: " + m_Url);
                m_EventWaitUrl.Set();
            }

            return Task.CompletedTask;
        }
       
        #endregion

        #region Private Fields
        private string m_Url = "";

        /// <summary>
        /// Applied to each MQTT step separately. Connect, subscribe and two publishes can take up
        /// to 40 s, plus 5 s waiting for the address, and a rollback publish adds up to 10 s more.
        /// </summary>
        private const int MQTT_TIMEOUT_MS = 10000;
        private const int URL_FETCHING_TIMEOUT_MS = 5000;

        /// <summary>
        /// Static, so every instance creates its clients from one factory.
        /// </summary>
        private static readonly MqttFactory m_Factory = new MqttFactory();
        private IMqttClient m_MqttClient = null;
        private readonly ILogger m_Logger;

        /// <summary>
        /// Created unsignalled. Manual reset keeps it signalled from the reply until Connect resets
        /// it.
        /// </summary>
        private readonly EventWaitHandle m_EventWaitUrl = new EventWaitHandle(false, EventResetMode.ManualReset);

        private string m_PublishStatusTopic = "";
        private string m_SubscribeUploadSignatureTopic = "";
        private string m_PublishUploadSignatureTopic = "";

        /// <summary>
        /// Published to the status topic: the ON payload by Connect after the empty message, and
        /// the OFF payload by Disconnect and by the rollback in Connect.
        /// </summary>
        private readonly byte[] CLEARANCE_UPLOAD_ON = new byte[] { 0x01, 0x18, 0x00, 0x02, 0x00, 0x80 };
        private readonly byte[] CLEARANCE_UPLOAD_OFF = new byte[] { 0x01, 0x18, 0x00, 0x02, 0x00, 0x00 };
        /// <summary>
        /// Fills the third segment of every topic built in Connect.
        /// </summary>
        private const string m_DeviceType = "01";

        #endregion
    }
}
