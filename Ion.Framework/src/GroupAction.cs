using System;
using System.Collections.Generic;
using System.Xml;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	/// <summary>
	/// Action that executes a group of child actions.
	/// </summary>
	public class GroupAction : Action
	{
		/// <summary>
		/// Child actions run in the order their action nodes appear in the XML.
		/// </summary>
		private List<Action> m_Actions = new List<Action>();
				
		public GroupAction(IWorkflow workflow, IState state) : base (workflow, state)
		{
		}
		
		/// <summary>
		/// Parses Xml information
		/// </summary>
		/// <param name="root"></param>
		public override void Initialize(XmlNode root)
		{
			XmlNodeList actionNodeList = root.SelectNodes("action");
			foreach (XmlNode actionNode in actionNodeList)
			{
				// Looks for a Type attribute as a common denominator to create an instance 
				// for a particular action
				if (actionNode.Attributes[TypeAttribute] != null)
				{
					string type = string.Empty;
	
					type = actionNode.Attributes[TypeAttribute].Value;
						
					// A type that cannot be created or is not an Action yields null and is skipped
					// without error.
					Action action = Reflection.CreateInstance(type, m_Workflow, m_State) as Action;
					
					if (action != null)
					{
						action.Initialize(actionNode);
						m_Actions.Add(action);
					}
				}
			}
		}

		public override void Execute()
		{	
			foreach (Action action in m_Actions)
			{
				action.Execute();
			}
		}
	}
}
