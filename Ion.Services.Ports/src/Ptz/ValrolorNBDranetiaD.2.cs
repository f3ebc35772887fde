using Ion.Services.Ports.Common;
using Ion.Framework;
using Ion.Services;
using Ion.Services.Ports;
using Ion.Protocols;

#pragma warning disable CS1591
#pragma warning disable CS0649

namespace Ion.Services.Ports.Ptz
{
	/// <summary>
	/// Adds nothing and behaves exactly as DranetiaD.
	/// </summary>
	public class ValrolorNBDranetiaD : DranetiaD
	{
		
	}
}
