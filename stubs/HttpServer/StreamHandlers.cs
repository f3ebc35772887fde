// Stand-in for the embedded web-server library: the delegates of an in-process request.
namespace HttpServer
{
    /// <summary>
    /// Gives the bytes of an in-process request: copies them into buffer and returns their count.
    /// </summary>
    public delegate int ReadStreamHandler(byte[] buffer, int offset, int size);

    /// <summary>
    /// Receives the body of the answer to an in-process request.
    /// </summary>
    public delegate void WriteStreamHandler(byte[] buffer, int offset, int size);
}
