using System;
using System.Text;
using System.IO;

namespace Ion.Framework.Http.FormDecoders
{
    public interface IFormDecoder
    {
        /// <summary>
        /// The input stream will be rewinded to the begining of the form
        /// </summary>
        /// <returns></returns>
        HttpForm Decode(Stream stream, String contentType, Encoding encoding);

        /// <summary>
        /// Has the same members as FormDecoder. Call CanParse before Decode for a given content
        /// type.
        /// </summary>
        bool CanParse(String contentType);
    }
}
