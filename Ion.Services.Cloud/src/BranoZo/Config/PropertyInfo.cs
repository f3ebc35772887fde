/*
 * Carries one pending property change: its parameter id, its service property description, whose
 * status is checked after saving, and the mapper that produced it.
 */
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Media;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.BranoZo.Config;
using Ion.Services.Cloud.BranoZo.Config.Param;

namespace Ion.Services.Cloud.BranoZo.Config
{
	internal class PropertyInfo
	{
		internal string ParamId;

		internal PropertyDescription PropertyDescription;

		internal IParamMapper ParamMapper;
	}
}
