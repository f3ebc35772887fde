/*
 * Lets a PTZ driver report its analog types, both as one string and per channel id.
 */
namespace Ion.Services.Ports
{
    public interface IPtzControlAnalogDriver
    {
        string AnalogTypes { get; }
        AnalogType GetAnalogType(int id);
    }
}
