/*
 * Defines a notification's settings: identifiers that callers can only read, plus editable
 * schedule, recipients, subject, triggers, retry limits and workflow name.
 */
namespace Ion.Framework {
    public interface INotification {
        int Id { get; }

        int InstanceId { get; }

        bool Enabled { get; set; }

        string Name { get; set; }

        bool Thumbnail { get; set; }

        string Triggers { get; set; }

        string StartTime { get; set; }

        string EndTime { get; set; }

        string SmtpTo { get; set; }

        string SmsTo { get; set; }

        string Subject { get; set; }

        string Comments { get; set; }

        int RetryQueueLength { get; set; }

        int RetryTimeout { get; set; }

        string WorkflowName { get; set; }
    }
}
