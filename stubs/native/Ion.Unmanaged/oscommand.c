/*
 * Stand-in for the shell command call of Ion.Unmanaged (DllImport "Ion.Unmanaged.dll",
 * Ion.Framework's Helpers/LinuxHelper.cs IonExecuteOsCommand): runs the command with /bin/sh and
 * hands back its standard output as a VariantList with one string.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "ionstub.h"

/* void IonExecuteOsCommand(string command, out IntPtr valueList) */
ION_EXPORT void IonExecuteOsCommand(const char *command, void **valueList)
{
    IonVariantWriter w;
    char *output = NULL;
    size_t length = 0, capacity = 0, n;
    char chunk[4096];
    FILE *p;

    *valueList = NULL;
    p = command != NULL ? popen(command, "r") : NULL;
    if (p == NULL)
        return;
    while ((n = fread(chunk, 1, sizeof(chunk), p)) > 0)
    {
        if (length + n + 1 > capacity)
        {
            char *grown = realloc(output, capacity = (length + n + 1) * 2);
            if (grown == NULL)
                break;
            output = grown;
        }
        memcpy(output + length, chunk, n);
        length += n;
    }
    pclose(p);

    ionstub_vl_begin(&w);
    if (output != NULL)
        output[length] = '\0';
    ionstub_vl_add_string8(&w, 0, output != NULL ? output : "");
    free(output);
    *valueList = ionstub_vl_end(&w);
}
