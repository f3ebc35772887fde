using System;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Xml.Serialization;

namespace Ion.Framework
{
	/// <summary>
	/// Action that creates an instance of a type and invokes a method on it with the workflow context.
	/// </summary>
	public class InvokeAction : Action
	{
		
		/// <summary>
		/// Resolved by reflection on every Execute, so each run creates a new instance.
		/// </summary>
		string m_TypeName = string.Empty;
		string m_MethodName = string.Empty;
		
		/// <summary>
		/// Constructos
		/// </summary>
		/// <param name="workflow"></param>
		/// <param name="state"></param>
		public InvokeAction(IWorkflow workflow, IState state) : base (workflow, state)
		{
		}
		
		/// <summary>
		/// Type
		/// </summary>
		[ActionProperty(true, "Type name", "type, assembly")]
		public string TypeName
		{
			get { return m_TypeName; }
			set { m_TypeName = value; }
		}
		
		/// <summary>
		/// Method to invoke
		/// </summary>
		[ActionProperty(true, "Method name", "Method to invoke")]
		public string MethodName
		{
			get { return m_MethodName; }
			set { m_MethodName = value; }
		}
		
		public override void Execute()
		{
			object instance = Reflection.CreateInstance(m_TypeName);
			// The target method receives the workflow context as its only argument.
			Reflection.Invoke(instance, m_MethodName, m_Workflow.Context);
		}
	}
}
