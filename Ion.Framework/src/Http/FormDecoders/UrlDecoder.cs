/*
 * Turns an application/x-www-form-urlencoded body into an HttpForm. Decode reads the whole body as
 * text in the given encoding, splits it on '&' and adds each URL-decoded name and value, so a
 * repeated name collects several values.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace Ion.Framework.Http.FormDecoders
{
    /// <summary>
    /// Decodes an application/x-www-form-urlencoded body: name=value pairs separated by '&amp;',
    /// with '+' for spaces and %XX escapes.
    /// </summary>
    public class UrlDecoder : IFormDecoder
    {
        #region Public Const, Static Readonly And Enum Members

        public const String MimeType = "application/x-www-form-urlencoded";

        #endregion Public Const, Static Readonly And Enum Members

        #region Public Properties Methods Functions

        public HttpForm Decode(Stream stream, String contentType, Encoding encoding)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }

            String content;
            // No byte-order-mark detection, so the given encoding is used as is; leaveOpen keeps
            // the request's body stream usable after decoding.
            using (StreamReader reader = new StreamReader(stream, encoding, false, 4096, true))
            {
                content = reader.ReadToEnd();
            }

            HttpForm form = new HttpForm();
            // Empty entries are dropped, so "a=1&&b=2" yields two pairs.
            foreach (String pair in content.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Only the first '=' splits, so "x=a=b" gives name x and value "a=b"; a pair
                // without '=' gets an empty value.
                int separator = pair.IndexOf('=');
                if (separator < 0)
                {
                    form.Add(WebUtility.UrlDecode(pair), String.Empty);
                }
                else
                {
                    form.Add(WebUtility.UrlDecode(pair.Substring(0, separator)), WebUtility.UrlDecode(pair.Substring(separator + 1)));
                }
            }
            return form;
        }

        public bool CanParse(string contentType)
        {
            // Prefix match ignoring case, so "; charset=utf-8" may follow.
            return contentType != null && contentType.StartsWith(MimeType, true, CultureInfo.InvariantCulture);
        }

        #endregion Public Properties Methods Functions
    }
}
