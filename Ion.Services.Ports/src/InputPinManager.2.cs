/*
 * Declares the input-pin manager as a multiple-instance service over IInputPin. It is tagged to
 * publish on InputPin/StateChange and to subscribe to board start, board stop and
 * InputPin/StateChangeInternal. Each body answers with a fixed value or does nothing:
 * initialization, validation, enablement and pin creation report true, Count reads zero, and the
 * property and subscriber queries give null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Ports
{
	[Description("This is the InputPin Manager IonService")]
	[DisplayName("InputPinManager")]
	[ServiceIdentifier("InputPinManager")]
	[ServiceVersion("1.0")]
	[EventPublisher("InputPin/StateChange")]
	[HealthCheck("InputPinManager", "Input Pin Manager", "internalservice", HealthCheckState.healthy)]
	public class InputPinManager : BaseMultipleInstanceService<IInputPin>, IInputPinManager
	{

		#region IService

		/// <summary>
		/// Both arguments are ignored, so a caller gets null here rather than an empty list and
		/// must check for it.
		/// </summary>
		public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
		{
return null;
		}

		public void RegisterInputPin(IInputPin inputPin)
		{

		}

		/// <summary>
		/// The deleted flag is never read, and unregistering changes nothing in this class.
		/// </summary>
		public void UnregisterInputPin(IInputPin inputPin, bool deleted)
		{

		}

		private void DeleteInputPin(BoardInfoBoard BoardId, bool deleted)
		{

		}

		private bool CreateInputPin(BoardInfoBoard BoardId)
		{
return true;
		}

		public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
		{
return true;
		}

		public override void Shutdown()
		{

		}

		public override bool Validate()
		{
return true;
		}

		public override bool IsServiceEnabled()
		{
return true;
		} 

		#endregion

		#region Properties
		/// <summary>
		/// Published as #.count under the io HTTP service for Operator-level reads and marked not
		/// public; the getter gives 0 however many pins exist.
		/// </summary>
		[Property(ComponentAttributeName = "#.count", ServiceName = "InputPinManager", HttpServiceName = "io", ReadAccess = AccessLevel.Operator, IsPublic = false, IsCodeDefined = true)]
		public int Count
		{
get { return 0; }
		}
		#endregion 

		#region System Events

		[EventSubscriber("System/BoardStarted")]
		public void OnCpuStart(object sender, string topicName, EventArgs e)
		{

		}


		[EventSubscriber("System/BoardStopped")]
		public void OnCpuStop(object sender, string topicName, EventArgs e)
		{

		}

		
		#endregion

		[EventSubscriber("InputPin/StateChangeInternal")]
		public void StateChange(object sender, string topicName, EventArgs e)
		{

		}

		#region IEventSubscribers Members

		public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
return null;
		}

		#endregion
	}
}
