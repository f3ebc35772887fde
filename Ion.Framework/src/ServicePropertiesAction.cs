/*
 * Workflow action that, when executed, pushes its configured list of property descriptions to the
 * service registered under Identifier.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Framework
{
	/// <summary>
	/// Action that sets a list of properties on a registered service.
	/// </summary>
	public class ServicePropertiesAction : Action
	{
		string m_Identifier = string.Empty;
		
		List<Ion.Framework.Service.PropertyDescription> m_Properties = new List<Ion.Framework.Service.PropertyDescription>();
		
		/// <summary>
		/// Constructos
		/// </summary>
		/// <param name="workflow"></param>
		/// <param name="state"></param>
		public ServicePropertiesAction(IWorkflow workflow, IState state) : base (workflow, state)
		{
		}
		
		/// <summary>
		/// Service identifier
		/// </summary>
		[ActionProperty(true, "Identifier", "Service Identifier")]
		public string Identifier
		{
			get { return m_Identifier; }
			set { m_Identifier = value; }
		}

		[ActionProperty(true, "PropertyDescription List", "List of PropertyDescription")]
		public List<Ion.Framework.Service.PropertyDescription> PropertyDescriptionList
		{
			get { return m_Properties; }
			// Stores the assigned list itself, so later changes to that list are seen by Execute.
			set { m_Properties = value; }
		}

		public override void Execute()
		{
			// If no service is registered under the identifier, Execute does nothing.
			Ion.Framework.IService service = Ion.Framework.Core.ServiceManager.GetInstance().GetService(m_Identifier);
			if (service != null)
			{
				// The whole list is passed in one call, even when it is empty.
				service.SetProperties(m_Properties);
			}
		}
	}
}
