// Stand-in for the embedded web-server library: the form decoders the server picks from.
using System.Collections.Generic;
using Ion.Framework.Http.FormDecoders;

namespace HttpServer
{
    /// <summary>
    /// The form decoders of the server, tried in the order they were added; the first that can
    /// parse the content type of a body decodes it into the request's form.
    /// </summary>
    public class FormDecoderProvider
    {
        private readonly List<IFormDecoder> m_Decoders = new List<IFormDecoder>();

        public void Add(IFormDecoder decoder)
        {
            lock (m_Decoders)
            {
                m_Decoders.Add(decoder);
            }
        }

        internal IFormDecoder Find(string contentType)
        {
            lock (m_Decoders)
            {
                foreach (IFormDecoder decoder in m_Decoders)
                {
                    if (decoder.CanParse(contentType))
                    {
                        return decoder;
                    }
                }
            }
            return null;
        }
    }
}
