/*
 * Defines how to create a notification by name and remove one.
 */
namespace Ion.Framework {
    public interface INotificationService {
        INotification CreateNotification(string name);

        bool RemoveNotification(string component);
    }
}
