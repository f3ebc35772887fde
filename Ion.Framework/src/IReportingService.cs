using System;

namespace Ion.Framework
{
	/// <summary>
	/// Reporting service.
	/// </summary>
	public interface IReportingService
	{
		/// <summary>
		/// Builds the report.
		/// </summary>
		/// <returns>The report.</returns>
		/// <param name="reportName">Report name.</param>
		/// <param name="format">Format.</param>
		/// <param name="reportParams">Report parameters.</param>
		String BuildReport(string reportName, ReportFormat format, System.Collections.Generic.Dictionary<string, string> reportParams);
	}
}
