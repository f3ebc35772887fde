/*
 * Exposes one numbered module's make, model, version and type as properties that the framework
 * publishes under the "system" HTTP service and SnmpAgentService, with online read access. The
 * constructor names the object after the id and backs it with an in-memory configuration built
 * from the same id. It then lists the five property names and registers the instance's attributes
 * with the ServiceManager singleton.
 */
using System;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Core;

namespace Ion.Services.Core
{
    public class NtcipModule : DataObject
    {
        private string m_Make;
        private string m_Model;
        private string m_Version;
        private NtcipModuleType m_Type;

        /// <summary>
        /// For id 3 the object name is system.module_3.
        /// </summary>
        public NtcipModule(int id) : base(string.Format("system.module_{0}", id), 0, new MemoryConfiguration(id), false, false)
        {
            AddPropertyRegInfo("DeviceNode");
            AddPropertyRegInfo("Make");
            AddPropertyRegInfo("Model");
            AddPropertyRegInfo("Version");
            AddPropertyRegInfo("Type");
            Ion.Framework.Core.ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
        
        [Ion.Framework.PropertyAttribute(IsPublic = true, HttpServiceName = "system", ServiceName = "SnmpAgentService", ReadAccess = AccessTypes.Online, ComponentAttributeName = "#.devicenode")]
        public string DeviceNode
        {
            // Constant dotted identifier with no setter or backing field, so it is the same for
            // every module instance.
            get { return ".1.3.6.1.4.1.1206.4.2.7"; }
        }

        /// <summary>
        /// The attribute declares MaxSize 255 here and for Model, and 32 for Version. The setters
        /// store whatever string they are given without checking its length.
        /// </summary>
        [Ion.Framework.PropertyAttribute(IsPublic = true, HttpServiceName = "system", ServiceName = "SnmpAgentService", ReadAccess = AccessTypes.Online, MaxSize=255, ComponentAttributeName = "#.make")]
        public string Make { get { return m_Make; } set { m_Make = value; } }

        [Ion.Framework.PropertyAttribute(IsPublic = true, HttpServiceName = "system", ServiceName = "SnmpAgentService", ReadAccess = AccessTypes.Online, MaxSize = 255, ComponentAttributeName = "#.model")]
        public string Model { get { return m_Model; } set { m_Model = value; } }

        [Ion.Framework.PropertyAttribute(IsPublic = true, HttpServiceName = "system", ServiceName = "SnmpAgentService", ReadAccess = AccessTypes.Online, MaxSize = 32, ComponentAttributeName = "#.version")]
        public string Version { get { return m_Version; } set { m_Version = value; } }

        [Ion.Framework.PropertyAttribute(IsPublic = true, HttpServiceName = "system", ServiceName = "SnmpAgentService", ReadAccess = AccessTypes.Online, ComponentAttributeName = "#.type")]
        public NtcipModuleType Type { get { return m_Type; } set { m_Type = value; } }
        
    }


}
