/*
 * Callback that receives each part of a multipart payload as a byte array.
 */
namespace Ion.Framework.Helpers
{
    public delegate void MultipartHandler(byte[] part);
}
