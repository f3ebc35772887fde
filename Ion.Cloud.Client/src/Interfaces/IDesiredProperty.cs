/*
 * Contract for a desired property that has a frequency and raises an event when its value changes.
 */
namespace Ion.Cloud.Client.Interfaces
{
    public interface IDesiredProperty<TDesired>
    {
        int Frequency { get; }
        event DesiredPropertyChangedHandler<TDesired> OnPropertyChanged;
    }
}
