/*
 * Feature kinds numbered in declaration order from none at zero, so inserting or reordering
 * members shifts the numeric value of every later one.
 */
namespace Ion.Framework
{
    public enum FeatureType
    {
        none,
        unknown,
        apipsia,
        apilantedor,
        apionvif,
        /// <summary>
        /// Removing this member would shift every later value down by one.
        /// </summary>
        DEPRECATED_SERVICE,
        servicenotification,
        servicerecording,
        serviceaudioout,
        serviceserialport,
        serviceinputpin,
        serviceoutputrelay,
        serviceptz,
        servicejpegupload,
        audioinp2p,
        videoinp2p,
        videointext,
        videoinmotion,
        videoinprivacy,
        videoincustomcommand,
        webmobile
    }
}
