/*
 * Handles the set-configuration command. Incoming JSON for SetConfigurationV1CommandPayload goes
 * through SetConfigurationV1CommandPayloadConverter, which picks the concrete configuration class
 * for the config object from categoryId. The handler attached to OnCommandCalled then receives the
 * typed payload. When the request's IncludeMetadata is false, CommandCalled walks the Config in
 * the handler's response and sets that flag on every ConfigurationParam, as the get-configuration
 * command does. The message classes give fixed codes for unsupported category, invalid parameter,
 * invalid configuration, error and success; only the invalid-parameter message carries data, a
 * ParamId.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Configuration
{
    public sealed class SetConfigurationV1Command : Interfaces.ICommand<SetConfigurationV1CommandPayload, SetConfigurationV1Response>
    {
        public event Interfaces.CommandCalledHandler<SetConfigurationV1CommandPayload, SetConfigurationV1Response>? OnCommandCalled;
        [CloudFuncAttribute(Name = "system.configuration.setConfiguration.v1")]
        internal SetConfigurationV1Response? CommandCalled(SetConfigurationV1CommandPayload payload)
        {
            // Any exception, whether from the handler or from the call into the walk, is dropped
            // and null is returned. Without a handler the result is null whatever IncludeMetadata
            // says.
            try
            {
                var response = this.OnCommandCalled?.Invoke(payload);
                if (payload.IncludeMetadata == false)
                {
                    response.Payload.SetIncludeMetadata(payload.IncludeMetadata);
                }
                return response;
            }
            catch
            {
            }

            return null;
        }
        public string CommandName { get; } = "system.configuration.setConfiguration.v1";
    }

    /// <summary>
    /// The attribute routes every System.Text.Json read and write of this type through the
    /// converter below. This is needed because Config is an interface, and System.Text.Json cannot
    /// deserialize an interface without a concrete type.
    /// </summary>
    [JsonConverter(typeof(SetConfigurationV1CommandPayloadConverter))]
    public sealed class SetConfigurationV1CommandPayload : Interfaces.ICommandPayload
    {
        public string CategoryId { get; set; } = string.Empty;
        public bool IncludeMetadata { get; set; } = true;
        /// <summary>
        /// Config stays null after reading when the category is unknown, or when the config value
        /// is missing or JSON null.
        /// </summary>
        public Interfaces.IConfiguration Config { get; set; }

        public override string ToString()
        {
            return $"Payload: ( CategoryId: {CategoryId}, IncludeMetadata: {IncludeMetadata}, Config: ... )";
        }
    }

    public class SetConfigurationV1CommandPayloadConverter : JsonConverter<SetConfigurationV1CommandPayload>
    {
        /// <summary>
        /// Keys compare case-insensitively, so "SYSTEM.V1" selects the same class as "system.v1". A
        /// category without an entry here has its config dropped to null on read.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, Type> s_CategoryMappings = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "system.network.v1", typeof(Client.Configuration.Network.SystemNetworkConfigurationV1) },
            { "system.media.video.sources.v1", typeof(Client.Configuration.Media.Video.Sources.SystemMediaVideoSourcesConfigurationV1) },
            { "system.v1", typeof(Client.Configuration.SystemConfigurationV1) },
            { "system.positioning.static.v1", typeof(Client.Configuration.Positioning.Static.SystemPositioningStaticConfigurationV1) },
        };

        public override SetConfigurationV1CommandPayload Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // The whole object is parsed into a node tree first, so categoryId is known before
            // config is typed, whatever order the two appear in. AsObject throws if the JSON is
            // not an object.
            var root = JsonNode.Parse(ref reader).AsObject();

            // Property names are looked up exactly as written, case-sensitively under the default
            // node options. A missing categoryId becomes the empty string, which matches no
            // mapping; a non-string value throws.
            var categoryId = root["categoryId"]?.GetValue<string>() ?? string.Empty;

            // A missing includeMetadata counts as true, matching the property default.
            var includeMetadata = root["includeMetadata"]?.GetValue<bool>() ?? true;

            Interfaces.IConfiguration concreteConfig = null;
            // Example: {"categoryId":"system.v1","config":{...}} deserializes config as
            // SystemConfigurationV1. With categoryId "foo", or with "config":null, no
            // deserialization happens and Config stays null, with no error raised.
            if (root["config"] is var configNode &&
                configNode != null &&
                configNode.GetValueKind() != JsonValueKind.Null &&
                s_CategoryMappings.TryGetValue(categoryId, out var concreteType) == true)
            {
                // The caller's options are passed on, so naming policy and registered converters
                // apply to the concrete class. The target type is not
                // SetConfigurationV1CommandPayload, so this converter is not re-entered.
                concreteConfig =
                    (Interfaces.IConfiguration)JsonSerializer.Deserialize(configNode, concreteType, options);
            }

            return new SetConfigurationV1CommandPayload()
            {
                CategoryId = categoryId,
                IncludeMetadata = includeMetadata,
                Config = concreteConfig,
            };
        }

        /// <summary>
        /// Writes an anonymous object instead of value itself, because serializing the payload type
        /// would call this converter again. Casting Config to object makes the serializer use its
        /// runtime type, so the concrete class's properties are written rather than only the
        /// interface's. Output names follow the options' naming policy, so they match the names
        /// Read looks up only under a camel-case policy.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, SetConfigurationV1CommandPayload value, JsonSerializerOptions options)
        {
            // Will recursively use default serialization for the Config value
            JsonSerializer.Serialize(writer, new { value.CategoryId, value.IncludeMetadata, Config = (object)value.Config }, options);
        }
    }

    public sealed class SetConfigurationV1Response : BaseCommandResponse<SetConfigurationV1ResponsePayload>
    {
    }
    public sealed class SetConfigurationV1ResponsePayload : Interfaces.ICommandResponsePayload
    {
        public string CategoryId { get; set; } = string.Empty;
        public object Config { get; set; } = new object();
        private readonly Microsoft.Extensions.Logging.ILogger m_Logger;

        public SetConfigurationV1ResponsePayload()
        {
            m_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger(nameof(SetConfigurationV1ResponsePayload));
        }
        public override string ToString()
        {
            return $"Response Payload: ( CategoryId: {CategoryId}, Config: ... )";
        }
        /// <summary>
        /// Exceptions from the walk are logged and swallowed, so a partly walked Config can still
        /// be returned.
        /// </summary>
        internal void SetIncludeMetadata(bool includeMetadata)
        {
            try
            {
                this.SetIncludeMetadataInternal(Config, includeMetadata);
            }
            catch (Exception e)
            {
                m_Logger.LogError(e.ToString());
            }

        }
        /// <summary>
        /// Recursion stops at null and at ConfigurationParam. Other objects have their
        /// non-primitive, non-string public properties visited, with collections visited entry by
        /// entry.
        /// </summary>
        private void SetIncludeMetadataInternal(object obj, bool includeMetadata)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is Client.Configuration.ConfigurationParam)
            {
                (obj as Client.Configuration.ConfigurationParam).SetIncludeMetadata(includeMetadata);
                return;
            }
            // this is a complex type, iterate over its properties recursively
            PropertyInfo[] props = obj.GetType().GetProperties();
            foreach (var prop in props)
            {
                // skip simple props
                if (prop.PropertyType.IsPrimitive || prop.PropertyType.Equals(typeof(string)))
                {
                    continue;
                }
                var val = prop.GetValue(obj);
                if (val is IEnumerable valList)
                {
                    foreach (var entry in valList)
                    {
                        this.SetIncludeMetadataInternal(entry, includeMetadata);
                    }
                }
                else
                {
                    this.SetIncludeMetadataInternal(val, includeMetadata);
                }
            }
        }
    }

    public class SetConfigurationV1CategoryNotSupportedMessage : Interfaces.IContextMessage
    {
        /// <summary>
        /// Set to the UTC time when the message object is built; assign it again to report a
        /// different moment.
        /// </summary>
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode {
            get;
        } = "Error.system.configuration.setConfiguration.v1.messages.categoryNotSupported";

        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new SetConfigurationV1CategoryNotSupportedMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    public class SetConfigurationV1CategoryNotSupportedMessageParams : EmptyMessageParameters
    {
    }

    public class SetConfigurationV1InvalidConfigurationParamMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode {
            get;
        } = "Error.system.configuration.setConfiguration.v1.messages.invalidConfigurationParam";

        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new SetConfigurationV1InvalidConfigurationParamMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    /// <summary>
    /// Unlike the other parameter classes here, this one carries a value and prints it as (
    /// ParamId: x ).
    /// </summary>
    public class SetConfigurationV1InvalidConfigurationParamMessageParams : Interfaces.IContextMessageParameters
    {
        public string ParamId { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"( ParamId: {ParamId} )";
        }
    }

    public class SetConfigurationV1InvalidConfigurationMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp
        {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode
        {
            get;
        } = "Error.system.configuration.setConfiguration.v1.messages.invalidConfiguration";

        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new SetConfigurationV1InvalidConfigurationMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    public class SetConfigurationV1InvalidConfigurationMessageParams : EmptyMessageParameters
    {
    }

    public class SetConfigurationV1ErrorMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode {
            get;
        } = "Error.system.configuration.setConfiguration.v1.messages.error";

        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new SetConfigurationV1ErrorMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    public class SetConfigurationV1ErrorMessageParams : EmptyMessageParameters
    {
    }

    public class SetConfigurationV1SuccessMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode {
            get;
        } = "Info.system.configuration.setConfiguration.v1.messages.success";

        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new SetConfigurationV1SuccessMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    public class SetConfigurationV1SuccessMessageParams : EmptyMessageParameters
    {
    }
}
