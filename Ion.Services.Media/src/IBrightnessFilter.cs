/*
 * Single-method contract that passes a boolean trigger to a brightness filter.
 */
namespace Ion.Services.Media
{
    public interface IBrightnessFilter
    {
        void BrightnessFilterTrigger(bool trigger);
    }
}
