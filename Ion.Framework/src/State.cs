/*
 * Builds one workflow state from its XML node: a name, a tree of event groups and sinks, an index
 * from topic keys to sinks, the actions to run on completion and an optional timeout. Construction
 * comes first, then Initialize starts the timer. EventEvaluator then routes notifications through
 * EventSink lookups. When the root group is satisfied, EventEvaluationCompleted stops the timer
 * and runs the actions on a new thread. Timer expiry arrives as a TimerExpired notification, so it
 * only matters if a sink has that topic. Dispose stops both the action thread and the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Threading;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	/// <summary>
	/// Defines a state.
	/// <state name="autenticate" operator="and" timeout="30">
	///		<eventSink topic="UserLogin">
	///			<filter>
	///				<sources>
	///					<source></source>
	///				</sources>
	///				<categories>
	///					<category></category>
	///				</categories>
	///				<interfaces>
	///					<interface></interface>
	///				</interfaces>
	///				<condition></condition>
	///			</filter>
	///		</eventSink>
	///		
	///		<eventSink topic="CloseSite">
	///		</eventSink>
	///	</state>
	///	
	///	For now only one event group root no hierarchy root/subnode
	/// </summary>
	public class State : IState, IDisposable
	{
		const string FilterXPath = "filter";
		const string SourceXPath = "sources/source";
		const string CategoryXPath = "categories/category";
		const string InterfaceXPath = "interfaces/interface";
		const string ActionXPath = "actions/action";
		
		const string ConditionXPath = "condition";
		const string NameAttribute = "name";
		const string TypeAttribute = "type";
		const string StartTimerAttribute = "startTimer";
		
		private Workflow m_Workflow;
		private EventGroup m_EventGroupRoot;
		
		/// <summary>
		/// Keys are a sink's topic name, or topic:firstSource when its filter lists sources. Two
		/// sinks with the same key make Dictionary.Add throw during parsing.
		/// </summary>
		Dictionary<string, EventState> m_Index = new Dictionary<string, EventState>();
		List<Action> m_Actions = new List<Action>();
		
		/// <summary>
		/// -1 when no action thread is running; ProcessActions resets it when the actions finish.
		/// </summary>
		private int m_ThreadId = -1;
		
		bool m_StopProcessActionsQueued;
		System.Threading.Timer m_Timer;
		/// <summary>
		/// Timeout in milliseconds from the startTimer attribute; 0 means no timer.
		/// </summary>
		int m_Timeout = 0;
		string m_Name = string.Empty;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="workflow"></param>
		public State(Workflow workflow, XmlNode root)
		{
			m_Workflow = workflow;
			this.InternalInitialize(root);
		}
		
		public void Initialize()
		{
			if (m_Timeout > 0)
			{
				// One-shot timer: fires once after m_Timeout ms and does not repeat.
				this.m_Timer = new System.Threading.Timer(new System.Threading.TimerCallback(TimerExpired), null, m_Timeout, System.Threading.Timeout.Infinite);
			}
		}
		public void Reset()
		{
			if (m_EventGroupRoot != null)
			{
				// Children are reset recursively before the root itself.
				Reset(m_EventGroupRoot);
				m_EventGroupRoot.Reset();
			}
		}
		
		public string Name
		{
			get { return m_Name; }
		}
		
		/// <summary>
		/// Event Group Root
		/// </summary>
		public EventGroup EventGroupRoot
		{
			get { return this.m_EventGroupRoot; }
		}
		
		/// <summary>
		/// Workflow instance
		/// </summary>
		public IWorkflow Workflow
		{
			get { return this.m_Workflow; }
		}
		
		/// <summary>
		/// Looks up the event sink for the notification's topic and source
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public EventSink EventSink(EventManagerArgs args)
		{
			// Tries the plain topic first, then topic:source. Example: a sink with topic A and
			// sources [S, T] is indexed as A:S. A notification with topic A and source S is found,
			// but one from T is not.
			if (m_Index.ContainsKey(args.TopicName))
			{
				return m_Index[args.TopicName] as EventSink;
			}
			else
			{
				if (args.Source != null)
				{
					string expression = args.TopicName + ":" + args.Source;
					if (m_Index.ContainsKey(expression))
					{
						return m_Index[expression] as EventSink;
					}
				}
			}
			return null;
		}
		
		public void EventEvaluationCompleted()
		{
			if (m_Timer != null)
			{
				// The timer is stopped before the actions start, so TimerExpired no longer fires
				// for a completed state.
				m_Timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				m_Timer.Dispose();
				m_Timer = null;
			}
			m_ThreadId = ThreadManager.GetInstance().CreateThread("WorkflowProcessActions", ProcessActions, true);
		}

		public void ProcessActions()
		{
			try
			{
				foreach (Action action in m_Actions)
				{
					// Checked before each action, so Dispose can stop the sequence between actions
					// but not within one.
					if (m_StopProcessActionsQueued == true)
					{
						break;
					}

					action.Execute();
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				// Cleared whether the actions finish or throw, so Dispose does not try to stop a
				// finished thread.
				m_ThreadId = -1;
			}
		}

		public void Dispose()
		{
			if (m_ThreadId != -1)
			{
				m_StopProcessActionsQueued = true;
				ThreadManager.GetInstance().StopThread(m_ThreadId, 2000);
				m_ThreadId = -1;
			}
			
			if (m_Timer != null)
			{
				m_Timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				m_Timer.Dispose();
				m_Timer = null;
			}
		}
		
		private void InternalInitialize(XmlNode root)
		{
			if (root.Attributes[NameAttribute] != null)
			{
				m_Name = root.Attributes[NameAttribute].Value;
			}
			else
			{
				// A state without a name attribute gets a random GUID name.
				m_Name = Guid.NewGuid().ToString();
			}
			
			XmlNode eventGroupNode = root["eventGroup"];
			if (eventGroupNode != null)
			{
				m_EventGroupRoot = new EventGroup();
				if (eventGroupNode.Attributes["operator"] != null)
				{
					// Enum.Parse is case-sensitive and throws for an unknown operator; without the
					// attribute the root keeps the enum's default value.
					m_EventGroupRoot.Operator = (Operator)Enum.Parse(typeof(Operator), eventGroupNode.Attributes["operator"].Value);
				}
				
				ParseEventGroup(eventGroupNode, m_EventGroupRoot);
			}

			// Actions to be executed when the state is completed
			XmlNodeList actionNodeList = root.SelectNodes(ActionXPath);
			foreach (XmlNode actionNode in actionNodeList)
			{
				// Looks for a Type attribute as a common denominator to create an instance 
				// for a particular action or condition
				if (actionNode.Attributes[TypeAttribute] !=	null)
				{
					string type = string.Empty;
	
					type = actionNode.Attributes[TypeAttribute].Value;
						
					// Each action receives the workflow and this state; types that do not produce
					// an Action are skipped.
					Action action = Reflection.CreateInstance(type, m_Workflow, this) as Action;
					
					if (action != null)
					{
						action.Initialize(actionNode);
						m_Actions.Add(action);
					}
				}
			}
			
			if (root.Attributes[StartTimerAttribute] != null)
			{
				// Convert.ToInt32 throws if the attribute is not an integer.
				m_Timeout = Convert.ToInt32(root.Attributes[StartTimerAttribute].Value);
			}
		}
		
		private void ParseEventGroup(XmlNode rootGroup, EventGroup eventGroup)
		{
			// Only eventSink and eventGroup children are used; other nodes are ignored.
			foreach (XmlNode childNode in rootGroup)
			{
				// EventSink
				if (childNode.Name == "eventSink")
				{
					EventSink eventSink = new EventSink(eventGroup);
					if (childNode.Attributes["topicName"] != null)
					{
						eventSink.TopicName = childNode.Attributes["topicName"].Value;
					}
					if (childNode.Attributes["counter"] != null)
					{
						eventSink.Counter = Convert.ToInt32(childNode.Attributes["counter"].Value);
					}
					
					// Event Sink filter
					XmlNode filterNode = childNode[FilterXPath];
					if (filterNode != null)
					{
						EventSinkFilter filter = new EventSinkFilter();
						
						XmlNodeList sourceNodeList = filterNode.SelectNodes(SourceXPath);
						if (sourceNodeList != null && sourceNodeList.Count > 0)
						{
							foreach (XmlNode source in sourceNodeList)
							{
								filter.Sources.Add(source.InnerText);
							}
						}
						
						XmlNodeList categoryNodeList = filterNode.SelectNodes(CategoryXPath);
						if (categoryNodeList != null && categoryNodeList.Count > 0)
						{
							foreach (XmlNode category in categoryNodeList)
							{
								filter.Categories.Add(category.InnerText);
							}
						}
						
						XmlNodeList interfaceNodeList = filterNode.SelectNodes(InterfaceXPath);
						if (interfaceNodeList != null && interfaceNodeList.Count > 0)
						{
							foreach (XmlNode iface in interfaceNodeList)
							{
								filter.Interfaces.Add(iface.InnerText);
							}
						}
						
						XmlNode conditionNode = filterNode[ConditionXPath];
						if (conditionNode != null)
						{
							filter.Condition = conditionNode.InnerText;
						}
						
						eventSink.Filter = filter;
					}
					
					if (eventSink.Sources != null && eventSink.Sources.Count > 0)
					{
						// Only the first source becomes part of the key, which is what the
						// EventSink lookup relies on.
						m_Index.Add(eventSink.TopicName + ":" + eventSink.Sources[0], eventSink);
					}
					else
					{
						m_Index.Add(eventSink.TopicName, eventSink);
					}
					eventGroup.AddEventState(eventSink);
				}
				// EventGroup
				else if (childNode.Name == "eventGroup")
				{
					EventGroup newEventGroup = new EventGroup(eventGroup);
					// Nested groups must have an operator attribute; without it the attribute
					// lookup returns null and this line throws.
					newEventGroup.Operator = (Operator)Enum.Parse(typeof(Operator), childNode.Attributes["operator"].Value);
					ParseEventGroup(childNode, newEventGroup);
					eventGroup.AddEventState(newEventGroup);
				}
			}
		}
		
		/// <summary>
		/// Resets every node below the event group
		/// </summary>
		/// <param name="eventGroup"></param>
		private void Reset(EventGroup eventGroup)
		{
			IEnumerator<EventState> enumerator = eventGroup.EventListEnumerator;
			while (enumerator.MoveNext())
			{
				EventState state = enumerator.Current;
				// Depth first: a child group's descendants are reset before the child group
				// itself.
				if (state is EventGroup)
				{
					Reset((EventGroup)state);
				}
				state.Reset();
			}
		}

		/// <summary>
		/// Sends a TimerExpired notification to the workflow evaluator
		/// </summary>
		/// <param name="stateInfo"></param>
		private void TimerExpired(object stateInfo)
		{
			// Runs on a thread-pool thread and passes through the evaluator's queue like any other
			// notification.
			EventManagerArgs notificationArgs = new EventManagerArgs(this.Name);
			notificationArgs.TopicName = "TimerExpired";
			
			m_Workflow.Evaluator.ProcessNotification(notificationArgs);
		}
	}
}
