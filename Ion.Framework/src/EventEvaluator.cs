/*
 * Runs a background worker that checks notifications against the current State's event tree.
 * ProcessNotification queues only notifications whose topic maps to a sink. The worker hands each
 * one to its sink, records accepted ones in the workflow context and propagates completion up
 * through the parent groups. When the root group completes, it calls
 * State.EventEvaluationCompleted to run the state's actions. State must be assigned before
 * notifications arrive.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	public class EventEvaluator : IDisposable
	{
		private State m_State;
		private SampleBlockingQueue<EventManagerArgs> m_EventQueue = new SampleBlockingQueue<EventManagerArgs>();
		private int m_ThreadId = -1;
		bool m_StopProcessNotificationQueued;
		
		public EventEvaluator()
		{
			m_ThreadId = ThreadManager.GetInstance().CreateThread("WorkflowProcessNotificationQueued", ProcessNotificationQueued, true);
		}
		
		public State State
		{
			get { return m_State; }
			set 
			{ 
				m_State = value; 
				// Switching state clears the notifications recorded in the workflow context for
				// the previous state.
				m_State.Workflow.Context.ResetNotifications();
			}
		}

		/// <summary>
		/// Evaluates the notification
		/// </summary>
		/// <param name="notificationArgs"></param>
		public void ProcessNotification(EventManagerArgs notificationArgs)
		{	
			EventSink eventSink = m_State.EventSink(notificationArgs);
			if (eventSink != null)
			{
				m_EventQueue.Enqueue(notificationArgs);
			}
		}

		private void ProcessNotificationQueued()
		{
			while (m_StopProcessNotificationQueued == false)
			{
				try
				{
					// Waits at most 1000 ms, so the loop rechecks the stop flag at least once a
					// second; a timeout yields null.
					EventManagerArgs notificationArgs = m_EventQueue.DequeueBlock(1000);
					
					if (notificationArgs == null) continue;
						
					// The sink is looked up again because State may have been replaced since the
					// notification was queued.
					EventSink eventSink = m_State.EventSink(notificationArgs);
					if (eventSink == null || eventSink.Completed == true || m_State.EventGroupRoot.Completed == true)
					{
						continue;
					}
	
					bool isEvaluated = eventSink.ProcessNotification(notificationArgs);
	
					// notification is considered only when matches the conditions specified, otherwise is discarded
					if (isEvaluated == true)
					{
						// notification is saved into the context
						m_State.Workflow.Context.Notifications.Add(notificationArgs);
					}
					
					// If the sink is sucesfully updated, we need to update the tree upwards
					EventGroup tmpEventGroup = eventSink.Parent;
					// Walks up from the sink's parent and stops at the first group not yet
					// satisfied, even when the sink rejected the notification. Example: an And
					// group has sinks A and B. When A completes, B is still open, so the walk
					// stops. When B completes, the group is marked completed and its parent is
					// checked.
					while (tmpEventGroup != null)
					{
						// And
						if (tmpEventGroup.Operator == Operator.And)
						{
							bool completed = true;
							IEnumerator<EventState> enumerator = tmpEventGroup.EventListEnumerator;
							while (enumerator.MoveNext())
							{
								EventState state = enumerator.Current;
								if (state.Completed == false)
								{
									completed = false;
									break;
								}
							}
	
							if (completed == false)
							{
								break;
							}
	
							// completed
							tmpEventGroup.Completed = true;
							tmpEventGroup = tmpEventGroup.Parent;
						}
						// Or
						else if (tmpEventGroup.Operator == Operator.Or)
						{
							bool completed = false;
							IEnumerator<EventState> enumerator = tmpEventGroup.EventListEnumerator;
							while (enumerator.MoveNext())
							{
								EventState state = enumerator.Current;
								if (state.Completed == true)
								{
									completed = true;
									break;
								}
							}
	
							if (completed == false)
							{
								break;
							}
	
							tmpEventGroup.Completed = true;
							tmpEventGroup = tmpEventGroup.Parent;
						}
						else
						{
							break;
						}
					} // while
	
					// Once the root is completed, later notifications are skipped at the check
					// above until the state is reset.
					if (m_State.EventGroupRoot.Completed == true)
					{
						Console.WriteLine("State completed: " + m_State.Name);
						m_State.EventEvaluationCompleted();
					}
				}
				catch (ThreadAbortException)
				{
				}
				catch (Exception)
				{	
				}
			}
		}

		public void Dispose()
		{
			if (m_ThreadId != -1)
			{
				// The flag is set first so the loop can exit on its own within the 2000 ms stop
				// wait.
				m_StopProcessNotificationQueued = true;
				ThreadManager.GetInstance().StopThread(m_ThreadId, 2000);
				m_ThreadId = -1;
			}
		}
	}
}
