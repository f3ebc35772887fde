namespace Ion.IonmDns
{
    /// <summary>
    /// Told about the instances of a browsed service type: found, resolved (address, port and
    /// properties known) and gone.
    /// </summary>
    public interface IServiceListener
    {
        void ServiceAdded(ServiceEventArgs args);

        void ServiceRemoved(ServiceEventArgs args);

        void ServiceResolved(ServiceEventArgs args);
    }
}
