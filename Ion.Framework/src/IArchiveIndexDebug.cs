/*
 * Debug hook that prints the archive index, optionally listing its files as well.
 */
namespace Ion.Framework;

public interface IArchiveIndexDebug
{
    void DebugPrintIndex(bool dumpFiles);
}
