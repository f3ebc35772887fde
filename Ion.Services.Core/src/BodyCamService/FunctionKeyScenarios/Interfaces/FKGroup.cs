/*
 * Holds key ids; the scenarios give the same positions their CanHandle checks.
 */
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces
{
	public class FKGroup
	{
		public FKGroup(List<int> ids)
		{
			KeyIds = ids;
		}

		public List<int> KeyIds { get; }
	}
}
