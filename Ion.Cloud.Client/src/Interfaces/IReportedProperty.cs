/*
 * Contract for a reported property with a settable frequency and an event that passes along the
 * reported value when an update is needed.
 */
namespace Ion.Cloud.Client.Interfaces
{
    public delegate void ReportedPropertyUpdateNeededHandler<TReported>(TReported reportedProperty);

    public interface IReportedProperty<TReported>
    {
        int Frequency { get; set; }
        event ReportedPropertyUpdateNeededHandler<TReported> OnPropertyUpdateNeeded;
    }
}
