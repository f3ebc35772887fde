/*
 * Notification is a data object that describes one notification: its name, workflow name, trigger,
 * start and end times, SMTP and SMS recipients, subject, comments and retry settings. Each exposed
 * property carries a PropertyAttribute that ties it to a "#."-prefixed component attribute name
 * under NotificationService and the "system" HTTP service. The attribute also gives its read
 * access level and any size or range limits. As written, the getters return fixed values (true, 0
 * or null), the setters discard their input, and the constructors, RegisterDataObject and
 * UpdateMaxUniqueId have empty bodies, so no state is kept between calls.
 */
using System;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
	/// <summary>
	/// this class provides: validation of data members that need validating.
	/// getting and setting of the properties, 
	/// getting the description of each property and publishing those text values.
	/// registration of this object as a data object.
	/// </summary>
	public class Notification : Ion.Framework.Service.DataObject, INotification
	{
		/// <summary>
		/// Static, so one counter starting at 1 is shared by every Notification instance rather
		/// than held per object.
		/// </summary>
		static private int s_Id = 1;

		/// <summary>
		/// Constructor for the Notification Data Object
		/// </summary>
		/// <param name="id">the unique instance id.</param>
		public Notification(int id)
		{
		}

		/// <summary>
		/// Constructor for the Notification Data Object
		/// </summary>
		/// <param name="nc">the notification configuration object</param>
		public Notification(Data.NotificationConfiguration nc)
		{
		}

		private void RegisterDataObject()
		{
		}

		static public void UpdateMaxUniqueId(int NewMaxUniqId)
		{
		}

		#region Properties

		#region normal properties


		/// <summary>
		/// Overrides the base Enabled. The getter always reports true and the setter ignores the
		/// assigned value.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.enabled", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true)]
		public override bool Enabled
		{
			get { return true; }
			set { }
		}

		/// <summary>
		/// No PropertyAttribute, so it carries none of the component attribute metadata the other
		/// properties declare. It is read-only and returns 0.
		/// </summary>
		public int InstanceId
		{
			get { return 0; }
		}

		/// <summary>
		/// MaxSize 32 declares the length limit for this text value. WorkflowName, StartTime and
		/// EndTime declare the same limit.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.name", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true, MaxSize = 32)]
		public string Name
		{
			get { return null; }
			set { }
		}

		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.thumbnail", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true)]
		public bool Thumbnail
		{
			get { return true; }
			set { }
		}

		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.workflowname", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true, MaxSize = 32)]
		public string WorkflowName
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// The PossibleValues string names the TriggersPossibleValues property below, and
		/// IsPossibleValuesDynamic is set alongside it.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.triggers", HttpServiceName = "system", ServiceName = "NotificationService", PossibleValues = "TriggersPossibleValues", IsPossibleValuesDynamic = true, IsCodeDefined = true)]
		public string Triggers
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Read-only and without an attribute of its own. It is referred to by name from the
		/// Triggers attribute.
		/// </summary>
		public string TriggersPossibleValues
		{
			get { return null; }
		}

		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.starttime", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true, MaxSize = 32)]
		public string StartTime
		{
			get { return null; }
			set { }
		}

		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.endtime", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true, MaxSize = 32)]
		public string EndTime
		{
			get { return null; }
			set { }
		}


		/// <summary>
		/// SmtpTo, SmsTo and Subject each declare MaxSize 255.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.smtpto", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true, MaxSize = 255)]
		public string SmtpTo
		{
			get { return null; }
			set { }
		}

		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.smsto", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true, MaxSize = 255)]
		public string SmsTo
		{
			get { return null; }
			set { }
		}

		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.subject", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true, MaxSize = 255)]
		public string Subject
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// At 32768, this is the largest MaxSize declared in the class.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.comments", HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true, MaxSize = 32768)]
		public string Comments
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// The attribute declares an inclusive-looking range through MinValue 1 and MaxValue 20.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.retryqueuelength", MinValue = 1, MaxValue = 20, HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true)]
		public int RetryQueueLength
		{
			get { return 0; }
			set { }
		}

		/// <summary>
		/// The attribute declares MinValue 30 and MaxValue 120 for this value.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.retrytimeout", MinValue = 30, MaxValue = 120, HttpServiceName = "system", ServiceName = "NotificationService", IsCodeDefined = true)]
		public int RetryTimeout
		{
			get { return 0; }
			set { }
		}
		#endregion

		#endregion

		#region overrides from Object class
		/// <summary>
		/// render this object to a string (in ini format)
		/// </summary>
		public override string ToString()
		{
			// Returns null, so callers expecting ini-format text get no string at all.
			return null;
		}

		#endregion
	}
}
