/*
 * Fetches an upload URL over MQTT 5.0 with TLS. Connect checks its arguments and builds device
 * topics from the customer and client ids. It then connects, subscribes to the reply topic, and
 * publishes an empty request and an ON status payload. Next it blocks until
 * ApplicationMessageReceived, run from the client's callback, stores the URL and sets a shared
 * manual-reset event. If a step after client creation fails or times out, Connect publishes OFF if
 * ON already went out, disconnects if connected, drops the client, and lets the exception reach
 * the caller; Disconnect publishes OFF and drops the client.
 */
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Formatter;
using MQTTnet.Protocol;
using System;
using System.Text;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Ion.Clearance.Common;
using Ion.Framework.Logging;


namespace Ion.Clearance.GARSAVIK
{
    public class GarsavikClearanceMqtt : IClearanceUploadUrlFetcher
    {
        /// <summary>
        /// Bound, in milliseconds, on each blocking wait for a connect, subscribe or publish task.
        /// </summary>
        private const int MQTT_TIMEOUT_MS = 10000;
        /// <summary>
        /// Bound, in milliseconds, on how long Connect waits for the URL reply after the ON status
        /// has been published.
        /// </summary>
        private const int URL_FETCHING_TIMEOUT_MS = 5000;
        /// <summary>
        /// Third segment of every topic built in Connect.
        /// </summary>
        private const string m_DeviceType = "01";
        /// <summary>
        /// Shared by all instances; each Connect attempt creates its own client from it.
        /// </summary>
        private static readonly MqttFactory m_Factory = new MqttFactory();
        /// <summary>
        /// Non-null from the start of a Connect attempt until that attempt fails or Disconnect
        /// runs; IsConnected reads only this field.
        /// </summary>
        private IMqttClient m_MqttClient;
        private readonly ILogger m_Logger;
        /// <summary>
        /// Written by the message handler; Connect resets it to null, so Url stays null until a
        /// reply arrives.
        /// </summary>
        private string m_Url = "";
        private string m_PublishStatusTopic = "";
        private string m_SubscribeUploadSignatureTopic = "";
        /// <summary>
        /// Manual reset: once the handler sets it, it stays signalled until the next Connect resets
        /// it, so a reply that lands just before WaitOne is not lost.
        /// </summary>
        private readonly EventWaitHandle m_EventWaitUrl = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Status payloads sent on the status topic: ON after the upload request, OFF when a
        /// Connect fails after ON went out and in Disconnect.
        /// </summary>
        private readonly byte[] CLEARANCE_UPLOAD_ON = { 0x01, 0x18, 0x00, 0x02, 0x00, 0x80 };
        private readonly byte[] CLEARANCE_UPLOAD_OFF = { 0x01, 0x18, 0x00, 0x02, 0x00, 0x00 };

        public GarsavikClearanceMqtt(ILogger logger)
        {
            m_Logger = logger;
        }


        /// <summary>
        /// Returns false without touching the network when a client is already held or an argument
        /// is invalid; past that it returns true or throws, because the try block has no catch. The
        /// three flags record how far the sequence got, so the finally block undoes only those
        /// steps.
        /// </summary>
        public bool Connect(string broker, int port, string customerId, string clientId, string deviceName, string username, string password)
        {
            bool connected = false;
            bool publish = false;
            bool success = false;

            // With customerId "cust" and clientId "dev", commandTopic is
            // "UEMS2/cust/01/dev/command/" and baseTopic is "UEMS2/cust/01/dev/". The request then
            // goes to "UEMS2/cust/01/dev/uploadsignature" and the reply is expected on
            // "UEMS2/cust/01/dev/command/uploadsignature".
            string commandTopic = "UEMS2/" + customerId + "/" + m_DeviceType + "/" + clientId + "/command/";
            string baseTopic = "UEMS2/" + customerId + "/" + m_DeviceType + "/" + clientId + "/";
            string publishSignatureTopic = baseTopic + "uploadsignature";

            // Checked first, so a held client is never replaced by a second Connect.
            if (m_MqttClient != null)
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    "GarsaVikClearanceMqtt::Connect: Device was already connected to the clearance MQTT!");
                return false;
            }
            if (String.IsNullOrEmpty(broker))
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    "GarsaVikClearanceMqtt::Connect: parameter broker is null or empty");
                return false;
            }
            if (String.IsNullOrEmpty(customerId))
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    "GarsaVikClearanceMqtt::Connect: parameter customerId is null or empty");
                return false;
            }
            if (String.IsNullOrEmpty(clientId))
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    "GarsaVikClearanceMqtt::Connect: parameter clientId is null or empty");
                return false;
            }
            if (String.IsNullOrEmpty(deviceName))
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    "GarsaVikClearanceMqtt::Connect: parameter deviceName is null or empty");
                return false;
            }
            if (String.IsNullOrEmpty(username))
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    "GarsaVikClearanceMqtt::Connect: parameter username is null or empty");
                return false;
            }
            if (String.IsNullOrEmpty(password))
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    "GarsaVikClearanceMqtt::Connect: parameter password is null or empty");
                return false;
            }
            if (port < 1 || port > 65535)
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    "GarsaVikClearanceMqtt::Connect: parameter port is " + port +
                    ". The port should be between 1 and 65535");
                return false;
            }

            // Reset variable
            m_Url = null;
            // Clearing the URL and the event here keeps a reply from an earlier session from
            // satisfying this attempt's wait.
            m_EventWaitUrl.Reset();

            // Initialize topics
            m_PublishStatusTopic = baseTopic + "status";
            m_SubscribeUploadSignatureTopic = commandTopic + "uploadsignature";

            try
            {
                // Creating the mqtt options
                // Open the connection
                m_MqttClient = m_Factory.CreateMqttClient();
                MqttClientOptions options = new MqttClientOptionsBuilder()
                    .WithTcpServer(broker, port)
                    .WithCredentials(username, password)
                    .WithClientId(clientId)
                    .WithTlsOptions(op => op.UseTls(true))
                    .WithProtocolVersion(MqttProtocolVersion.V500)                
                    .Build();
                
                m_MqttClient.ConnectedAsync += ConnectedTask;
                m_MqttClient.ApplicationMessageReceivedAsync += ApplicationMessageReceived;

                var connectTask = m_MqttClient.ConnectAsync(options);
                // A timeout or a non-success result code throws. With connected still false, the
                // finally block then nulls the client without requesting a disconnect.
                if (!connectTask.Wait(MQTT_TIMEOUT_MS))
                    throw new TimeoutException($"Connection to the MQTT server failed. Broker: {broker} Port: {port}");
                if (connectTask.Result.ResultCode != MqttClientConnectResultCode.Success)
                    throw new InvalidOperationException(
                        $"Connection to the MQTT server did not succeed. Broker: {broker} Port: {port}");
                connected = true;
                
                
                // publish the ON message until the connection close
                var subscribeTask = m_MqttClient.SubscribeAsync(
                    new MqttTopicFilterBuilder().WithTopic(m_SubscribeUploadSignatureTopic).Build());
                if (!subscribeTask.Wait(MQTT_TIMEOUT_MS))
                    throw new TimeoutException("Subscribing to the upload signature topic timeout!");
                if (subscribeTask.Result == null)
                    throw new InvalidOperationException("Subscribe to the upload signature topic did not succeed.");
                // The request has an empty payload and is published only after the subscribe has
                // completed, so the reply on the command topic reaches ApplicationMessageReceived.
                var clearanceTopic = new MqttApplicationMessageBuilder()
                    .WithTopic(publishSignatureTopic)
                    .WithPayload("")
                    .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtMostOnce)
                    .Build();
                var publishSignatureTask = m_MqttClient.PublishAsync(clearanceTopic);
                if (!publishSignatureTask.Wait(MQTT_TIMEOUT_MS))
                    throw new TimeoutException("Publishing to the upload signature topic timeout!");
                if (!publishSignatureTask.Result.IsSuccess)
                    throw new InvalidOperationException("Publish to the upload signature topic did not succeed.");
                var clearanceOnMessage = new MqttApplicationMessageBuilder()
                    .WithTopic(m_PublishStatusTopic)
                    .WithPayload(CLEARANCE_UPLOAD_ON)
                    .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtMostOnce)
                    .Build();
                var publishStatusTask = m_MqttClient.PublishAsync(clearanceOnMessage);
                if (!publishStatusTask.Wait(MQTT_TIMEOUT_MS))
                    throw new TimeoutException("Publishing to the status topic timeout!");
                if (!publishStatusTask.Result.IsSuccess)
                    throw new InvalidOperationException("Publish to the status topic did not succeed.");

                // From here on the ON status has gone out, so a failure below also makes the
                // finally block publish OFF.
                publish = true;
                // Blocks this thread until the handler sets the event or 5 s pass.
                if (!m_EventWaitUrl.WaitOne(URL_FETCHING_TIMEOUT_MS))
                {
                    throw new TimeoutException("Waiting for the MQTT url for too long...");
                }
                success = true;
            }
            finally
            {
                // Runs for every failure past the argument checks, including thrown exceptions,
                // which continue to the caller once this block ends.
                if (!success)
                {
                    if (publish)
                    {
                        // publish the OFF message; a failure (the broker connection may be gone) is
                        // only logged, so the disconnect and reset below still run
                        try
                        {
                            var clearanceOffMessage = new MqttApplicationMessageBuilder()
                                .WithTopic(m_PublishStatusTopic)
                                .WithPayload(CLEARANCE_UPLOAD_OFF)
                                .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtMostOnce)
                                .Build();
                            if (!m_MqttClient.PublishAsync(clearanceOffMessage).Wait(MQTT_TIMEOUT_MS))
                            {
                                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                                    "GarsaVikClearanceMqtt::Connect: Publishing to the status topic during error handling timeout!");
                            }
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                                $"GarsaVikClearanceMqtt::Connect: Publishing to the status topic during error handling failed: {ex}");
                        }
                    }
                    // Disconnect is requested only if the broker accepted the connection; the
                    // client is dropped either way, so a later Connect can start again.
                    if (connected)
                    {
                        m_MqttClient.DisconnectAsync();
                    }
                    m_MqttClient = null;
                }
            }

            return success;
        }

        /// <summary>
        /// Publishes OFF, logging rather than throwing on a timeout or error, then always requests
        /// a disconnect and drops the client. A call with no client only logs a warning.
        /// </summary>
        public void Disconnect()
        {
            if (m_MqttClient == null)
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    "GarsaVikClearanceMqtt::Disconnect: Device wasn't connected!");
                return;
            }

            try
            {
                var clearanceOffMessage = new MqttApplicationMessageBuilder()
                    .WithTopic(m_PublishStatusTopic)
                    .WithPayload(CLEARANCE_UPLOAD_OFF)
                    .WithQualityOfServiceLevel(MqttQualityOfServiceLevel.AtMostOnce)
                    .Build();
                if (!m_MqttClient.PublishAsync(clearanceOffMessage).Wait(MQTT_TIMEOUT_MS))
                {
                    throw new TimeoutException("Publishing to the status topic timeout!");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.WARNING,
                    $"GarsaVikClearanceMqtt::Disconnect: Disconnect failed: {ex}");
            }
            finally
            {
                m_MqttClient.DisconnectAsync();
                m_MqttClient = null;
            }
        }

        /// <summary>
        /// Null from the start of a Connect until a reply arrives; after a reply, it holds the text
        /// that follows the four-character prefix.
        /// </summary>
        public string Url => m_Url;
        /// <summary>
        /// True whenever a client object is held, including during a Connect attempt; it does not
        /// query the broker.
        /// </summary>
        public bool IsConnected => m_MqttClient != null;

        private Task ConnectedTask(MqttClientConnectedEventArgs args)
        {
            m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.DEBUG, "Connected to MQTT Broker!");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called by the client for each received message. Every message is logged, but only the
        /// upload-signature reply topic sets the URL.
        /// </summary>
        private Task ApplicationMessageReceived(MqttApplicationMessageReceivedEventArgs args)
        {
            // Only the segment's own bytes are the payload; its array may be longer.
            var payloadSegment = args.ApplicationMessage.PayloadSegment;
            string payload = Encoding.UTF8.GetString(payloadSegment.Array, payloadSegment.Offset, payloadSegment.Count);
            m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.DEBUG, "Received `" + 
                    payload + "` from `" + 
                                        args.ApplicationMessage.Topic + "` topic");
            if(args.ApplicationMessage.Topic == m_SubscribeUploadSignatureTopic)
            {
                // We need to remove the first 4 characters that represents the url length; a reply
                // shorter than that carries no url, which leaves Url empty
                m_Url = payload.Substring(Math.Min(4, payload.Length));
                m_Logger.Log(TraceModule.TRACE_CLEARANCE, TraceLevel.DEBUG, "receive url: " + m_Url);
                // This releases the WaitOne in Connect. A reply that arrives after Connect has
                // timed out still sets Url and the event, and the next Connect resets both.
                m_EventWaitUrl.Set(); // Let's inform the connect the mqtt reply has been received
            }
            return Task.CompletedTask;
        }
    }
}
