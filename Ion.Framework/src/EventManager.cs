using System;
using System.Net.Sockets;

namespace Ion.Framework
{
    /// <summary>
    /// Sender is a string name here, while IEventManager.Fire takes an object sender.
    /// </summary>
    public delegate void GenericEventHandler (string sender, string topic, EventArgs e);
    public delegate void SocketExceptionHandler (object source, Exception exception);

    public interface IEventHandler
    {
        void OnEventFired(string sender, string topic, EventArgs e);
    }

    public interface IEventManager
    {
        bool IsEnabled { get; set; }
        /// <summary>
        /// Registers an object under one given attribute, where the plain overload below takes no
        /// attribute.
        /// </summary>
        void Register(Object o, EventPublisherAttribute publisher);
        void Register(Object o, EventSubscriberAttribute subscriber);
        void Register(Object o);
        void Unregister(Object o);
        void Fire(Object sender, string topicName, EventArgs args);

        /// <summary>
        /// Fires the event with no arguments of its own (its args are named after the sender).
        /// </summary>
        void Fire(Object sender, string topicName);

        /// <summary>
        /// Fires the event on a pool thread and returns at once.
        /// </summary>
        void FireAsync(Object sender, string topicName, EventArgs args);

        /// <summary>
        /// Set SMTP information for sending notification by e-mail
        /// </summary>
        /// <param name="host">The mail server name. Ex:smtp.company.com</param>
        /// <param name="port">The mail server port, usually 25</param>
        /// <param name="username">the username used to authenticate with the mail server to send mail</param>
        /// <param name="password">The password</param>
        /// <param name="from">The from address for notification e-mails.</param>
        /// <param name="to">The to address</param>
        /// <param name="productType">The product type, to be inserted in the e-mail</param>
        /// <param name="serialNumber">The product serial number, to be inserted in the e-mail</param>
        /// <param name="ip">The system IP address, to be inserted in the e-mail</param>
        /// <remarks>These parameters are intended to be obtained from the AlarmNotifier service or from another Service that 
        /// describe the system status e.g. <see cref="IDeviceInfo"/></remarks>
        void SmtpInformation(string host, int port, string username, string password, string from, string to, string productType, string serialNumber, string ip);
    }

}
