/*
 * Declares the PWM manager as a multiple-instance service over PwmOutput that subscribes to the
 * board start and stop topics. Its bodies return fixed values or do nothing: setup, creation,
 * initialization, validation and enablement report true, and Count reads zero. SetProperties and
 * the subscriber query give null, and the static SetPwm takes a PwmOutput without using it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Ports.Pwm;
using Ion.Services.Ports.Data;

namespace Ion.Services.Ports.Pwm
{
	[ServiceVersion("1.0")]
	[Description("This is the Pwm Manager IonService")]
	[ServiceIdentifier("PwmManager")]
	[DisplayName("PwmManager")]
	[HealthCheck("PwmManager", "Pwm Manager", "internalservice", HealthCheckState.healthy)]
	public class PwmManager : BaseMultipleInstanceService<PwmOutput>, IPwmManager
	{
		#region Properties
		[Property(ComponentAttributeName = "#.count", ServiceName = "PwmManager", HttpServiceName = "io", ReadAccess = AccessLevel.Operator, IsPublic = false, IsCodeDefined = true)]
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

		private void DeletePwmOutput(BoardInfoBoard BoardId)
		{

		}

		/// <summary>
		/// Neither the board id nor isNew affects the result, so new and existing outputs both
		/// report true.
		/// </summary>
		private bool SetupPwmOutput(BoardInfoBoard boardId, bool isNew)
		{
return true;
		}

		private bool CreatePwmOutput(BoardInfoBoard BoardId)
		{
return true;
		}


		/// <summary>
		/// This method is use to modify the PWM state on this component.
		/// 
		/// This method has no return value.
		/// </summary>
		/// <param name="Pwm">
		///		The PwmOutput that holds the new settings of the component 
		/// </param>
		public static void SetPwm(PwmOutput Pwm)
		{

		}

		#region IService Members

		public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
		{
return true;
		}
		public override bool Initialize()
		{
return true;
		}

		/// <summary>
		/// Gives null rather than returning the given list, so callers can't read back which
		/// properties were applied.
		/// </summary>
		public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
		{
return null;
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
		#endregion IService Members

		#region IEventSubscribers Members

		/// <summary>
		/// Callers that enumerate subscribers must check for null before calling MoveNext.
		/// </summary>
		public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
return null;
		}

		#endregion IEventSubscribers Members
	}
}
