using System;
using System.Text;
using System.IO;

namespace Ion.Framework.Http.FormDecoders
{
    public interface FormDecoder
    {
        /// <summary>
        /// The input stream will be rewinded to the begining of the form
        /// </summary>
        /// <returns></returns>
        HttpForm Decode(Stream stream, String contentType, Encoding encoding);

        /// <summary>
        /// Call this before Decode to check that this decoder handles the content type.
        /// </summary>
        bool CanParse(String contentType);
    }
}
