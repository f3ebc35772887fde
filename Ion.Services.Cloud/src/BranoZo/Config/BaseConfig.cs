/*
 * Base for configuration sections that read and write a cloud configuration model T through the
 * service manager singleton. Subclasses implement GetConfig and SetConfig. SetAndSaveProperties
 * saves the collected properties and appends a message for each entry reported as not applied.
 */
using System.Collections.Generic;
using System.Linq;
using Ion.Cloud.Client.Capabilities.Commands.System.Configuration;
using Ion.Cloud.Client.Interfaces;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;

namespace Ion.Services.Cloud.BranoZo.Config
{
    internal abstract class BaseConfig<T> where T : Ion.Cloud.Client.Interfaces.IConfiguration
    {
        protected IServiceManager m_ServiceManager = null;

        protected BaseConfig()
        {
            m_ServiceManager = ServiceManager.GetInstance();
        }

        internal abstract T GetConfig();

        internal abstract T SetConfig(T cfg, List<IContextMessage> messages);

        protected virtual void SetAndSaveProperties(List<PropertyInfo> propertiesInfo, List<IContextMessage> messages)
        {
            // Entries with a null description or a null value are left out of the save, but they
            // still reach GetCommandMessage below.
            IEnumerable<PropertyDescription> properties = propertiesInfo.Select(p => p.PropertyDescription).Where(pd => pd?.Value != null);
            m_ServiceManager.SetAndSaveProperties(properties);
            messages.AddRange(GetCommandMessage(propertiesInfo));
        }

        protected static List<IContextMessage> GetCommandMessage(IEnumerable<PropertyInfo> propertiesInfo)
        {
            // Because && binds tighter than ||, an entry is reported when it has no description,
            // or when its status is neither ok nor zero. Each message carries only that entry's
            // ParamId.
            return propertiesInfo.Where(kv => kv.PropertyDescription == null ||
                                                 kv.PropertyDescription.Status != AttributeStatus.ok &&
                                                 kv.PropertyDescription.Status != AttributeStatus.ok &&
                                                 kv.PropertyDescription.Status != 0)
                .Select(kv => new SetConfigurationV1InvalidConfigurationParamMessage
                {
                    MessageParameters = new SetConfigurationV1InvalidConfigurationParamMessageParams
                    {
                        ParamId = kv.ParamId
                    }
                }).Cast<IContextMessage>().ToList();
        }
    }
}
