/*
 * A message is a dictionary of string properties plus a payload, and each typed property below is
 * only a view over one fixed key in that dictionary. Reading returns the stored string, or null
 * when the key is absent. Writing null removes the key, and any other value overwrites it.
 * CreationTimeUtc is the one typed property that converts its value: it is stored as a UTC
 * timestamp string with millisecond precision and parsed back on read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ion.Cloud.Client.AzureIotHubMqttClient
{
    internal class Message
    {
        /// <summary>
        /// Properties is the only backing store for every typed accessor, so writing a raw key here
        /// has the same effect as the matching typed setter. The internal setter keeps code outside
        /// this assembly from swapping out the whole dictionary.
        /// </summary>
        public Dictionary<string, string> Properties { get; internal set; } = new();
        public Payload Payload { get; set; }

        // For more information on properties, see:
        // https://learn.microsoft.com/en-us/azure/iot-hub/iot-hub-mqtt-support
        public const string MESSAGE_ID_PROPERTY_KEY = "$.mid";
        public const string CORRELATION_ID_PROPERTY_KEY = "$.cid";
        public const string CREATION_TIME_UTC_PROPERTY_KEY = "$.ctime";
        public const string CONTENT_TYPE_PROPERTY_KEY = "$.ct";
        public const string CONTENT_ENCODING_PROPERTY_KEY = "$.ce";
        public const string MESSAGE_SCHEMA_PROPERTY_KEY = "$.schema";

        public string MessageId
        {
            // TryGetValue turns a missing key into null instead of throwing, and the other string
            // getters follow the same pattern.
            get => Properties.TryGetValue(MESSAGE_ID_PROPERTY_KEY, out var id) ? id : null;
            set
            {
                if (value == null)
                {
                    Properties.Remove(MESSAGE_ID_PROPERTY_KEY);
                }
                else
                {
                    Properties[MESSAGE_ID_PROPERTY_KEY] = value;
                }
            }
        }

        public string CorrelationId
        {
            get => Properties.TryGetValue(CORRELATION_ID_PROPERTY_KEY, out var correlationId) ? correlationId : null;
            set
            {
                if (value == null)
                {
                    Properties.Remove(CORRELATION_ID_PROPERTY_KEY);
                }
                else
                {
                    Properties[CORRELATION_ID_PROPERTY_KEY] = value;
                }
            }
        }

        public DateTime? CreationTimeUtc
        {
            get
            {
                // The stored string must match the pattern exactly, with three fraction digits and
                // a trailing Z. Any other text, such as a value without milliseconds, makes the
                // getter return null rather than throw. The two DateTimeStyles flags make the
                // parsed result a UTC DateTime.
                if (Properties.TryGetValue(CREATION_TIME_UTC_PROPERTY_KEY, out var ctime) &&
                    DateTime.TryParseExact(ctime, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime dt))
                {
                    return dt;
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    Properties.Remove(CREATION_TIME_UTC_PROPERTY_KEY);
                }
                else
                {
                    // ToUniversalTime converts Local values and treats Unspecified values as local
                    // before converting. Ticks finer than a millisecond are dropped, so reading
                    // the value back can differ from what was set.
                    Properties[CREATION_TIME_UTC_PROPERTY_KEY] = value.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
                }
            }
        }

        public string ContentType
        {
            get => Properties.TryGetValue(CONTENT_TYPE_PROPERTY_KEY, out var ct) ? ct : null;
            set
            {
                if (value == null)
                {
                    Properties.Remove(CONTENT_TYPE_PROPERTY_KEY);
                }
                else
                {
                    Properties[CONTENT_TYPE_PROPERTY_KEY] = value;
                }
            }
        }

        public string ContentEncoding
        {
            get => Properties.TryGetValue(CONTENT_ENCODING_PROPERTY_KEY, out var ce) ? ce : null;
            set
            {
                if (value == null)
                {
                    Properties.Remove(CONTENT_ENCODING_PROPERTY_KEY);
                }
                else
                {
                    Properties[CONTENT_ENCODING_PROPERTY_KEY] = value;
                }
            }
        }

        public string MessageSchema
        {
            get => Properties.TryGetValue(MESSAGE_SCHEMA_PROPERTY_KEY, out var schema) ? schema : null;
            set
            {
                if (value == null)
                {
                    Properties.Remove(MESSAGE_SCHEMA_PROPERTY_KEY);
                }
                else
                {
                    Properties[MESSAGE_SCHEMA_PROPERTY_KEY] = value;
                }
            }
        }
    }
}
