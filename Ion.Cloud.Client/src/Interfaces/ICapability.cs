/*
 * Capability contracts: a read-only property, a named command, and a typed command whose
 * OnCommandCalled handler maps a payload to a result.
 */
namespace Ion.Cloud.Client.Interfaces
{
    public delegate void DesiredPropertyChangedHandler<TDesired>(TDesired desiredProperty);
    public delegate TResult CommandCalledHandler<TPayload, TResult>(TPayload payload);

    public interface ICapability<TProperty>
    {
        TProperty Property { get; }
    }

    public interface ICommand
    {
        string CommandName { get; }
    }

    public interface ICommand<TPayload, TResponse> : ICommand
    {
        event CommandCalledHandler<TPayload, TResponse> OnCommandCalled;
    }
}
