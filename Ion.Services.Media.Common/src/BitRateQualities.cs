/*
 * Lists three bit rate quality levels, Low, Medium and High, numbered 0 to 2.
 */
namespace Ion.Services.Media.Common
{
    public enum BitRateQualities
    {
        Low,
        Medium,
        High
    }
}
