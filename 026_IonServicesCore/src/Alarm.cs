using System;
using System.Reflection;
using System.Xml.Serialization;

using Ion.Framework;
using Ion.Framework.Service;
using System.Runtime.CompilerServices;
using Ion.Services.Core.Data;

namespace Ion.Services.Core
{
    public class Alarm : DataObject, IAlarm
    {
        /// <summary>
        /// Shared by every Alarm. It supplies the number used in Name and AttributePrefix, and each
        /// registration reads its current value.
        /// </summary>
        private static int s_Id = 1;
        public int InstanceId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alarm(int id) : base(id)
        {
            // Registration runs before the counter moves, so the name uses the counter's value on
            // entry. For example, with s_Id = 1, new Alarm(5) is named "alarm1", and afterwards
            // s_Id = 6.
            RegisterDataObject();

            // This sets the counter outright rather than only raising it, so a smaller id moves it
            // back down.
            s_Id = id + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alarm(AlarmConfiguration ac) : base(ac)
        {
            RegisterDataObject();

            // The counter follows the configured ID in the same way as the int constructor: ID 9
            // leaves s_Id = 10.
            s_Id = ac.ID + 1;
        }

        /// <summary>
        /// Builds an alarm whose attribute values come from defaultAlarm. This constructor never
        /// changes the shared counter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alarm(int instanceId, Alarm defaultAlarm) : base(instanceId)
        {
            // InstanceId is assigned before registration, so it is already set while the name and
            // prefix are built.
            InstanceId = instanceId;
            RegisterDataObject();

            InitializeConfiguration(defaultAlarm);
        }

        /// <summary>
        /// Derives Name and AttributePrefix from the shared counter. With s_Id = 3 this gives
        /// "alarm3" and "alarm.3".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterDataObject()
        {
            Name = "alarm" + s_Id;
            AttributePrefix = "alarm." + s_Id;

            GeneralConfiguration = AlarmGeneralConfiguration.GetInstance();
        }

        /// <summary>
        /// Copies defaults from defaultAlarm into every public property that carries a
        /// PropertyAttribute. Properties without the attribute, such as IsFixed, are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeConfiguration(Alarm defaultAlarm)
        {
            foreach (PropertyInfo propInfo in GetType().GetProperties()) 
            {
                // The true argument also finds the attribute when it is declared on an overridden
                // base property.
                PropertyAttribute attribute = Attribute.GetCustomAttribute(propInfo, typeof(PropertyAttribute), true) as PropertyAttribute;

                if (attribute != null)
                {
                    // The default is applied before the property is created, so the property is
                    // created with the template's value in place.
                    SetDefaultValue(attribute, defaultAlarm);
                    CreateProperty(propInfo, attribute);
                }
            }
        }

        /// <summary>
        /// Only ever raises the counter, keeping future numbers above any id already in use. With
        /// s_Id = 4, passing 7 gives 8, passing 4 gives 5, and passing 2 leaves it at 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            if (NewMaxUniqId >= s_Id)
            {
                s_Id = NewMaxUniqId + 1;
            }
        }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.name", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 32)]
        public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.type", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
        public global::Ion.Framework.AlarmType Type { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(global::Ion.Framework.AlarmType); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public bool IsFixed { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.topic", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 1024)]
        public string Topic { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.triggeronargname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string TriggerOnArgName { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.defaulttriggeronargvalue", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 32)]
        public string DefaultTriggerOnArgValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.triggeroffargname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string TriggerOffArgName { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.defaulttriggeroffargvalue", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 32)]
        public string DefaultTriggerOffArgValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.sourceargname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string SourceArgName { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.sourceargname2", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string SourceArgName2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.filteronsourcevalue", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
        public bool FilterOnSourceValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.alarmuniqueid", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string AlarmUniqueId { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        public int AlarmUniqueIdHash { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        /// <summary>
        /// Whether the alarm waits for its trigger-off event before it can trigger again (AlarmConfiguration guards it to false).
        /// </summary>
        public bool TriggerBalancingEn
        {
            get { return System.Convert.ToBoolean(m_Configuration["TriggerBalancingEn"]); }
            set { m_Configuration["TriggerBalancingEn"] = value; }
        }

        /// <summary>
        /// Retention is limited to the range 1 to 365 days.
        /// </summary>
        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.recordingretentiontime", MinValue = 1, MaxValue = 365, MeasuringUnit = "days", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
        public uint RecordingRetentionTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0u; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsAttributeActive()
        {
            return true;
        }
    }
}
