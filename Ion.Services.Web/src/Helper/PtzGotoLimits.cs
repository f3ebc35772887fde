/*
 * Holds relative and absolute integer minimum and maximum bounds, with no validation.
 */
namespace Ion.Services.Web.Helper
{
    class PtzGotoLimits
    {
        public int RelativeMin;
        public int RelativeMax;
        public int AbsoluteMin;
        public int AbsoluteMax;
    }
}
