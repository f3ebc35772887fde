/*
 * Declares the status values and callback shape used to hand back multipart response parts.
 */
namespace VelmeRio
{
    internal delegate void HttpMultipartHelperDelegate( HttpMultipartStatus callStatus, byte[] part );




    public enum HttpMultipartStatus
    {
        Invalid,

        Completed,
        Cancelled,
        Error,
        Multipart
    }
}
