/*
 * Carries RTSP over HTTP using two requests that share one random x-sessioncookie header. A
 * long-lived GET returns server bytes, and a POST body carries base64-encoded client requests.
 * Connect follows a few redirects, checks the GET status and content type, and prepares a POST. It
 * then starts a background thread that copies GET bytes into a bounded chunk queue, which Read
 * drains under the state's monitor. WriteRtspRequest appends to a fixed-length POST body, and when
 * the next request would not fit it finishes that body and opens a new POST. All per-connection
 * data lives in one ConnectionState that Close or Dispose tears down once; when both locks are
 * held, m_WriteLock is taken before SyncRoot.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ion.Framework.Logging;

namespace VelmeRio
{
    internal sealed class RtspHttpTunnelTransport : IRtspClientTransport, IDisposable
    {
        /// <summary>
        /// Header limit in bytes; the handler's MaxResponseHeadersLength is in kilobytes, so 32 *
        /// 1024 / 1024 passes 32.
        /// </summary>
        private const int MAXIMUM_HTTP_HEADER_LENGTH = 32 * 1024;

        /// <summary>
        /// Cap on bytes received from the GET stream but not yet read. With 4 MiB already queued,
        /// an 8192-byte read makes the reader thread wait in EnqueueReceived until Read drains
        /// enough.
        /// </summary>
        private const int MAXIMUM_RECEIVE_BUFFER_LENGTH = 4 * 1024 * 1024;

        /// <summary>
        /// Declared length of every POST body. Complete pads a body to exactly this size, and each
        /// single encoded request must fit within it.
        /// </summary>
        private const int POST_CONTENT_LENGTH = 32767;
        /// <summary>
        /// Up to three redirects are followed; the fourth makes Connect throw.
        /// </summary>
        private const int MAXIMUM_REDIRECTS = 3;
        /// <summary>
        /// Required media type of the GET response, also set as the POST content type.
        /// </summary>
        private const string TUNNEL_CONTENT_TYPE = "application/x-rtsp-tunnelled";

        /// <summary>
        /// Serializes POST appends, POST replacement, POST response checks and the resource
        /// teardown in CloseState.
        /// </summary>
        private readonly object m_WriteLock = new object();
        /// <summary>
        /// Guards only m_State and m_Disposed.
        /// </summary>
        private readonly object m_StateLock = new object();
        private readonly Uri m_TunnelUri;
        private readonly string m_Username;
        private readonly string m_Password;
        /// <summary>
        /// Current connection, or null when not connected. Connect replaces it as a whole, so code
        /// still holding an old instance sees that instance's StopRequested.
        /// </summary>
        private ConnectionState m_State;
        private bool m_Disposed;

        /// <summary>
        /// The URI must be absolute, use http or https to match useTls, and carry no user info or
        /// fragment. Credentials are kept separately and offered only as Digest.
        /// </summary>
        public RtspHttpTunnelTransport(Uri tunnelUri, bool useTls, string username = null, string password = null)
        {
            m_TunnelUri = tunnelUri ?? throw new ArgumentNullException(nameof(tunnelUri));
            if (!tunnelUri.IsAbsoluteUri || tunnelUri.Scheme != (useTls ? Uri.UriSchemeHttps : Uri.UriSchemeHttp) ||
                !string.IsNullOrEmpty(tunnelUri.UserInfo) || !string.IsNullOrEmpty(tunnelUri.Fragment))
            {
                throw new ArgumentException("An HTTP(S) tunnel URI matching the selected transport is required.", nameof(tunnelUri));
            }

            m_Username = username;
            m_Password = password;
        }

        /// <summary>
        /// True only while the GET stream and a POST exist, nothing has failed, and the reader
        /// thread is still running.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                ConnectionState state = GetCurrentState();
                if (state == null)
                {
                    return false;
                }

                lock (state.SyncRoot)
                {
                    return !state.StopRequested && !state.ReaderCompleted && state.Failure == null &&
                           state.GetStream != null && state.Post != null;
                }
            }
        }

        /// <summary>
        /// Also true when the reader ended or failed, so a following Read returns 0 or throws
        /// instead of blocking.
        /// </summary>
        public bool HasDataAvailable
        {
            get
            {
                ConnectionState state = GetCurrentState();
                if (state == null)
                {
                    return false;
                }

                lock (state.SyncRoot)
                {
                    return state.BufferedBytes > 0 || state.ReaderCompleted || state.Failure != null;
                }
            }
        }

        /// <summary>
        /// Closes any earlier connection first. The new state is published before any request is
        /// sent, so a Close from another thread can cancel the handshake through the state's token.
        /// </summary>
        public void Connect(int timeoutMs)
        {
            ThrowIfDisposed();
            Close();
            // A fresh Digest cache per connection, keyed by authority and extended when a redirect
            // changes it.
            var credentials = new CredentialCache();
            AddDigestCredentials(credentials, m_TunnelUri);
            // Redirects are handled manually below. The client timeout is infinite and
            // ReadWriteTimeout is maximal, so the long-lived GET body is never cut off;
            // per-request limits come from cancellation tokens instead.
            var state = new ConnectionState
            {
                Client = new HttpClient(new WebRequestHandler
                {
                    Credentials = credentials,
                    PreAuthenticate = true,
                    AllowAutoRedirect = false,
                    AllowPipelining = false,
                    UseCookies = false,
                    UseProxy = false,
                    MaxRequestContentBufferSize = 0,
                    ReadWriteTimeout = int.MaxValue,
                    MaxResponseHeadersLength = MAXIMUM_HTTP_HEADER_LENGTH / 1024,
                    ServerCertificateValidationCallback = ValidateServerCertificate
                })
                { Timeout = Timeout.InfiniteTimeSpan },
                Endpoint = m_TunnelUri,
                SessionCookie = Guid.NewGuid().ToString("N"),
                TimeoutMs = timeoutMs
            };
            try
            {
                // Checking m_Disposed under the same lock as the publish means a racing Dispose
                // either sees and closes this state, or Connect throws.
                lock (m_StateLock)
                {
                    if (m_Disposed)
                    {
                        throw new ObjectDisposedException(nameof(RtspHttpTunnelTransport));
                    }

                    m_State = state;
                }

                var redirectCount = 0;
                while (true)
                {
                    HttpResponseMessage response;
                    using (var request = CreateRequest(state, HttpMethod.Get))
                    using (var requestCancellation = CancellationTokenSource.CreateLinkedTokenSource(state.Token))
                    {
                        // The timeout covers only sending and reading headers, because
                        // ResponseHeadersRead returns before the body. The linked source also
                        // cancels when the state is closed.
                        requestCancellation.CancelAfter(timeoutMs);
                        response = state.Client.SendAsync(
                            request, HttpCompletionOption.ResponseHeadersRead, requestCancellation.Token).GetAwaiter().GetResult();
                    }

                    // If CloseState ran meanwhile, it could not have seen this response, so it is
                    // disposed here. Otherwise it is stored so CloseState can dispose it later.
                    lock (state.SyncRoot)
                    {
                        if (state.StopRequested)
                        {
                            response.Dispose();
                            throw new OperationCanceledException(state.Token);
                        }

                        state.GetResponse = response;
                    }

                    var statusCode = (int)response.StatusCode;
                    // Any non-redirect status ends the loop and is checked after it.
                    if (statusCode != 301 && statusCode != 302 && statusCode != 303 && statusCode != 307 && statusCode != 308)
                    {
                        break;
                    }

                    Uri endpoint;
                    // Location may be relative and is resolved against the current endpoint. The
                    // count is incremented before the comparison, so a fourth redirect fails even
                    // if it is otherwise acceptable.
                    if (++redirectCount > MAXIMUM_REDIRECTS || response.Headers.Location == null || !Uri.TryCreate(
                            state.Endpoint, response.Headers.Location, out endpoint) || !IsSafeRedirect(state.Endpoint, endpoint))
                    {
                        throw new InvalidDataException("Unsafe or excessive RTSP HTTP tunnel redirect.");
                    }

                    response.Dispose();
                    state.Endpoint = endpoint;
                    AddDigestCredentials(credentials, endpoint);
                }

                HttpResponseMessage getResponse = state.GetResponse;
                // Only 200 is accepted; 401 and other statuses end the connection attempt.
                if (getResponse.StatusCode != HttpStatusCode.OK)
                {
                    throw new InvalidDataException(string.Format("The RTSP HTTP tunnel GET request failed with status {0}.", getResponse.StatusCode));
                }

                if (!string.Equals(getResponse.Content.Headers.ContentType?.MediaType, RtspHttpTunnelTransport.TUNNEL_CONTENT_TYPE, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException("The RTSP HTTP tunnel response has an invalid content type.");
                }

                // The body stream is read incrementally by the reader thread; the StopRequested
                // recheck has the same purpose as for the response above.
                var getStream = getResponse.Content.ReadAsStreamAsync().GetAwaiter().GetResult();
                lock (state.SyncRoot)
                {
                    if (state.StopRequested)
                    {
                        getStream.Dispose();
                        throw new OperationCanceledException(state.Token);
                    }

                    state.GetStream = getStream;
                }

                // Holding the write lock means a concurrent CloseState cannot dispose the POST or
                // GET resources until the reader thread exists. Once that thread has started,
                // CloseState can find it and join it.
                lock (m_WriteLock)
                {
                    ReopenPost(state);
                    lock (state.SyncRoot)
                    {
                        state.Token.ThrowIfCancellationRequested();
                        StartGetReader(state);
                    }
                }
            }
            catch (Exception exception)
            {
                // The state is cleared only if it is still current, since a later Connect may have
                // replaced it. HTTP, cancellation and disposal errors become IOException;
                // validation errors such as InvalidDataException propagate unchanged.
                lock (m_StateLock)
                {
                    if (ReferenceEquals(m_State, state))
                    {
                        m_State = null;
                    }
                }

                CloseState(state);
                if (exception is HttpRequestException || exception is OperationCanceledException || exception is ObjectDisposedException)
                {
                    throw new IOException("The RTSP HTTP tunnel connection failed or timed out.", exception);
                }

                throw;
            }
        }

        /// <summary>
        /// Returns the bytes copied. It returns 0 at the end of the GET body or after close, and -1
        /// on timeout or when timeoutMs is 0 and nothing is queued. A negative timeout waits
        /// indefinitely. Queued data is delivered before a reader failure is raised as IOException.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count, int timeoutMs)
        {
            ThrowIfDisposed();
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            // Written as offset > Length - count so that offset + count cannot overflow.
            if (offset < 0 || count < 0 || offset > buffer.Length - count)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (count == 0)
            {
                return 0;
            }

            ConnectionState state = GetCurrentState();
            if (state == null)
            {
                throw new InvalidOperationException("The RTSP HTTP tunnel is not connected.");
            }

            // The deadline is fixed once, so repeated wake-ups without data do not extend the
            // total wait.
            DateTime deadline = timeoutMs > 0 ? DateTime.UtcNow.AddMilliseconds(timeoutMs) : DateTime.MaxValue;
            lock (state.SyncRoot)
            {
                while (state.BufferedBytes == 0 && !state.ReaderCompleted && state.Failure == null && !state.StopRequested)
                {
                    if (timeoutMs == 0)
                    {
                        return -1;
                    }

                    if (timeoutMs < 0)
                    {
                        Monitor.Wait(state.SyncRoot);
                    }
                    else
                    {
                        // Rounding up keeps a remainder such as 0.3 ms as a 1 ms wait instead of
                        // 0, which would return -1 early.
                        int remainingTimeoutMs = (int)Math.Ceiling((deadline - DateTime.UtcNow).TotalMilliseconds);
                        if (remainingTimeoutMs <= 0 || !Monitor.Wait(state.SyncRoot, remainingTimeoutMs))
                        {
                            return -1;
                        }
                    }
                }

                // Copies across chunk boundaries. With chunks of 5 and 8 bytes, FirstChunkOffset 2
                // and count 10, it takes 3 bytes and dequeues the first chunk, then takes 7 bytes
                // and leaves FirstChunkOffset at 7. BufferedBytes drops by 10.
                if (state.BufferedBytes > 0)
                {
                    var copiedBytes = 0;
                    while (copiedBytes < count && state.ReceiveChunks.Count > 0)
                    {
                        byte[] chunk = state.ReceiveChunks.Peek();
                        int availableBytes = chunk.Length - state.FirstChunkOffset;
                        int byteCount = Math.Min(count - copiedBytes, availableBytes);
                        Buffer.BlockCopy(chunk, state.FirstChunkOffset, buffer, offset + copiedBytes, byteCount);
                        copiedBytes += byteCount;
                        state.FirstChunkOffset += byteCount;
                        state.BufferedBytes -= byteCount;
                        if (state.FirstChunkOffset == chunk.Length)
                        {
                            state.ReceiveChunks.Dequeue();
                            state.FirstChunkOffset = 0;
                        }
                    }

                    // Wakes the reader thread if it is waiting for space in EnqueueReceived.
                    Monitor.PulseAll(state.SyncRoot);
                    return copiedBytes;
                }

                if (state.Failure != null)
                {
                    throw new IOException("The RTSP HTTP tunnel failed.", state.Failure);
                }

                // Reached on end of stream or after close with nothing queued.
                return 0;
            }
        }

        public void WriteRtspRequest(byte[] request)
        {
            ThrowIfDisposed();
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Base64 grows data by four bytes per three, rounded up, so 100 bytes become 136. The
            // largest request that fits the 32767-byte body is 24573 bytes, which encodes to
            // 32764.
            byte[] encodedRequest = Encoding.ASCII.GetBytes(Convert.ToBase64String(request));
            if (encodedRequest.Length > POST_CONTENT_LENGTH)
            {
                throw new InvalidDataException("The RTSP request is too large for the HTTP tunnel POST body.");
            }

            lock (m_WriteLock)
            {
                ConnectionState state = GetCurrentState();
                if (state == null || state.StopRequested || state.Post == null)
                {
                    throw new InvalidOperationException("The RTSP HTTP tunnel is not connected.");
                }

                try
                {
                    // If the body holds 32700 bytes, a 136-byte request would exceed 32767. The
                    // current body is therefore padded, fully uploaded and replaced by a new POST
                    // before appending.
                    if (state.Post.Content.Length + encodedRequest.Length > POST_CONTENT_LENGTH)
                    {
                        FinishPostBody(state);
                        ReopenPost(state);
                    }

                    WritePostData(state, encodedRequest);
                }
                catch (Exception exception)
                {
                    // Recording the failure makes IsConnected false and makes Read throw once
                    // queued data is consumed.
                    SetFailure(state, exception);
                    if (exception is HttpRequestException || exception is OperationCanceledException || exception is ObjectDisposedException)
                    {
                        throw new IOException("The RTSP HTTP tunnel POST failed.", exception);
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Detaches the state under the lock but tears it down outside it, so the blocking join in
        /// CloseState does not hold m_StateLock. Connect may be called again afterwards.
        /// </summary>
        public void Close()
        {
            ConnectionState state;
            lock (m_StateLock)
            {
                state = m_State;
                m_State = null;
            }

            CloseState(state);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Marks the object disposed only once and closes the current state. When disposing is
        /// false nothing is released.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            ConnectionState state;
            lock (m_StateLock)
            {
                if (m_Disposed)
                {
                    return;
                }

                m_Disposed = true;
                state = m_State;
                m_State = null;
            }

            CloseState(state);
        }

        private void ThrowIfDisposed()
        {
            lock (m_StateLock)
            {
                if (m_Disposed)
                {
                    throw new ObjectDisposedException(nameof(RtspHttpTunnelTransport));
                }
            }
        }

        /// <summary>
        /// The POST is sent lazily on the first append, so its headers go out only once body data
        /// exists. The armed timeout cancels the request if the first bytes are not written in
        /// time.
        /// </summary>
        private void WritePostData(ConnectionState state, byte[] data)
        {
            PostRequest post = state.Post;
            post.Content.Append(data);
            if (post.ResponseTask == null)
            {
                post.Content.SetTimeout(state.TimeoutMs);
                post.ResponseTask = ReadPostResponseAsync(state, post);
            }
        }

        /// <summary>
        /// Watches the POST response for the life of that request. Results are ignored once the
        /// tunnel stops or this POST has been replaced, which also covers cancellation of a
        /// finished, replaced POST. Otherwise a 401 or other non-success status, or any send error,
        /// becomes the connection's failure. The request is always disposed here.
        /// </summary>
        private async Task ReadPostResponseAsync(ConnectionState state, PostRequest post)
        {
            try
            {
                HttpResponseMessage response;
                using (response = await state.Client.SendAsync(
                    post.Request, HttpCompletionOption.ResponseHeadersRead, post.Content.Token).ConfigureAwait(false))
                {
                    lock (m_WriteLock)
                    {
                        if (state.StopRequested || !ReferenceEquals(state.Post, post))
                        {
                            return;
                        }

                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            throw new InvalidDataException("RTSP HTTP tunnel POST authentication failed.");
                        }

                        if (!response.IsSuccessStatusCode)
                        {
                            throw new InvalidDataException(string.Format("RTSP HTTP tunnel POST failed with status {0}.", response.StatusCode));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                lock (m_WriteLock)
                {
                    if (!state.StopRequested && ReferenceEquals(state.Post, post))
                    {
                        SetFailure(state, exception);
                    }
                }
            }
            finally
            {
                post.Request.Dispose();
            }
        }

        /// <summary>
        /// Pads and completes the body, then waits up to TimeoutMs for serialization to report
        /// success. Wait throws on state cancellation, returns false on timeout, and the result is
        /// false if upload failed or the content was disposed. Re-arming the content timeout
        /// afterwards bounds how long the finished POST's response is awaited.
        /// </summary>
        private void FinishPostBody(ConnectionState state)
        {
            PostRequest post = state.Post;
            post.Content.Complete();
            if (!post.Content.Uploaded.Wait(state.TimeoutMs, state.Token) || !post.Content.Uploaded.GetAwaiter().GetResult())
            {
                throw new IOException("The RTSP HTTP tunnel POST body could not be completed.");
            }

            state.Post = null;
            post.Content.SetTimeout(state.TimeoutMs);
        }

        /// <summary>
        /// Creates a POST request that is not sent until WritePostData appends its first data.
        /// </summary>
        private void ReopenPost(ConnectionState state)
        {
            if (state.StopRequested)
            {
                throw new InvalidOperationException("The RTSP HTTP tunnel is closing.");
            }

            HttpRequestMessage request = CreateRequest(state, HttpMethod.Post);
            var content = new StreamingPostContent(state.Token, state.TimeoutMs);
            request.Content = content;
            state.Post = new PostRequest { Request = request, Content = content };
        }

        private ConnectionState GetCurrentState()
        {
            lock (m_StateLock)
            {
                return m_State;
            }
        }

        /// <summary>
        /// A background thread does not keep the process alive.
        /// </summary>
        private void StartGetReader(ConnectionState state)
        {
            state.ReaderThread = new Thread(() => ReadGetStream(state))
            {
                IsBackground = true,
                Name = "RTSP HTTP tunnel receive"
            };
            state.ReaderThread.Start();
        }

        /// <summary>
        /// Blocking reads into a reused 8192-byte buffer; EnqueueReceived copies each read. The
        /// loop ends on a zero read, on stop, or on an exception. Exceptions after stop are
        /// ignored, since closing the stream is how CloseState unblocks Read. ReaderCompleted is
        /// always set and waiters woken.
        /// </summary>
        private void ReadGetStream(ConnectionState state)
        {
            var buffer = new byte[8192];
            Stream stream = state.GetStream;
            try
            {
                while (!state.StopRequested)
                {
                    int count = stream.Read(buffer, 0, buffer.Length);
                    if (count == 0 || !EnqueueReceived(state, buffer, count))
                    {
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                lock (state.SyncRoot)
                {
                    if (!state.StopRequested)
                    {
                        state.Failure = state.Failure ?? exception;
                    }
                }
            }
            finally
            {
                lock (state.SyncRoot)
                {
                    state.ReaderCompleted = true;
                    Monitor.PulseAll(state.SyncRoot);
                }
            }
        }

        /// <summary>
        /// The first failure wins, and none is recorded once stopping. Waiters are woken either way
        /// so a blocked Read rechecks.
        /// </summary>
        private static void SetFailure(ConnectionState state, Exception exception)
        {
            lock (state.SyncRoot)
            {
                if (!state.StopRequested && state.Failure == null)
                {
                    state.Failure = exception;
                }

                Monitor.PulseAll(state.SyncRoot);
            }
        }

        /// <summary>
        /// Runs once per state, guarded by StopRequested. Setting the flag and pulsing wakes Read
        /// and the reader thread; cancelling aborts pending sends. Under the write lock it disposes
        /// the POST content, closes the GET stream, disposes the response and client, and clears
        /// queued data so later Reads return 0. The join is bounded to one second and skipped on
        /// the reader thread itself.
        /// </summary>
        private void CloseState(ConnectionState state)
        {
            if (state == null)
            {
                return;
            }

            lock (state.SyncRoot)
            {
                if (state.StopRequested)
                {
                    return;
                }

                state.StopRequested = true;
                Monitor.PulseAll(state.SyncRoot);
            }

            state.Cancellation.Cancel();
            lock (m_WriteLock)
            {
                try
                {
                    state.Post?.Content.Dispose();
                }
                catch
                {
                }

                // A request that was never sent is disposed here; once sent,
                // ReadPostResponseAsync's finally disposes it.
                if (state.Post != null && state.Post.ResponseTask == null)
                {
                    state.Post.Request.Dispose();
                }

                try
                {
                    state.GetStream?.Close();
                }
                catch
                {
                }

                try
                {
                    state.GetResponse?.Dispose();
                }
                catch
                {
                }

                try
                {
                    state.Client?.Dispose();
                }
                catch
                {
                }

                state.Cancellation.Dispose();
                lock (state.SyncRoot)
                {
                    state.Post = null;
                    state.GetStream = null;
                    state.ReceiveChunks.Clear();
                    state.FirstChunkOffset = 0;
                    state.BufferedBytes = 0;
                    Monitor.PulseAll(state.SyncRoot);
                }
            }

            if (state.ReaderThread != null && !ReferenceEquals(state.ReaderThread, Thread.CurrentThread))
            {
                state.ReaderThread.Join(1000);
            }
        }

        /// <summary>
        /// Logs the host, policy errors and certificate subject, and accepts the certificate only
        /// when there are no policy errors.
        /// </summary>
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Standard HTTPS validation is used.
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                string subject = certificate == null ? "<none>" : certificate.Subject;
                ShellContext.GetInstance().Logger.Log(
                    TraceModule.E_LOG_SOURCE_ONVIF, TraceLevel.LEVEL_WARNING,
                    string.Format("RTSP HTTPS certificate validation failed for {0}: {1}; Subject={2}.",
                        m_TunnelUri.Host, sslPolicyErrors, subject));
            }

            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Applies backpressure by waiting while the queue would exceed the cap. It returns false
        /// when stopping so the reader loop exits without queuing.
        /// </summary>
        private static bool EnqueueReceived(ConnectionState state, byte[] buffer, int count)
        {
            lock (state.SyncRoot)
            {
                while (!state.StopRequested && state.BufferedBytes + count > MAXIMUM_RECEIVE_BUFFER_LENGTH)
                {
                    Monitor.Wait(state.SyncRoot);
                }

                if (state.StopRequested)
                {
                    return false;
                }

                var chunk = new byte[count];
                Buffer.BlockCopy(buffer, 0, chunk, 0, count);
                state.ReceiveChunks.Enqueue(chunk);
                state.BufferedBytes += count;
                Monitor.PulseAll(state.SyncRoot);
                return true;
            }
        }

        /// <summary>
        /// The shared x-sessioncookie value pairs this connection's GET and POST requests. No-cache
        /// headers discourage caching of either request, and only the GET advertises the tunnel
        /// media type in Accept.
        /// </summary>
        private HttpRequestMessage CreateRequest(ConnectionState state, HttpMethod method)
        {
            var request = new HttpRequestMessage(method, state.Endpoint);
            request.Headers.Add("x-sessioncookie", state.SessionCookie);
            request.Headers.ConnectionClose = true;
            request.Headers.ExpectContinue = false;
            request.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true };
            request.Headers.Pragma.Add(new NameValueHeaderValue("no-cache"));
            if (method == HttpMethod.Get)
            {
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(TUNNEL_CONTENT_TYPE));
            }

            return request;
        }

        private void AddDigestCredentials(CredentialCache credentials, Uri endpoint)
        {
            if (!string.IsNullOrEmpty(m_Username) && credentials.GetCredential(endpoint, "Digest") == null)
            {
                credentials.Add(new Uri(endpoint.GetLeftPart(UriPartial.Authority)), "Digest",
                    new NetworkCredential(m_Username, m_Password));
            }
        }

        private bool IsSafeRedirect(Uri source, Uri target)
        {
            // Permit same-origin redirects and deliberate HTTP-to-HTTPS escalation only.
            return string.IsNullOrEmpty(target.UserInfo) && string.IsNullOrEmpty(target.Fragment) &&
                   target.Host.Equals(source.Host, StringComparison.OrdinalIgnoreCase) &&
                   ((target.Scheme == source.Scheme && target.Port == source.Port) ||
                    (source.Scheme == Uri.UriSchemeHttp && target.Scheme == Uri.UriSchemeHttps));
        }

        /// <summary>
        /// One instance per Connect. The queue, counters, Failure and ReaderCompleted are read and
        /// written under SyncRoot, and Post is replaced under m_WriteLock. BufferedBytes equals the
        /// total chunk length minus FirstChunkOffset.
        /// </summary>
        private sealed class ConnectionState
        {
            public readonly object SyncRoot = new object();
            public readonly Queue<byte[]> ReceiveChunks = new Queue<byte[]>();
            public readonly CancellationTokenSource Cancellation = new CancellationTokenSource();
            public readonly CancellationToken Token;
            /// <summary>
            /// Volatile because several loops and checks read it without holding SyncRoot.
            /// </summary>
            public volatile bool StopRequested;

            public HttpClient Client;
            public HttpResponseMessage GetResponse;
            public Stream GetStream;
            public PostRequest Post;
            public Thread ReaderThread;
            public bool ReaderCompleted;
            public Exception Failure;
            public int FirstChunkOffset;
            public int BufferedBytes;
            public Uri Endpoint;
            public string SessionCookie;
            public int TimeoutMs;

            public ConnectionState()
            {
                Token = Cancellation.Token;
            }
        }

        /// <summary>
        /// ResponseTask stays null until the first append starts sending this POST.
        /// </summary>
        private sealed class PostRequest
        {
            public HttpRequestMessage Request;
            public StreamingPostContent Content;
            public Task ResponseTask;
        }

        /// <summary>
        /// A fixed 32767-byte body that fills over time. HttpClient's serialization loop waits for
        /// appended bytes and streams each new range immediately. The length is declared up front,
        /// and the upload ends only after Complete pads the buffer to that length.
        /// </summary>
        private sealed class StreamingPostContent : HttpContent
        {
            private readonly object m_SyncRoot = new object();
            private readonly CancellationTokenSource m_Cancellation;
            private readonly byte[] m_Buffer = new byte[POST_CONTENT_LENGTH];
            /// <summary>
            /// Resolves to true once the whole buffer has been written, or false on a serialization
            /// error or disposal.
            /// </summary>
            private readonly TaskCompletionSource<bool> m_Uploaded = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            private readonly int m_TimeoutMs;
            /// <summary>
            /// Replaced on every signal. Waiters capture the current task under the lock, so a
            /// signal between their check and their await is not lost.
            /// </summary>
            private TaskCompletionSource<bool> m_Changed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            private int m_Length;
            private bool m_Complete;
            private bool m_Disposed;

            public StreamingPostContent(CancellationToken cancellationToken, int timeoutMs)
            {
                m_Cancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                Token = m_Cancellation.Token;
                m_TimeoutMs = timeoutMs;
                Headers.ContentType = new MediaTypeHeaderValue(TUNNEL_CONTENT_TYPE);
            }

            public CancellationToken Token { get; }

            public Task<bool> Uploaded
            {
                get { return m_Uploaded.Task; }
            }

            public int Length
            {
                get
                {
                    lock (m_SyncRoot)
                    {
                        return m_Length;
                    }
                }
            }

            public void Append(byte[] data)
            {
                lock (m_SyncRoot)
                {
                    if (m_Disposed)
                    {
                        throw new ObjectDisposedException(nameof(StreamingPostContent));
                    }

                    Token.ThrowIfCancellationRequested();
                    // Normally unreachable, because WriteRtspRequest rolls over to a new POST
                    // before the body would overflow.
                    if (m_Complete || data.Length > m_Buffer.Length - m_Length)
                    {
                        throw new InvalidOperationException("The RTSP HTTP POST body is full.");
                    }

                    Buffer.BlockCopy(data, 0, m_Buffer, m_Length, data.Length);
                    m_Length += data.Length;
                    SignalChanged();
                }
            }

            public void Complete()
            {
                lock (m_SyncRoot)
                {
                    if (m_Disposed)
                    {
                        throw new ObjectDisposedException(nameof(StreamingPostContent));
                    }

                    // A body holding 32700 bytes gets 67 newline bytes, reaching the declared
                    // length.
                    while (m_Length < m_Buffer.Length)
                    {
                        m_Buffer[m_Length++] = (byte)'\n';
                    }

                    m_Complete = true;
                    SignalChanged();
                }
            }

            public void SetTimeout(int timeoutMs)
            {
                lock (m_SyncRoot)
                {
                    if (!m_Disposed)
                    {
                        // CancelAfter restarts the timer, so each call replaces the previous
                        // deadline.
                        m_Cancellation.CancelAfter(timeoutMs);
                    }
                }
            }

            protected override bool TryComputeLength(out long length)
            {
                // A computable length lets HttpClient send a Content-Length of 32767 instead of
                // chunked encoding.
                length = POST_CONTENT_LENGTH;
                return true;
            }

            protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
            {
                CancellationToken token = Token;
                // Cancellation signals the change task so a loop waiting for data wakes up and
                // throws.
                using (token.Register(() =>
                {
                    lock (m_SyncRoot)
                    {
                        SignalChanged();
                    }
                }))
                {
                    try
                    {
                        var offset = 0;
                        while (true)
                        {
                            int count;
                            Task changed;
                            lock (m_SyncRoot)
                            {
                                Token.ThrowIfCancellationRequested();
                                count = m_Length - offset;
                                // Completion is honored only after every byte, padding included,
                                // has been sent.
                                if (count == 0 && m_Complete)
                                {
                                    break;
                                }

                                changed = m_Changed.Task;
                            }

                            if (count == 0)
                            {
                                await changed.ConfigureAwait(false);
                                continue;
                            }

                            // The timeout is armed only around each write and flush, then
                            // disabled. Idle time waiting for the next request therefore does not
                            // cancel the POST.
                            SetTimeout(m_TimeoutMs);
                            await stream.WriteAsync(m_Buffer, offset, count, Token).ConfigureAwait(false);
                            await stream.FlushAsync(Token).ConfigureAwait(false);
                            SetTimeout(Timeout.Infinite);
                            offset += count;
                        }

                        m_Uploaded.TrySetResult(true);
                    }
                    catch
                    {
                        m_Uploaded.TrySetResult(false);
                        throw;
                    }
                }
            }

            /// <summary>
            /// Only the first disposal fails Uploaded, wakes the serializer and cancels the linked
            /// source, which also cancels the send using this content's token.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    var cancel = false;
                    lock (m_SyncRoot)
                    {
                        if (!m_Disposed)
                        {
                            m_Disposed = true;
                            cancel = true;
                            m_Uploaded.TrySetResult(false);
                            SignalChanged();
                        }
                    }

                    if (cancel)
                    {
                        m_Cancellation.Cancel();
                        m_Cancellation.Dispose();
                    }
                }

                base.Dispose(disposing);
            }

            /// <summary>
            /// Callers hold m_SyncRoot. The old task is completed after the swap, and its
            /// continuations run asynchronously, so waiters never execute inside the lock.
            /// </summary>
            private void SignalChanged()
            {
                TaskCompletionSource<bool> previous = m_Changed;
                m_Changed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                previous.TrySetResult(true);
            }
        }
    }
}
