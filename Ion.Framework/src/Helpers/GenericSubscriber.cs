using System;

namespace Ion.Framework.Helpers
{
	/// <summary>
	/// Remoting proxy that forwards events to a local handler; a null handler makes calls do
	/// nothing.
	/// </summary>
	public class GenericSubscriber: MarshalByRefObject, IEventHandler
	{
		private IEventHandler m_RealEventHandler;

		public GenericSubscriber(IEventHandler eventHandler)
		{
			m_RealEventHandler = eventHandler;
		}

		/// <summary>
		/// To make the subscriber infinite, return a null because null marks an infinite member lease
		/// by convention
		/// </summary>
		/// <returns></returns>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void OnEventFired(string sender, string topicName, EventArgs e)
		{
			if (m_RealEventHandler != null)
				m_RealEventHandler.OnEventFired(sender, topicName, e);
		}
	}
}
