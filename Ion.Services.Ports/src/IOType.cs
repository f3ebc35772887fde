/*
 * Pin direction, stored as an int: input is 0 and output is 1.
 */
namespace Ion.Services.Ports
{
    public enum IOType : int
    {
        input = 0,
        output = 1
    }
}
