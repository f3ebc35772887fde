/*
 * Wraps one alarm's stored configuration as a DataObject whose typed properties read and write
 * named entries of m_Configuration, converting values on read. All string setters and
 * RecordingRetentionTime validate through SetChecked before storing. Every constructor obtains or
 * receives a configuration and then calls RegisterDataObject, which names the component through
 * ToString and hands the object to the service manager. After that, the id and configuration
 * constructors raise the shared s_Id counter. The instance constructor instead copies
 * attribute-marked properties from a default alarm by reflection. ToString supplies both the
 * component name and the prefix of each validation key.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using System.Runtime.CompilerServices;
using Ion.Services.Core.Data;

namespace Ion.Services.Core
{
    public class Alarm : DataObject, IAlarm
    {
        /// <summary>
        /// Shared by every Alarm: one above the highest id of the alarms built from an id or a
        /// configuration (it is only ever raised).
        /// </summary>
        private static int s_Id = 1;
        /// <summary>
        /// RegisterDataObject assigns this from Id, and every constructor calls RegisterDataObject.
        /// </summary>
        public int InstanceId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alarm(int id)
        {
            // The stored alarm of the id, created when there is none.
            m_Configuration = Configuration.CreateNew(Convert.ToString(id), "Alarm", typeof(AlarmConfiguration));
            // Registration comes after m_Configuration is assigned, so the published attributes
            // read this alarm's entries.
            RegisterDataObject();

            // The counter is only raised, so a smaller id does not move it back down.
            UpdateMaxUniqueId(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alarm(AlarmConfiguration ac)
        {
            // The reference is stored, not copied, so writes through this Alarm change ac itself.
            m_Configuration = ac;
            RegisterDataObject();

            // The counter follows the configured ID in the same way as the int constructor: ID 9
            // raises s_Id to 10.
            UpdateMaxUniqueId(ac.ID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alarm(int instanceId, Alarm defaultAlarm)
        {
            InstanceId = instanceId;
            // The configuration is keyed by the text of instanceId, for example "4" for instance
            // 4.
            m_Configuration = Configuration.CreateNew(Convert.ToString(instanceId), "Alarm", typeof(AlarmConfiguration));
            RegisterDataObject();

            // Defaults are copied after registration and go through the setters, so string and
            // retention values are checked under this alarm's name. Unlike the other constructors,
            // this one leaves s_Id unchanged.
            InitializeConfiguration(defaultAlarm);
        }

        /// <summary>
        /// Publishes the alarm's attributes under the component named after its id: alarm 3 is
        /// "alarm_3" ("alarm_3.topic", ...).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterDataObject()
        {
            // ComponentName and IncludeBoardId are set before the call that receives this object,
            // so they are in place when it registers.
            InstanceId = Id;
            ComponentName = ToString();
            IncludeBoardId = false;
            m_SvcMgr.RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Copies defaults from defaultAlarm into every writable public property that carries a
        /// PropertyAttribute. Properties without the attribute, such as IsFixed, are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeConfiguration(Alarm defaultAlarm)
        {
            // GetProperties returns the public properties in no guaranteed order, so no copied
            // property should depend on another being set first.
            foreach (PropertyInfo propInfo in GetType().GetProperties()) 
            {
                PropertyAttribute attribute = Attribute.GetCustomAttribute(propInfo, typeof(PropertyAttribute), true) as PropertyAttribute;

                // CanWrite is also true for a private setter, but InstanceId has no
                // PropertyAttribute and is skipped. AlarmUniqueIdHash has no setter and is skipped
                // too.
                if (attribute != null && propInfo.CanWrite)
                {
                    // A null defaultAlarm makes GetValue throw TargetException. A default value
                    // that fails validation throws out of the setter and stops the remaining
                    // copies.
                    propInfo.SetValue(this, propInfo.GetValue(defaultAlarm, null), null);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            // With s_Id at 1, id 5 raises it to 6, a later id 3 leaves it at 6, and id 6 raises it
            // to 7. In the default unchecked context, int.MaxValue wraps to int.MinValue.
            if (NewMaxUniqId >= s_Id)
            {
                s_Id = NewMaxUniqId + 1;
            }
        }

        /// <summary>
        /// Convert.ToString turns a missing entry into an empty string, so the string properties
        /// read "" rather than null.
        /// </summary>
        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.name", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 32)]
        public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToString(m_Configuration["Name"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("Name", value); } }

        /// <summary>
        /// The setter stores the enum name and skips validation. The getter parses it
        /// case-insensitively, so an empty or unknown stored value throws ArgumentException.
        /// </summary>
        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.type", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
        public global::Ion.Framework.AlarmType Type { [MethodImpl(MethodImplOptions.NoInlining)] get { return (global::Ion.Framework.AlarmType)Enum.Parse(typeof(global::Ion.Framework.AlarmType), Convert.ToString(m_Configuration["Type"]), true); } [MethodImpl(MethodImplOptions.NoInlining)] set { m_Configuration["Type"] = value.ToString(); } }

        /// <summary>
        /// A missing entry reads as false, because Convert.ToBoolean(null) returns false. The
        /// setter stores the value without validation.
        /// </summary>
        public bool IsFixed { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToBoolean(m_Configuration["IsFixed"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { m_Configuration["IsFixed"] = value; } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.topic", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 1024)]
        public string Topic { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToString(m_Configuration["Topic"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("Topic", value); } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.triggeronargname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string TriggerOnArgName { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToString(m_Configuration["TriggerOnArgName"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("TriggerOnArgName", value); } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.defaulttriggeronargvalue", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 32)]
        public string DefaultTriggerOnArgValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToString(m_Configuration["DefaultTriggerOnArgValue"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("DefaultTriggerOnArgValue", value); } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.triggeroffargname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string TriggerOffArgName { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToString(m_Configuration["TriggerOffArgName"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("TriggerOffArgName", value); } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.defaulttriggeroffargvalue", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 32)]
        public string DefaultTriggerOffArgValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToString(m_Configuration["DefaultTriggerOffArgValue"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("DefaultTriggerOffArgValue", value); } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.sourceargname", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string SourceArgName { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToString(m_Configuration["SourceArgName"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("SourceArgName", value); } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.sourceargname2", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string SourceArgName2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToString(m_Configuration["SourceArgName2"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("SourceArgName2", value); } }

        /// <summary>
        /// Like IsFixed, this bool is stored directly rather than through SetChecked.
        /// </summary>
        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.filteronsourcevalue", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
        public bool FilterOnSourceValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToBoolean(m_Configuration["FilterOnSourceValue"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { m_Configuration["FilterOnSourceValue"] = value; } }

        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.alarmuniqueid", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 64)]
        public string AlarmUniqueId { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToString(m_Configuration["AlarmUniqueId"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("AlarmUniqueId", value); } }

        /// <summary>
        /// Null or empty ids give 0. Any other id uses string.GetHashCode, so a real id can also
        /// hash to 0, and two different ids can collide.
        /// </summary>
        public int AlarmUniqueIdHash { [MethodImpl(MethodImplOptions.NoInlining)] get { return string.IsNullOrEmpty(AlarmUniqueId) ? 0 : AlarmUniqueId.GetHashCode(); } }

        /// <summary>
        /// Whether the alarm waits for its trigger-off event before it can trigger again (AlarmConfiguration guards it to false).
        /// </summary>
        public bool TriggerBalancingEn
        {
            // This property has no PropertyAttribute, so InitializeConfiguration does not copy it
            // from a default alarm.
            get { return System.Convert.ToBoolean(m_Configuration["TriggerBalancingEn"]); }
            set { m_Configuration["TriggerBalancingEn"] = value; }
        }

        /// <summary>
        /// The attribute declares a range of 1 to 365 days. A missing entry reads as 0, because
        /// Convert.ToUInt32(null) returns 0.
        /// </summary>
        [global::Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.recordingretentiontime", MinValue = 1, MaxValue = 365, MeasuringUnit = "days", ReadAccess = 4, HttpServiceName = "system", ServiceName = "AlarmManagerService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
        public uint RecordingRetentionTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return Convert.ToUInt32(m_Configuration["RecordingRetentionTime"]); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetChecked("RecordingRetentionTime", value); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Changing this format changes both the component name and every validation key built
            // in SetChecked.
            return "alarm_" + Id;
        }

        /// <summary>
        /// Stores the value of the entry once its attribute ("alarm_1.topic" for Topic) accepts it;
        /// a value outside its size or range throws InvalidRangeException.
        /// </summary>
        private void SetChecked(string entry, object value)
        {
            // Validation runs before the store, so a rejected value leaves the previous entry in
            // place. For example, Topic on alarm 1 is checked as "alarm_1.topic".
            AttributeValidation.Validate(this, ToString() + "." + entry.ToLowerInvariant(), value);
            m_Configuration[entry] = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsAttributeActive()
        {
            // Each PropertyAttribute names this method through IsAttributeActiveProperty. Nothing
            // in this class calls it directly, and it reports every attribute as active.
            return true;
        }
    }
}
