/*
 * Read-only view of one function key: its id, state and a delay value.
 */
namespace Ion.Services.Core.Common.FunctionKeyScenario
{
    public interface IFunctionKeyState
    {
        FKState State { get; }

        double Delay { get; }

        int Id { get; }
    }
}
