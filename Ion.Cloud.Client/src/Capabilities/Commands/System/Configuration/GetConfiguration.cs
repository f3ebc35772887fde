/*
 * Handles the get-configuration command and trims its reply. CommandCalled hands the request
 * payload to the OnCommandCalled handler. When the request's IncludeMetadata is false, it then
 * walks the returned Config object graph by reflection and calls SetIncludeMetadata(false) on
 * every ConfigurationParam it reaches. IncludeCustom is left to the handler. The walk lives in the
 * response payload, which logs any exception the walk raises. The three message classes give fixed
 * codes for category-not-supported, error and success, each stamped with the UTC time of creation.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Configuration
{
    public sealed class GetConfigurationV1Command : Interfaces.ICommand<GetConfigurationV1CommandPayload, GetConfigurationV1Response>
    {
        public event Interfaces.CommandCalledHandler<GetConfigurationV1CommandPayload, GetConfigurationV1Response>? OnCommandCalled;
        [CloudFuncAttribute(Name = "system.configuration.getConfiguration.v1")]
        internal GetConfigurationV1Response? CommandCalled(GetConfigurationV1CommandPayload payload)
        {
            try
            {
                // Note we need to only control the "IncludeMetadata" aspect of the payload independently, due to the 
                // structure of the parameters passed. We leave the "IncludeCustom" to be handled by the user in their
                // handler.
                var response = this.OnCommandCalled?.Invoke(payload);
                // Only false triggers the walk; with true, Config is returned exactly as the
                // handler built it. With no handler attached the result is null either way,
                // because the dereference below throws into the catch.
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
        public string CommandName { get; } = "system.configuration.getConfiguration.v1";
    }
    public sealed class GetConfigurationV1CommandPayload : Interfaces.ICommandPayload
    {
        public string CategoryId { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to true, so a request that leaves it unset gets metadata and skips the
        /// reflection walk.
        /// </summary>
        public bool IncludeMetadata { get; set; } = true;
        public bool IncludeCustom { get; set; } = false;

        public override string ToString()
        {
            return $"Payload: ( CategoryId: {CategoryId}, IncludeMetadata: {IncludeMetadata}, IncludeCustom: {IncludeCustom} )";
        }
    }
    public sealed class GetConfigurationV1Response : BaseCommandResponse<GetConfigurationV1ResponsePayload>
    {
    }
    public sealed class GetConfigurationV1ResponsePayload : Interfaces.ICommandResponsePayload
    {
        
        public string CategoryId { get; set; } = string.Empty;
        /// <summary>
        /// Config is typed as object so the walk reaches the runtime type's properties. The default
        /// plain object has no properties, so walking an unset Config does nothing.
        /// </summary>
        public object Config { get; set; } = new object();
        private readonly ILogger m_Logger;

        public GetConfigurationV1ResponsePayload()
        {
            // Each payload instance gets its own logger, drawn from the shared LoggerProvider
            // factory and named after this class.
            m_Logger = LoggerProvider.GetInstance().LoggerFactory.CreateLogger(nameof(GetConfigurationV1ResponsePayload));
        }
        public override string ToString()
        {
            return $"Response Payload: ( CategoryId: {CategoryId}, Config: ... )";
        }
        /// <summary>
        /// Any exception from the walk, for instance one thrown by a property getter, is logged
        /// here and not rethrown. ConfigurationParam objects visited before the exception keep
        /// their new setting.
        /// </summary>
        internal void SetIncludeMetadata(bool includeMetadata)
        {
            try
            {
                this.SetIncludeMetadataInternal(Config, includeMetadata);
            } catch (Exception e)
            {
                m_Logger.LogError(e.ToString());
            }
           
        }
        /// <summary>
        /// Depth-first walk over public instance properties. Example: a Config whose list property
        /// holds two ConfigurationParam objects and a null entry calls SetIncludeMetadata on both
        /// params and returns at once for the null.
        /// </summary>
        private void SetIncludeMetadataInternal(object obj, bool includeMetadata)
        {
            if (obj == null)
            {
                return;
            }
            // A ConfigurationParam ends the descent, so its own properties are not walked.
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
                // Collections are unpacked entry by entry, so a dictionary is walked through its
                // key-value pairs.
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

    public class GetConfigurationV1CategoryNotSupportedMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode {
            get;
        } = "Error.system.configuration.getConfiguration.v1.messages.categoryNotSupported";

        /// <summary>
        /// Defaults to an empty parameters object, so the message carries no extra data.
        /// </summary>
        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new GetConfigurationV1CategoryNotSupportedMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    public class GetConfigurationV1CategoryNotSupportedMessageParams : EmptyMessageParameters
    {
    }

    public class GetConfigurationV1ErrorMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode {
            get;
        } = "Error.system.configuration.getConfiguration.v1.messages.error";

        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new GetConfigurationV1ErrorMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    public class GetConfigurationV1ErrorMessageParams : EmptyMessageParameters
    {
    }

    public class GetConfigurationV1SuccessMessage : Interfaces.IContextMessage
    {
        public DateTime Timestamp {
            get;
            set;
        } = global::System.DateTime.UtcNow;
        public string MessageCode {
            get;
        } = "Info.system.configuration.getConfiguration.v1.messages.success";

        public Ion.Cloud.Client.Interfaces.IContextMessageParameters MessageParameters { get; set; } = new GetConfigurationV1SuccessMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
    public class GetConfigurationV1SuccessMessageParams : EmptyMessageParameters
    {
    }
}
