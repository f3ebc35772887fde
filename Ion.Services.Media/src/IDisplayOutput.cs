/*
 * Minimal display output contract exposing only a read-only Connected flag.
 */
namespace Ion.Services.Media
{
    public interface IDisplayOutput
    {
        bool Connected
        {
            get;
        }
    }
}
