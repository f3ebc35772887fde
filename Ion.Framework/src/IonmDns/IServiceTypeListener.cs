namespace Ion.IonmDns
{
    /// <summary>
    /// Told about the service types found on the network.
    /// </summary>
    public interface IServiceTypeListener
    {
        void ServiceTypeAdded(ServiceEventArgs args);
    }
}
