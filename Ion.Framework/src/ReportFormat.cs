namespace Ion.Framework
{
	/// <summary>
	/// Report format.
	/// </summary>
	public enum ReportFormat {
		/// <summary>
		/// Csv is 0 and Pdf is 1.
		/// </summary>
		Csv, Pdf
	}
}
