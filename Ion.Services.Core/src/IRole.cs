/*
 * Minimal role contract that exposes only a name.
 */
namespace Ion.Services.Core;

public interface IRole
{
    string Name { get; }
}
