/*
 * Stand-in for the ASF clip repair of the device's native libraries (built into both libraries:
 * DllImport "Ion.Framework.Unmanaged.dll" in Ion.Framework's VideoArchive/AsfHelper.cs with a
 * FixSignatures argument, "Ion.Unmanaged.dll" in VideoArchiveIndex.cs without it). The device
 * rewrites a clip cut short by a power loss; the stand-in rewrites nothing: it opens the clip and
 * checks that it starts with the ASF header object, answering SUCCESS (0), UNABLE_TO_OPEN_FILE (1)
 * or INVALID_HEADER (2).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "ionstub.h"

enum { ASF_SUCCESS, ASF_UNABLE_TO_OPEN_FILE, ASF_INVALID_HEADER, ASF_WRITE_FAILED };

/* ASF Header Object GUID 75B22630-668E-11CF-A6D9-00AA0062CE6C as stored in the file. */
static const uint8_t c_AsfHeaderGuid[16] = {
    0x30, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C
};

/* IntPtr AsfFileRepairCreateInstance() */
ION_EXPORT void *AsfFileRepairCreateInstance(void)
{
    return calloc(1, 1);
}

/* AsfRepairResult AsfFileRepairRepair(IntPtr inst, string Filename[, int FixSignatures]) */
ION_EXPORT int32_t AsfFileRepairRepair(void *inst, const char *Filename, int32_t FixSignatures)
{
    uint8_t guid[16];
    FILE *f;
    size_t n;
    (void)inst;
    (void)FixSignatures;
    f = Filename != NULL ? fopen(Filename, "rb") : NULL;
    if (f == NULL)
        return ASF_UNABLE_TO_OPEN_FILE;
    n = fread(guid, 1, sizeof(guid), f);
    fclose(f);
    return (n == sizeof(guid) && memcmp(guid, c_AsfHeaderGuid, sizeof(guid)) == 0) ? ASF_SUCCESS : ASF_INVALID_HEADER;
}

/* void AsfFileRepairDeleteInstance(IntPtr inst) */
ION_EXPORT void AsfFileRepairDeleteInstance(void *inst)
{
    free(inst);
}
