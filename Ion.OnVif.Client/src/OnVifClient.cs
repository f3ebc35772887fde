/*
 * Turns a SoapCallHelper into one HTTP POST and turns the reply back into a typed object.
 * OnVifHttpRequest builds the envelope with BuildEnvelope and WriteSecurityHeader, sends it, and
 * stores the text sent and received on the helper's CallContext. ReadBody then returns null,
 * throws a parsed fault, or deserializes the first Body child. An error that carries an HTTP
 * response passes through BufferedHttpWebResponse so its body stays readable after the connection
 * is released. The serializer cache is static and shared by all threads under one lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Ion.Soap.Common;

namespace Ion.OnVif.Client
{
    /// <summary>
    /// Sends one document/literal SOAP 1.2 call to a device over HttpWebRequest. The request object
    /// is serialized into the body; a non-empty username adds a WS-Security UsernameToken with a
    /// password digest stamped with SoapCallHelper.WSSecurityDateTime, and UseDigestAuthentication
    /// also answers an HTTP digest challenge. The call context records the request, the response
    /// and any failure. An HTTP error is thrown as a WebException whose response body can be read
    /// again, after its fault, if any, was parsed into CallContext.SoapException; a fault in a
    /// 200 reply is thrown as that SoapException.
    /// </summary>
    public static class OnVifClient
    {
        /// <summary>
        /// Type URI on the Password element, telling the device that the text is a digest rather
        /// than the plain password.
        /// </summary>
        private const string c_PasswordDigestType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest";
        /// <summary>
        /// EncodingType on the Nonce element: the nonce travels as Base64 text.
        /// </summary>
        private const string c_Base64EncodingType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";

        /// <summary>
        /// Keyed by the type's assembly-qualified name plus the default namespace, because one type
        /// serialized under two namespaces needs two serializers. Entries are never removed, so
        /// there is one per pair ever used.
        /// </summary>
        private static readonly Dictionary<string, XmlSerializer> s_Serializers = new Dictionary<string, XmlSerializer>();
        /// <summary>
        /// Guards s_Serializers, since Dictionary is not safe for concurrent writers.
        /// </summary>
        private static readonly object s_LockSerializers = new object();

        /// <summary>
        /// Returns the deserialized response body, or null when the reply has an empty body or the
        /// helper names no response type.
        /// </summary>
        public static object OnVifHttpRequest(SoapCallHelper soapCallHelper)
        {
            IHttpCallContext callContext = soapCallHelper.CallContext;
            string request = BuildEnvelope(soapCallHelper);
            // Set before any network step, so a call that fails still shows what was sent.
            callContext.Request = request;

            Uri uri = new Uri(string.Format("{0}://{1}:{2}{3}", soapCallHelper.Secured ? "https" : "http",
                soapCallHelper.Host, soapCallHelper.Port, soapCallHelper.OnVifService));

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);
            webRequest.Method = "POST";
            // An action that ends in the placeholder "request" is named after the body's element, the operation called.
            string action = soapCallHelper.Action;
            // The mapping's element name comes from the same XmlReflectionImporter logic the
            // serializer uses, so the action and the body element agree. For an action "A/request"
            // and a type whose element is Foo, Substring drops the 7 characters of "request" but
            // keeps the slash, giving "A/Foo".
            if (soapCallHelper.RequestObject != null && action != null && action.EndsWith("/request", StringComparison.Ordinal))
            {
                action = action.Substring(0, action.Length - "request".Length) + new XmlReflectionImporter(soapCallHelper.RequestNamespace)
                    .ImportTypeMapping(soapCallHelper.RequestType ?? soapCallHelper.RequestObject.GetType()).ElementName;
            }
            // SOAP 1.2 carries the action as a Content-Type parameter; no SOAPAction header is
            // sent.
            webRequest.ContentType = string.Format("application/soap+xml; charset=utf-8; action=\"{0}\"", action);
            // Timeout bounds GetRequestStream and GetResponse; ReadWriteTimeout bounds the stream
            // reads and writes. Both take the same milliseconds value.
            webRequest.Timeout = soapCallHelper.Timeout;
            webRequest.ReadWriteTimeout = soapCallHelper.Timeout;
            webRequest.KeepAlive = soapCallHelper.KeepAlive;
            // Digest credentials only answer a server challenge. BuildEnvelope still adds the
            // WS-Security header whenever Username is non-empty, so such a call can authenticate
            // both ways.
            if (soapCallHelper.UseDigestAuthentication && !string.IsNullOrEmpty(soapCallHelper.Username))
            {
                CredentialCache credentials = new CredentialCache();
                credentials.Add(uri, "Digest", new NetworkCredential(soapCallHelper.Username, soapCallHelper.Password));
                webRequest.Credentials = credentials;
            }
            // Stored before sending, so the context holds the request object even when sending
            // throws.
            callContext.WebRequest = webRequest;

            try
            {
                byte[] body = Encoding.UTF8.GetBytes(request);
                // Set from the byte count, not the string length, because non-ASCII characters
                // take several UTF-8 bytes.
                webRequest.ContentLength = body.Length;
                using (Stream stream = webRequest.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }

                using (WebResponse webResponse = webRequest.GetResponse())
                {
                    callContext.WebResponse = webResponse;
                    // The response is disposed when this block ends; only the text read into
                    // Response stays usable afterwards.
                    callContext.Response = ReadResponse(webResponse);
                }
            }
            catch (WebException exception)
            {
                HttpWebResponse errorResponse = exception.Response as HttpWebResponse;
                // No HTTP response, for example on a timeout or a refused connection: the original
                // exception is rethrown unchanged.
                if (errorResponse == null)
                {
                    callContext.Exception = exception;
                    throw;
                }

                // Callers rewind and read the fault body of the exception's response, so it is
                // handed on buffered.
                BufferedHttpWebResponse buffered = BufferedHttpWebResponse.Create(errorResponse);
                // Keeps the original message, inner exception and status, but carries the buffered
                // response, because Create has already closed the original one.
                WebException bufferedException = new WebException(exception.Message, exception.InnerException, exception.Status, buffered);
                callContext.Exception = bufferedException;
                callContext.WebResponse = buffered;
                // Decoded as UTF-8 whatever charset the error response declares.
                callContext.Response = Encoding.UTF8.GetString(buffered.Body);
                // The fault goes on the context before the throw, so handlers can read it without
                // parsing the body again.
                callContext.SoapException = SoapHelper.ParseException(callContext.Response);
                throw bufferedException;
            }
            catch (Exception exception)
            {
                // Only failures inside the try are recorded; an exception from BuildEnvelope or
                // the Uri constructor propagates without setting callContext.Exception.
                callContext.Exception = exception;
                throw;
            }

            // Runs outside the try, so a fault found in a successful reply is recorded by ReadBody
            // itself.
            return ReadBody(soapCallHelper, callContext);
        }

        private static string BuildEnvelope(SoapCallHelper soapCallHelper)
        {
            StringBuilder envelope = new StringBuilder();
            // The declaration is left out because the text is encoded to UTF-8 later, while a
            // StringWriter would declare UTF-16.
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, Encoding = Encoding.UTF8 };

            using (XmlWriter writer = XmlWriter.Create(new StringWriter(envelope), settings))
            {
                writer.WriteStartElement("s", "Envelope", Namespaces.SoapEnvelope);
                // Header is always written, even when it ends up empty; the security header
                // precedes any AdditionalHeader.
                writer.WriteStartElement("s", "Header", Namespaces.SoapEnvelope);
                if (!string.IsNullOrEmpty(soapCallHelper.Username))
                {
                    WriteSecurityHeader(writer, soapCallHelper);
                }
                if (soapCallHelper.AdditionalHeader != null)
                {
                    soapCallHelper.AdditionalHeader.WriteTo(writer);
                }
                writer.WriteEndElement();
                writer.WriteStartElement("s", "Body", Namespaces.SoapEnvelope);
                if (soapCallHelper.RequestObject != null)
                {
                    // Binds "tt" so schema types get a fixed prefix instead of ones generated by
                    // the serializer.
                    XmlSerializerNamespaces prefixes = new XmlSerializerNamespaces();
                    prefixes.Add("tt", Namespaces.Schema);
                    // RequestType, when set, overrides the runtime type; the action name above
                    // makes the same choice, so both stay consistent.
                    GetSerializer(soapCallHelper.RequestType ?? soapCallHelper.RequestObject.GetType(), soapCallHelper.RequestNamespace)
                        .Serialize(writer, soapCallHelper.RequestObject, prefixes);
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            // Read only after the using block, because disposing the writer flushes its buffered
            // output into the StringBuilder.
            return envelope.ToString();
        }

        /// <summary>
        /// UsernameToken profile digest: Base64(SHA1(nonce + created + password)), with the nonce as
        /// raw bytes and created as the UTF-8 text sent in the header.
        /// </summary>
        private static void WriteSecurityHeader(XmlWriter writer, SoapCallHelper soapCallHelper)
        {
            // A fresh 16-byte nonce on every call means two calls stamped with the same time still
            // produce different digests.
            byte[] nonce = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(nonce);
            }

            // Z is literal text in this format and no conversion is done, so WSSecurityDateTime
            // must already hold UTC for the stamp to be true.
            string created = soapCallHelper.WSSecurityDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
            byte[] createdBytes = Encoding.UTF8.GetBytes(created);
            // A null password is digested as empty.
            byte[] passwordBytes = Encoding.UTF8.GetBytes(soapCallHelper.Password ?? string.Empty);
            // The order nonce, created, password must match what the device recomputes; swapping
            // any two parts changes the digest.
            byte[] digestInput = new byte[nonce.Length + createdBytes.Length + passwordBytes.Length];
            Buffer.BlockCopy(nonce, 0, digestInput, 0, nonce.Length);
            Buffer.BlockCopy(createdBytes, 0, digestInput, nonce.Length, createdBytes.Length);
            Buffer.BlockCopy(passwordBytes, 0, digestInput, nonce.Length + createdBytes.Length, passwordBytes.Length);

            string digest;
            using (SHA1 sha1 = SHA1.Create())
            {
                // SHA-1 yields 20 bytes, which become 28 Base64 characters.
                digest = Convert.ToBase64String(sha1.ComputeHash(digestInput));
            }

            writer.WriteStartElement("wsse", "Security", Namespaces.WSSecurityExt);
            // mustUnderstand="1" requires the device to process this header or answer with a
            // fault.
            writer.WriteAttributeString("s", "mustUnderstand", Namespaces.SoapEnvelope, "1");
            writer.WriteStartElement("wsse", "UsernameToken", Namespaces.WSSecurityExt);
            writer.WriteElementString("wsse", "Username", Namespaces.WSSecurityExt, soapCallHelper.Username);
            writer.WriteStartElement("wsse", "Password", Namespaces.WSSecurityExt);
            writer.WriteAttributeString("Type", c_PasswordDigestType);
            writer.WriteString(digest);
            writer.WriteEndElement();
            writer.WriteStartElement("wsse", "Nonce", Namespaces.WSSecurityExt);
            writer.WriteAttributeString("EncodingType", c_Base64EncodingType);
            // Sent as Base64 text, while the digest above was taken over the raw bytes.
            writer.WriteString(Convert.ToBase64String(nonce));
            writer.WriteEndElement();
            // Must be the very string that was hashed; the device digests this text byte for byte.
            writer.WriteElementString("wsu", "Created", Namespaces.WSSecurityUtility, created);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private static string ReadResponse(WebResponse webResponse)
        {
            using (StreamReader reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static object ReadBody(SoapCallHelper soapCallHelper, IHttpCallContext callContext)
        {
            // With no ResponseType the reply is never parsed, so even a fault in it goes unnoticed
            // here.
            if (string.IsNullOrEmpty(callContext.Response) || soapCallHelper.ResponseType == null)
            {
                return null;
            }

            // With DTDs prohibited, a DOCTYPE throws XmlException, and the null resolver stops any
            // external fetch.
            XmlReaderSettings settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null,
                IgnoreComments = true,
                IgnoreWhitespace = true
            };

            using (XmlReader reader = XmlReader.Create(new StringReader(callContext.Response), settings))
            {
                // The root element's namespace is used to find Body, so Body has to share the
                // envelope's namespace.
                reader.MoveToContent();
                // Finds the first Body anywhere below the root; a self-closing Body gives null.
                if (!reader.ReadToDescendant("Body", reader.NamespaceURI) || reader.IsEmptyElement)
                {
                    return null;
                }

                // Steps inside Body to its first node; text instead of an element returns null
                // below.
                reader.Read();
                reader.MoveToContent();
                if (reader.NodeType != XmlNodeType.Element)
                {
                    return null;
                }

                // Matched by local name only, whatever namespace the Fault element carries.
                if (reader.LocalName == "Fault")
                {
                    SoapException soapException = SoapHelper.ParseException(callContext.Response);
                    callContext.SoapException = soapException;
                    callContext.Exception = soapException;
                    if (soapException != null)
                    {
                        throw soapException;
                    }
                    // A Fault that SoapHelper cannot parse still fails the call, naming the host.
                    throw new InvalidOperationException("Unreadable SOAP fault from " + soapCallHelper.Host);
                }

                // Reads only the first Body child. Its name and namespace must match the
                // serializer's root mapping, or XmlSerializer throws InvalidOperationException.
                return GetSerializer(soapCallHelper.ResponseType, soapCallHelper.ResponseNamespace).Deserialize(reader);
            }
        }

        /// <summary>
        /// An error response whose body was read once and is served again from memory, as a
        /// seekable stream, on every GetResponseStream call. HttpWebResponse has no constructor
        /// for derived classes, so instances are made uninitialized and filled by Create.
        /// </summary>
        private sealed class BufferedHttpWebResponse : HttpWebResponse
        {
            /// <summary>
            /// These fields stand in for base state, which stays unset because Create skips every
            /// constructor.
            /// </summary>
            private HttpStatusCode m_StatusCode;
            private string m_StatusDescription;
            private WebHeaderCollection m_Headers;
            private Uri m_ResponseUri;

            /// <summary>
            /// No code here calls this constructor.
            /// </summary>
            private BufferedHttpWebResponse()
                : base(null, new System.Runtime.Serialization.StreamingContext())
            {
            }

            public static BufferedHttpWebResponse Create(HttpWebResponse response)
            {
                // No constructor runs, so every field starts at its default; members not
                // overridden below read base fields left unset.
                BufferedHttpWebResponse buffered = (BufferedHttpWebResponse)System.Runtime.Serialization.FormatterServices
                    .GetUninitializedObject(typeof(BufferedHttpWebResponse));
                buffered.m_StatusCode = response.StatusCode;
                buffered.m_StatusDescription = response.StatusDescription;
                // Shared by reference with the original response.
                buffered.m_Headers = response.Headers;
                buffered.m_ResponseUri = response.ResponseUri;
                using (Stream stream = response.GetResponseStream())
                {
                    MemoryStream body = new MemoryStream();
                    // Reads the whole body into memory with no size limit.
                    stream.CopyTo(body);
                    buffered.Body = body.ToArray();
                }
                // Releases the connection; from here on the data lives only in Body.
                response.Close();
                return buffered;
            }

            public byte[] Body { get; private set; }

            public override HttpStatusCode StatusCode
            {
                get { return m_StatusCode; }
            }

            public override string StatusDescription
            {
                get { return m_StatusDescription; }
            }

            public override WebHeaderCollection Headers
            {
                get { return m_Headers; }
            }

            public override Uri ResponseUri
            {
                get { return m_ResponseUri; }
            }

            public override long ContentLength
            {
                // Reports the buffered byte count, not the Content-Length header.
                get { return Body.Length; }
            }

            public override string ContentType
            {
                get { return m_Headers[HttpResponseHeader.ContentType]; }
            }

            public override Stream GetResponseStream()
            {
                // A new read-only stream positioned at 0 on each call, so callers can read the
                // body any number of times.
                return new MemoryStream(Body, false);
            }

            /// <summary>
            /// Nothing to release: the connection was closed in Create and the body is held in
            /// memory.
            /// </summary>
            public override void Close()
            {
            }
        }

        private static XmlSerializer GetSerializer(Type type, string defaultNamespace)
        {
            // A null namespace yields the same key as an empty one, because concatenation turns
            // null into "".
            string key = type.AssemblyQualifiedName + "|" + defaultNamespace;
            lock (s_LockSerializers)
            {
                XmlSerializer serializer;
                if (!s_Serializers.TryGetValue(key, out serializer))
                {
                    // Built under the lock, so concurrent first calls build one serializer per
                    // key, while calls for other keys wait.
                    serializer = new XmlSerializer(type, defaultNamespace);
                    s_Serializers.Add(key, serializer);
                }
                return serializer;
            }
        }
    }
}
