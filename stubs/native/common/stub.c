/*
 * Stand-in helpers shared by the native stand-ins in stubs/native (not part of any device
 * library's surface): the install root and the notes the stand-ins print instead of driving
 * the board.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "ionstub.h"

char *ionstub_root_dir(char *buf, size_t size)
{
    Dl_info info;
    char path[4096];
    buf[0] = '\0';
    if (dladdr((void *)ionstub_root_dir, &info) == 0 || info.dli_fname == NULL)
        return buf;
    /* <root>/ionapp/bin/lib.so -> <root> */
    if (realpath(info.dli_fname, path) == NULL)
        snprintf(path, sizeof(path), "%s", info.dli_fname);
    snprintf(buf, size, "%s", dirname(dirname(dirname(path))));
    return buf;
}

void ionstub_note(const char *fmt, ...)
{
    va_list args;
    fputs("[native stand-in] ", stderr);
    va_start(args, fmt);
    vfprintf(stderr, fmt, args);
    va_end(args);
    fputc('\n', stderr);
}
