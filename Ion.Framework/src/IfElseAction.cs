using System;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Xml.Serialization;

namespace Ion.Framework
{
	/// <summary>
	/// Action to be performed if condition is true, the condition is evaluated along with the input values
	/// of the condition.
	/// </summary>
	public class IfElseAction : Action
	{		
		/// <summary>
		/// Must be set before Execute, which calls Evaluate on it without a null check.
		/// </summary>
		ICondition m_Condition;
		Action m_IfAction;
		Action m_ElseAction;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="workflow"></param>
		/// <param name="state"></param>
		public IfElseAction(IWorkflow workflow, IState state) : base (workflow, state)
		{
		}

		[ActionProperty(true, "Type name", "type, assembly")]
		public ICondition Condition
		{
			get { return m_Condition; }
			set { m_Condition = value; }
		}
		
		/// <summary>
		/// Action executed when the condition is true
		/// </summary>
		[ActionProperty(true, "Method name", "Method to invoke")]
		public Action IfAction
		{
			get { return m_IfAction; }
			set { m_IfAction = value; }
		}

		[ActionProperty(true, "Method name", "Method to invoke")]
		public Action ElseAction
		{
			get { return m_ElseAction; }
			set { m_ElseAction = value; }
		}
		
		/// <summary>
		/// Executes the action
		/// </summary>
		public override void Execute()
		{
			// The condition is evaluated against the workflow context with no notification
			// arguments.
			if (m_Condition.Evaluate(m_Workflow.Context, null) == true)
			{
				// A null branch action means nothing runs for that outcome.
				if (m_IfAction != null)
				{
					m_IfAction.Execute();
				}
			}
			else
			{
				if (m_ElseAction != null)
				{
					m_ElseAction.Execute();
				}
			}
		}
	}
}
