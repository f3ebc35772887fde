/*
 * Stand-in for the modem control lines (DTR, RTS, CTS, DSR, ...) of a board UART, for a
 * pseudo-terminal that takes the UART's place in the tests (tests/Ion.Services.Ports.Tests):
 * Mono's System.IO.Ports sets DTR and RTS when it opens a port and fails on a line that has
 * none, as a pty has. Loaded with LD_PRELOAD, it answers the TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC
 * requests that a pty slave refuses from a copy of the lines kept per descriptor; every other
 * ioctl, and these on any other file, go to the C library unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

#define PTS_MAJOR_FIRST 136
#define PTS_MAJOR_LAST 143
#define MAX_FD 4096

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static int s_lines[MAX_FD];

static int is_pty_slave(int fd)
{
    struct stat st;
    return fd >= 0 && fd < MAX_FD && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) &&
           major(st.st_rdev) >= PTS_MAJOR_FIRST && major(st.st_rdev) <= PTS_MAJOR_LAST;
}

__attribute__((visibility("default"))) int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;
    int *lines;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result != -1 || (errno != ENOTTY && errno != EINVAL) ||
        (request != TIOCMGET && request != TIOCMSET && request != TIOCMBIS && request != TIOCMBIC) ||
        !is_pty_slave(fd))
        return result;

    lines = arg;
    pthread_mutex_lock(&s_lock);
    if (request == TIOCMGET)
        *lines = s_lines[fd];
    else if (request == TIOCMSET)
        s_lines[fd] = *lines;
    else if (request == TIOCMBIS)
        s_lines[fd] |= *lines;
    else
        s_lines[fd] &= ~*lines;
    pthread_mutex_unlock(&s_lock);
    return 0;
}
