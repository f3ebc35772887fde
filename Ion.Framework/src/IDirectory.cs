/*
 * Finds the overlay node that succeeds a 64-bit id, optionally skipping the local node.
 */
namespace Ion.Framework;

public interface IDirectory
{
    IOverlayNode FindSuccessor(ulong id, bool ignoreLocal);
}
