/*
 * Declares a state that exposes only its name.
 */
namespace Ion.Framework
{
    public interface IState
    {
        string Name { get; }
    }
}
