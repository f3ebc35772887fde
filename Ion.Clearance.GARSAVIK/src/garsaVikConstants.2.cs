namespace Ion.Clearance.GARSAVIK
{
	/// <summary>
	/// Holds reusable garsaVik/clearance constants so call sites stay readable and consistent.
	/// </summary>
	internal static class GarsaVikConstants
	{
		/// <summary>Length, in minutes, of one segment.</summary>
		public const double SEGMENT_MINUTES = 10.0;
	}
}
