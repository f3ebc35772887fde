/*
 * Stand-in for the RTSP client transport of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", Ion.Framework's Point_to_Point/P2PActiveRtspClient.cs): the
 * managed client writes the RTSP requests and reads the replies; the native side owns the TCP
 * connection to the camera and the client's RTP/RTCP ports. Here the connection is a plain TCP
 * socket: a request is sent as given, a reply is handed back one RTSP message (status line and
 * headers) at a time, and a body by the length the managed side asks for. The RTP ports are two UDP
 * sockets; no media is decoded or fed to a stream (there is no encoder or stream manager here).
 */
#include <errno.h>
#include <fcntl.h>
#include <netdb.h>
#include <poll.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <netinet/in.h>
#include <sys/socket.h>
#include "ionstub.h"

/* ConnectRetVal, DataExchangeInId and DataExchangeOutId of P2PActiveRtspClient.cs. */
enum { CONNECT_CONNECTED = 0, CONNECT_CONNECTING, CONNECT_TIMEOUT, CONNECT_ERROR };
enum { IN_NONE = 0, IN_DATA_TO_SEND, IN_SKIP_RECEIVE_DATA, IN_CONTENT_LENGTH };
enum { OUT_NONE = 0, OUT_NEW_DATA, OUT_TIMEOUT, OUT_SOCKET_ERROR };

#define CONNECT_TIMEOUT_MS 5000
/* One exchange waits this long for a reply before it reports Timeout (the managed side counts them). */
#define RECEIVE_TIMEOUT_MS 250

typedef struct
{
    int fd;
    int rtp;
    int rtcp;
    /* Bytes received and not yet handed back. */
    uint8_t *pending;
    size_t pendingSize;
} RtspClient;

static void close_fd(int *fd)
{
    if (*fd >= 0)
    {
        close(*fd);
        *fd = -1;
    }
}

/* IntPtr P2PActiveRtspClientCreate(UInt32 StreamId, UInt32 StreamStopTimeoutCount, bool useStreamManager) */
ION_EXPORT void *P2PActiveRtspClientCreate(uint32_t StreamId, uint32_t StreamStopTimeoutCount, int32_t useStreamManager)
{
    RtspClient *client = calloc(1, sizeof(RtspClient));
    (void)StreamId;
    (void)StreamStopTimeoutCount;
    (void)useStreamManager;
    if (client != NULL)
    {
        client->fd = client->rtp = client->rtcp = -1;
    }
    return client;
}

/* void P2PActiveRtspClientDisconnect(IntPtr Inst) */
ION_EXPORT void P2PActiveRtspClientDisconnect(void *Inst)
{
    RtspClient *client = Inst;
    if (client == NULL)
        return;
    close_fd(&client->fd);
    close_fd(&client->rtp);
    close_fd(&client->rtcp);
    free(client->pending);
    client->pending = NULL;
    client->pendingSize = 0;
}

/* void P2PActiveRtspClientDelete(IntPtr Inst) */
ION_EXPORT void P2PActiveRtspClientDelete(void *Inst)
{
    P2PActiveRtspClientDisconnect(Inst);
    free(Inst);
}

/* ConnectRetVal P2PActiveRtspClientConnect(IntPtr Inst, string ServerName, UInt16 Port):
 * a TCP connection to the camera's RTSP port, made anew on each call. */
ION_EXPORT int32_t P2PActiveRtspClientConnect(void *Inst, const char *ServerName, uint16_t Port)
{
    RtspClient *client = Inst;
    struct addrinfo hints, *found = NULL;
    struct sockaddr_in address;
    struct pollfd wait;
    int error = 0;
    socklen_t length = sizeof(error);
    int fd;

    if (client == NULL || ServerName == NULL)
        return CONNECT_ERROR;
    P2PActiveRtspClientDisconnect(client);

    memset(&hints, 0, sizeof(hints));
    hints.ai_family = AF_INET;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(ServerName, NULL, &hints, &found) != 0 || found == NULL)
        return CONNECT_ERROR;
    memcpy(&address, found->ai_addr, sizeof(address));
    freeaddrinfo(found);
    address.sin_port = htons(Port);

    fd = socket(AF_INET, SOCK_STREAM, 0);
    if (fd < 0)
        return CONNECT_ERROR;
    fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) | O_NONBLOCK);
    if (connect(fd, (struct sockaddr *)&address, sizeof(address)) != 0)
    {
        if (errno != EINPROGRESS)
        {
            close(fd);
            return CONNECT_ERROR;
        }
        wait.fd = fd;
        wait.events = POLLOUT;
        if (poll(&wait, 1, CONNECT_TIMEOUT_MS) == 0)
        {
            close(fd);
            return CONNECT_TIMEOUT;
        }
        if (getsockopt(fd, SOL_SOCKET, SO_ERROR, &error, &length) != 0 || error != 0)
        {
            close(fd);
            return CONNECT_ERROR;
        }
    }
    client->fd = fd;
    return CONNECT_CONNECTED;
}

/* int P2PActiveRtspClientSetSpsPps(IntPtr Inst, IntPtr Sps, int SpsSize, IntPtr Pps, int PpsSize):
 * the parameter sets go to the decoder, which does not run here. */
ION_EXPORT int32_t P2PActiveRtspClientSetSpsPps(void *Inst, const void *Sps, int32_t SpsSize, const void *Pps, int32_t PpsSize)
{
    (void)Sps;
    (void)SpsSize;
    (void)Pps;
    (void)PpsSize;
    return Inst != NULL ? 0 : -1;
}

static int bind_udp(uint32_t port)
{
    struct sockaddr_in address;
    int fd = socket(AF_INET, SOCK_DGRAM, 0);
    if (fd < 0)
        return -1;
    memset(&address, 0, sizeof(address));
    address.sin_family = AF_INET;
    address.sin_addr.s_addr = htonl(INADDR_ANY);
    address.sin_port = htons((uint16_t)port);
    if (bind(fd, (struct sockaddr *)&address, sizeof(address)) != 0)
    {
        close(fd);
        return -1;
    }
    return fd;
}

static uint32_t bound_port(int fd)
{
    struct sockaddr_in address;
    socklen_t length = sizeof(address);
    if (getsockname(fd, (struct sockaddr *)&address, &length) != 0)
        return 0;
    return ntohs(address.sin_port);
}

/* int P2PActiveRtspClientCheckAndAllocateRessources(IntPtr Inst, int Codec, int PayloadType, string Addr,
 * ref UInt32 ClientPortRtp, ref UInt32 ClientPortRtcp, UInt32 ServerPortRtp, UInt32 ServerPortRtcp, UInt32 Ttl,
 * bool useSSM, string SrcAddr, bool sendReceiverReports): binds the client's RTP and RTCP ports (an even
 * port and the next one; the given ones when set) and hands them back; 0 on success. */
ION_EXPORT int32_t P2PActiveRtspClientCheckAndAllocateRessources(void *Inst, int32_t Codec, int32_t PayloadType, const char *Addr,
    uint32_t *ClientPortRtp, uint32_t *ClientPortRtcp, uint32_t ServerPortRtp, uint32_t ServerPortRtcp, uint32_t Ttl,
    int32_t useSSM, const char *SrcAddr, int32_t sendReceiverReports)
{
    RtspClient *client = Inst;
    int attempt;
    (void)Codec; (void)PayloadType; (void)Addr; (void)ServerPortRtp; (void)ServerPortRtcp; (void)Ttl;
    (void)useSSM; (void)SrcAddr; (void)sendReceiverReports;

    if (client == NULL || ClientPortRtp == NULL || ClientPortRtcp == NULL)
        return -1;
    close_fd(&client->rtp);
    close_fd(&client->rtcp);
    if (*ClientPortRtp != 0)
    {
        client->rtp = bind_udp(*ClientPortRtp);
        client->rtcp = bind_udp(*ClientPortRtcp != 0 ? *ClientPortRtcp : *ClientPortRtp + 1);
    }
    else
    {
        for (attempt = 0; attempt < 20 && client->rtcp < 0; attempt++)
        {
            int probe = bind_udp(0);
            uint32_t port = probe >= 0 ? bound_port(probe) & ~1u : 0;
            close_fd(&probe);
            if (port == 0)
                break;
            client->rtp = bind_udp(port);
            client->rtcp = client->rtp >= 0 ? bind_udp(port + 1) : -1;
            if (client->rtcp < 0)
                close_fd(&client->rtp);
        }
    }
    if (client->rtp < 0 || client->rtcp < 0)
    {
        close_fd(&client->rtp);
        close_fd(&client->rtcp);
        return -1;
    }
    *ClientPortRtp = bound_port(client->rtp);
    *ClientPortRtcp = bound_port(client->rtcp);
    return 0;
}

/* Finds the first element of identifier id in a VariantList stream: its type and value. */
static int vl_find(const void *stream, uint32_t id, uint16_t *type, const uint8_t **value)
{
    const uint8_t *p, *end;
    int32_t size;
    uint32_t count, i, elementId, n;
    uint16_t elementType, n16;

    if (stream == NULL)
        return 0;
    memcpy(&size, stream, sizeof(size));
    memcpy(&count, (const uint8_t *)stream + 4, sizeof(count));
    p = (const uint8_t *)stream + 8;
    end = (const uint8_t *)stream + size;
    for (i = 0; i < count && p + 6 <= end; i++)
    {
        memcpy(&elementId, p, 4);
        memcpy(&elementType, p + 4, 2);
        p += 6;
        if (elementId == id)
        {
            *type = elementType;
            *value = p;
            return 1;
        }
        switch (elementType)
        {
        case VT_INT16: case VT_UINT16: case VT_CHAR16: n = 2; break;
        case VT_INT32: case VT_UINT32: case VT_RESULT: n = 4; break;
        case VT_INT64: case VT_UINT64: n = 8; break;
        case VT_BOOLEAN: case VT_CHAR: case VT_BYTE: n = 1; break;
        case VT_STRING8: case VT_STRING16: memcpy(&n16, p, 2); n = 2u + n16; break;
        case VT_BYTEARRAY: case VT_SERIALIZEDVARIANT: memcpy(&n, p, 4); n += 4; break;
        default: return 0;
        }
        p += n;
    }
    return 0;
}

/* Receives into the pending bytes, waiting up to timeout ms: 1 on data, 0 on timeout, -1 when
 * the camera closed the connection or it failed. */
static int receive_more(RtspClient *client, int timeout)
{
    struct pollfd wait;
    uint8_t buffer[4096];
    ssize_t n;
    uint8_t *grown;

    wait.fd = client->fd;
    wait.events = POLLIN;
    if (poll(&wait, 1, timeout) == 0)
        return 0;
    n = recv(client->fd, buffer, sizeof(buffer), 0);
    if (n <= 0)
        return (n < 0 && (errno == EAGAIN || errno == EINTR)) ? 0 : -1;
    grown = realloc(client->pending, client->pendingSize + (size_t)n);
    if (grown == NULL)
        return -1;
    memcpy(grown + client->pendingSize, buffer, (size_t)n);
    client->pending = grown;
    client->pendingSize += (size_t)n;
    return 1;
}

/* Length of the first complete message among the pending bytes (an RTSP reply up to its empty
 * line, or an interleaved '$' frame), 0 while it is incomplete. */
static size_t message_length(const RtspClient *client)
{
    size_t i;
    if (client->pendingSize >= 4 && client->pending[0] == '$')
    {
        size_t frame = 4 + ((size_t)client->pending[2] << 8 | client->pending[3]);
        return client->pendingSize >= frame ? frame : 0;
    }
    for (i = 3; i < client->pendingSize; i++)
    {
        if (memcmp(client->pending + i - 3, "\r\n\r\n", 4) == 0)
            return i + 1;
    }
    return 0;
}

/* void P2PActiveRtspClientDataExchange(IntPtr Inst, IntPtr DataIn, ref IntPtr DataOut): sends
 * DataToSend, then (unless SkipReceiveData) hands back as NewData the next reply, or the next
 * ContentLength bytes of a body; Timeout when nothing came, SocketError when the connection failed. */
ION_EXPORT void P2PActiveRtspClientDataExchange(void *Inst, const void *DataIn, void **DataOut)
{
    RtspClient *client = Inst;
    IonVariantWriter out;
    uint16_t type;
    const uint8_t *value;
    uint32_t wanted = 0;
    size_t length = 0;
    int result = 1;

    ionstub_vl_begin(&out);
    if (client == NULL || client->fd < 0)
    {
        ionstub_vl_add_uint32(&out, OUT_SOCKET_ERROR, 0);
        *DataOut = ionstub_vl_end(&out);
        return;
    }

    if (vl_find(DataIn, IN_DATA_TO_SEND, &type, &value) && type == VT_STRING8)
    {
        uint16_t n;
        size_t sent = 0;
        memcpy(&n, value, 2);
        /* The length counts the terminator. */
        while (n > 1 && sent < (size_t)n - 1)
        {
            ssize_t k = send(client->fd, value + 2 + sent, (size_t)n - 1 - sent, MSG_NOSIGNAL);
            if (k < 0 && (errno == EAGAIN || errno == EINTR))
            {
                struct pollfd wait = { client->fd, POLLOUT, 0 };
                poll(&wait, 1, RECEIVE_TIMEOUT_MS);
                continue;
            }
            if (k <= 0)
            {
                ionstub_vl_add_uint32(&out, OUT_SOCKET_ERROR, 0);
                *DataOut = ionstub_vl_end(&out);
                return;
            }
            sent += (size_t)k;
        }
    }

    if (vl_find(DataIn, IN_SKIP_RECEIVE_DATA, &type, &value))
    {
        ionstub_vl_add_uint32(&out, OUT_NONE, 0);
        *DataOut = ionstub_vl_end(&out);
        return;
    }
    if (vl_find(DataIn, IN_CONTENT_LENGTH, &type, &value) && (type == VT_UINT32 || type == VT_INT32))
        memcpy(&wanted, value, 4);

    for (;;)
    {
        length = wanted != 0 ? (client->pendingSize >= wanted ? wanted : 0) : message_length(client);
        if (length != 0 || result <= 0)
            break;
        result = receive_more(client, RECEIVE_TIMEOUT_MS);
    }

    if (length != 0)
    {
        ionstub_vl_add_bytes(&out, OUT_NEW_DATA, client->pending, (uint32_t)length);
        memmove(client->pending, client->pending + length, client->pendingSize - length);
        client->pendingSize -= length;
    }
    else
    {
        ionstub_vl_add_uint32(&out, result < 0 ? OUT_SOCKET_ERROR : OUT_TIMEOUT, 0);
    }
    *DataOut = ionstub_vl_end(&out);
}

/* void P2PActiveRtspClientSetFramerateBitrateAndProfileId(IntPtr Inst, double frameRate, int bitRate, string profileId) */
ION_EXPORT void P2PActiveRtspClientSetFramerateBitrateAndProfileId(void *Inst, double frameRate, int32_t bitRate, const char *profileId)
{
    (void)Inst; (void)frameRate; (void)bitRate; (void)profileId;
}

/* double P2PActiveRtspClientGetShortAverageFramerate(IntPtr Inst): no media is received here. */
ION_EXPORT double P2PActiveRtspClientGetShortAverageFramerate(void *Inst)
{
    (void)Inst;
    return 0.0;
}

/* double P2PActiveRtspClientGetLongAverageBitrate(IntPtr Inst) */
ION_EXPORT double P2PActiveRtspClientGetLongAverageBitrate(void *Inst)
{
    (void)Inst;
    return 0.0;
}
