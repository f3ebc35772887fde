/*
 * Exposes one GUID-formatted string constant for other code to reference.
 */
namespace Ion.Services.Media.Common
{
    public sealed class ImageCarouselConstants
    {
        /// <summary>
        /// Const values are baked into calling assemblies when they compile.
        /// </summary>
        public const string DataStore = "DCE3FF24-05DF-4C91-9C37-9B0017BCB423";
    }
}
