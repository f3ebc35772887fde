using System;
using System.Collections;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
	/// <summary>
	/// Configures a Service including alarm persistence and transmission
	/// </summary>
	[ServiceIdentifier("NotificationService")]
	[System.ComponentModel.Description("Notification Service")]
	[System.ComponentModel.DisplayName("Notification Service")]
	[ServiceVersion("1.0")]
	[EventPublisher("System/InstancesUpdated")]
	[ServiceCategory("25BDE61C-7E15-4914-BFB6-B158EF1FD332")]
	[ServiceConfiguration("Ion.Services.Core.Data.NotificationConfiguration, Ion.Services.Core")]
	public sealed class NotificationService : BaseService, INotificationService, IEventSubscribers
	{
		#region Constructors

		public NotificationService()
		{
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Overriding the base function; not used
		/// </summary>
		public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
		{
			// Always reports success without touching storage, whatever resetConfiguration and
			// toDefault ask for.
			return true;
		}

		/// <summary>
		/// Overriding the base function; not used
		/// </summary>
		public override bool Initialize()
		{
			// Always succeeds, so startup never stops on this service.
			return true;
		}

		/// <summary>
		/// Overrides the base class implementation
		/// </summary>
		public override void Shutdown()
		{
		}

		/// <summary>
		/// Overrides the base class implementation
		/// </summary>
		public override bool Validate()
		{
			// Always passes; no configuration state is checked here.
			return true;
		}

		/// <summary>
		/// Overrides the base class implementation
		/// </summary>
		public override bool IsServiceEnabled()
		{
			// The service counts as enabled with no configuration lookup.
			return true;
		}

		/// <summary>
		/// Overrides the base class implementation
		/// </summary>
		public override string[] GetInstanceNames(string componentName)
		{
			// Returns null rather than an empty array, whatever the component name; callers must
			// handle null.
			return null;
		}

		/// <summary>
		/// Performs a validation on a component
		/// </summary>
		/// <param name="alternatePropertyName">Component or Attribute path</param>
		/// <returns>true if validation is successful, false otherwise</returns>
		public override bool IsComponentValid(string alternatePropertyName)
		{
			// Every component or attribute path passes, including null and empty.
			return true;
		}

		/// <summary>
		/// Sets the list of properties for the current service
		/// </summary>
		/// <param name="properties">List of properties with their new values</param>
		/// <returns>List of all the properties which could not be set</returns>
		public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
		{
			// Null here stands for the returned list of properties that could not be set; callers
			// must not iterate it without a null check.
			return null;
		}

		/// <summary>
		/// Saves the list of properties.
		/// </summary>
		/// <param name="propertyNames">An object that contains the names of the properties to save.</param>
		/// <returns>A generic list of property descriptions containing the names and values of the parameters that could not be saved.</returns>
		public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
		{
			// Null in place of the list of unsaved properties; callers need a null check before
			// reading it.
			return null;
		}

		/// <summary>
		/// Creates a new notification and associates it with this notification service
		/// </summary>
		/// <param name="name">name of the notification</param>
		/// <returns>the newly created notification</returns>
		public INotification CreateNotification(string name) { return null; }

		/// <summary>
		/// Remove a notification
		/// </summary>
		/// <param name="component">the component</param>
		/// <returns>return true if the notification is deleted</returns>
		public bool RemoveNotification(string component) { return true; }

		/// <summary>
		/// Takes no action with the value or the workflow context; nothing is sent.
		/// </summary>
		public void SendEmail(object value, IWorkflowContext context) { }

		/// <summary>
		/// No text message goes out from this entry point.
		/// </summary>
		public void SendSms(object value, IWorkflowContext context) { }

		/// <summary>
		/// No web request is made, and the value and context are ignored.
		/// </summary>
		public void InvokeWebService(object value, IWorkflowContext context) { }

		#endregion

		#region Private Methods

		/// <summary>
		/// Iterates thru the database and create the notifications
		/// </summary>
		private bool CreateNotifications()
		{
			// Builds nothing but still reports success, so callers proceed as if every
			// notification was created.
			return true;
		}

		/// <summary>
		/// This function will create or update an alarm workflow
		/// </summary>
		/// <param name="notification">the notification with its contents</param>
		private void CreateOrUpdateWorkflow(Notification notification)
		{
		}

		/// <summary>
		/// Remove an existing workflow
		/// </summary>
		/// <param name="notification">the notification that requires the workflow</param>
		private void RemoveWorkflow(Notification notification)
		{
		}

		/// <summary>
		/// A notification has two type of triggers, a normal ActionName/EventName pair
		/// or a notification state. 
		/// This function will create the EventName/PropertyChange string
		/// </summary>
		private string GetEventSinkInfo(NotificationTriggerSources triggerSource,
			out string conditionType,
			out string conditionValue,
			out bool expectedResult)
		{
			// Out parameters must be assigned before return; callers therefore get null type and
			// value and a false expected result.
			conditionType = null;
			conditionValue = null;
			expectedResult = false;
			// A null event sink string means callers cannot tell an unmatched trigger from an
			// unsupported one.
			return null;
		}

		private string GenerateAdditionalMailMessage(EventManagerArgs args)
		{
			// Callers appending this text to a mail body must allow for null.
			return null;
		}

		/// <summary>
		/// This function will look in queued mail notification table to move to processing any bucket which is due to  be processed
		/// </summary>
		private void ProcessMailNotificationQueued()
		{
		}

		#endregion

		#region IService interface
		/// <summary>
		/// Get the subscribed topics
		/// </summary>
		/// <returns> Enumerator of subscribed topics</returns>
		public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			// Returns null instead of an empty enumerator, so a foreach over it throws
			// NullReferenceException.
			return null;
		}

		/// <param name="sender">the origin of the event</param>
		/// <param name="topicName">the topic the sender has posted an update to</param>
		/// <param name="e">the event arguments</param>
		[EventSubscriber("System/OnServiceRegistered")]
		private void OnServiceRegistered(object sender, string topicName, EventArgs e)
		{
		}

		/// <param name="sender">the origin of the event</param>
		/// <param name="topicName">the topic the sender has posted an update to</param>
		/// <param name="e">the event arguments</param>
		[EventSubscriber("System/OnAgentStarted")]
		private void OnAgentStarted(object sender, string topicName, EventArgs e)
		{
		}


		#endregion
	}
}
