/*
 * Stand-in for the BoardInfo calls of Ion.Unmanaged (DllImport "Ion.Unmanaged.dll",
 * Ion.Framework's BoardInfoWrapper.cs): the identity and the hardware layout of the device's
 * boards. The stand-in describes one plain board: board 0, type ION_SERVER (a server, family
 * SERVER), one x86 cpu, product 0 (IonServer, of the line Ion) of category VIDEO_SERVER, OEM 0,
 * versions 1.0.0.0, no options, no boot loader. Its factory data (serial number, production date,
 * MAC addresses) is read by BoardInfoInit from <root>/ionprod/BoardInfoData.dat ("Key = Value"
 * lines, as BoardInfoWrapper.SetHwFields completes it); its media, serial and storage layout is the
 * BoardDescription that AddBoard receives (BoardInfoWrapper.Init parses it from the board
 * config), empty until then.
 * The two calls nothing makes (CreateSerializedCpuDescriton, ParseSerializedCpuDescriton) are
 * not here.
 */
#include <ctype.h>
#include <pthread.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>
#include "ionstub.h"

#define NAMELEN_MAX 64
#define SHORTSTRING_MAX 16
#define SERIALNUMBER_LEN 16
#define MAX_BOARDS 8
#define MAX_CPUS 8
#define SERIAL_CPU_MAX 2
#define STORAGE_DEVICE_MAX 6
#define CODEC_MAX 4
#define ENCDEC_MAX 4
#define MEDIA_IO_PER_ENCDEC_MAX 4
#define MACADDRESS_LEN 6

#define BOARD_LOCAL 0xfffd
#define CPU_LOCAL 0xfffd
#define CPU_ALL 0xfffe
#define INVALID (-1)

#define BOARDID_ION_SERVER 11
#define BOARD_FAMILY_SERVER 0
#define CPU_TYPE_X86 0
#define PRODUCTID 0
#define PRODCAT_VIDEO_SERVER 0
#define OEMID 0
#define VERSION_1_0_0_0 0x01000000u
#define STORAGE_INTERNAL_HDD 0
#define STORAGE_INTERNAL_CARD 2
#define NETIF_ETH0 0
#define NETIF_VIR_BOARD_1 201
#define NETIF_VIR_BOARD_4 204

/* The C# structs (Ion.Framework's BoardInfo*.cs, *Description.cs), field for field. */
typedef struct { char value[NAMELEN_MAX]; } BoardInfoString;
typedef struct { char value[256]; } BoardInfoLongString;
typedef struct { char value[SHORTSTRING_MAX]; } BoardInfoShortString;
typedef struct { char data[SERIALNUMBER_LEN]; } BoardInfoSerialNumber;
typedef struct { uint8_t data[MACADDRESS_LEN]; } BoardInfoMacAddress;
typedef struct { int32_t BoardId; int32_t CpuId; } BoardInfoBoardCpuInfo;
typedef struct { BoardInfoBoardCpuInfo Cpu; uint32_t CpuSerialId; } BoardInfoSerialLocation;
typedef struct { BoardInfoBoardCpuInfo Cpu; uint32_t CodecId; int32_t Media; int32_t Dir; } BoardInfoEncDecId;
typedef struct
{
    BoardInfoBoardCpuInfo Cpu;
    uint32_t CodecId;
    uint32_t CodecInput;
    uint32_t DecoderId;
    uint32_t DecoderInput;
} BoardInfoMediaIoLocation;
typedef struct { uint8_t isUsed; uint8_t BoardInputNo; uint8_t CodecInputNo; } MediaIoInfo;
typedef struct
{
    uint8_t isUsed;
    uint8_t I2cAddress;
    BoardInfoShortString I2cBusName;
    int32_t EncDecType;
    int32_t Profile;
    MediaIoInfo aIos[MEDIA_IO_PER_ENCDEC_MAX];
} EncDecInfo;
typedef struct { uint8_t isUsed; uint8_t BoardInputNo; BoardInfoShortString portPath; int32_t serialCommType; } SerialPortDescription;
typedef struct { uint8_t isUsed; int32_t DeviceType; BoardInfoString DevicePath; } StorageDescription;
typedef struct
{
    uint8_t isUsed;
    int32_t codecConfiguration;
    uint32_t xin;
    int32_t I2sMode;
    /* [media * 2 + dir]: video decoder, audio decoder, video encoder, audio encoder as declared */
    EncDecInfo aVideoDecoder[ENCDEC_MAX];
    EncDecInfo aAudioDecoder[ENCDEC_MAX];
    EncDecInfo aVideoEncoder[ENCDEC_MAX];
    EncDecInfo aAudioEncoder[ENCDEC_MAX];
} CodecDescription;
typedef struct
{
    uint8_t isUsed;
    int32_t cpuType;
    uint32_t IoInputs;
    uint32_t IoOutputs;
    SerialPortDescription aSerialInfo[SERIAL_CPU_MAX];
    StorageDescription aStorageInfo[STORAGE_DEVICE_MAX];
    CodecDescription aCodecInfo[CODEC_MAX];
} CpuDescription;
typedef struct { uint32_t slotPattern; CpuDescription aCpuInfo[MAX_CPUS]; } BoardDescription;

/* Media kinds of the encoder/decoder tables. */
enum { MEDIA_VIDEO = 0, MEDIA_AUDIO = 1 };
enum { DIR_ENCODER = 0, DIR_DECODER = 1 };

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;
static int s_present[MAX_BOARDS] = { 1 };
static BoardDescription s_boards[MAX_BOARDS];
static char s_serialNumber[SERIALNUMBER_LEN + 1];
static char s_prodDate[NAMELEN_MAX];
/* eth0, then the virtual boards 1 to 4 */
static BoardInfoMacAddress s_macs[5];

static void copy_string(char *dst, size_t size, const char *src)
{
    memset(dst, 0, size);
    snprintf(dst, size, "%.*s", (int)(size - 1), src);
}

static int board_index(int32_t board)
{
    if (board == BOARD_LOCAL)
        board = 0;
    return (board >= 0 && board < MAX_BOARDS && s_present[board]) ? board : INVALID;
}

/* The description of a present cpu, or NULL; cpu 0 of a present board is always there. */
static const CpuDescription *cpu_of(BoardInfoBoardCpuInfo cpu)
{
    int board = board_index(cpu.BoardId);
    int32_t id = cpu.CpuId == CPU_LOCAL ? 0 : cpu.CpuId;
    if (board == INVALID || id < 0 || id >= MAX_CPUS)
        return NULL;
    if (id != 0 && !s_boards[board].aCpuInfo[id].isUsed)
        return NULL;
    return &s_boards[board].aCpuInfo[id];
}

static const EncDecInfo *encdecs_of(const CodecDescription *codec, int32_t media, int32_t dir)
{
    if (media == MEDIA_VIDEO)
        return dir == DIR_ENCODER ? codec->aVideoEncoder : codec->aVideoDecoder;
    return dir == DIR_ENCODER ? codec->aAudioEncoder : codec->aAudioDecoder;
}

static int parse_mac(const char *text, BoardInfoMacAddress *mac)
{
    unsigned int b[MACADDRESS_LEN];
    int i;
    if (sscanf(text, "%x-%x-%x-%x-%x-%x", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5]) != MACADDRESS_LEN)
        return 0;
    for (i = 0; i < MACADDRESS_LEN; i++)
        mac->data[i] = (uint8_t)b[i];
    return 1;
}

/* ---- factory data ---- */

/* [I1] bool BoardInfoInit(): reads <root>/ionprod/BoardInfoData.dat; false when it is missing */
ION_EXPORT uint8_t BoardInfoInit(void)
{
    char root[4096], path[4200], line[256];
    FILE *f;
    snprintf(path, sizeof(path), "%s/ionprod/BoardInfoData.dat", ionstub_root_dir(root, sizeof(root)));
    f = fopen(path, "r");
    if (f == NULL)
        return 0;
    pthread_mutex_lock(&s_lock);
    while (fgets(line, sizeof(line), f) != NULL)
    {
        char *value = strchr(line, '=');
        char *key = line, *end;
        if (value == NULL)
            continue;
        *value++ = '\0';
        while (isspace((unsigned char)*value))
            value++;
        for (end = value + strlen(value); end > value && isspace((unsigned char)end[-1]); end--)
            end[-1] = '\0';
        for (end = key + strlen(key); end > key && isspace((unsigned char)end[-1]); end--)
            end[-1] = '\0';
        if (strcmp(key, "SerialNumber") == 0)
            copy_string(s_serialNumber, sizeof(s_serialNumber), value);
        else if (strcmp(key, "ProdDate") == 0)
            copy_string(s_prodDate, sizeof(s_prodDate), value);
        else if (strcmp(key, "Eth0Mac") == 0)
            parse_mac(value, &s_macs[0]);
        else if (strncmp(key, "VirB", 4) == 0 && key[4] >= '1' && key[4] <= '4' && strcmp(key + 5, "Mac") == 0)
            parse_mac(value, &s_macs[key[4] - '0']);
    }
    pthread_mutex_unlock(&s_lock);
    fclose(f);
    return 1;
}

/* void GetBoardSerialNumber(BoardInfoBoard, ref BoardInfoSerialNumber) */
ION_EXPORT void GetBoardSerialNumber(int32_t BoardId, BoardInfoSerialNumber *serial)
{
    memset(serial, 0, sizeof(*serial));
    if (board_index(BoardId) == 0)
        memcpy(serial->data, s_serialNumber, strlen(s_serialNumber));
}

/* void GetBoardSerialNumberString(BoardInfoBoard, ref BoardInfoString) */
ION_EXPORT void GetBoardSerialNumberString(int32_t BoardId, BoardInfoString *serial)
{
    copy_string(serial->value, sizeof(serial->value), board_index(BoardId) == 0 ? s_serialNumber : "");
}

/* void GetBoardProductionDate(BoardInfoBoard, ref BoardInfoString) */
ION_EXPORT void GetBoardProductionDate(int32_t BoardId, BoardInfoString *prodDate)
{
    copy_string(prodDate->value, sizeof(prodDate->value), board_index(BoardId) == 0 ? s_prodDate : "");
}

static BoardInfoMacAddress *mac_slot(int32_t netif)
{
    if (netif == NETIF_ETH0)
        return &s_macs[0];
    if (netif >= NETIF_VIR_BOARD_1 && netif <= NETIF_VIR_BOARD_4)
        return &s_macs[netif - NETIF_VIR_BOARD_1 + 1];
    return NULL;
}

/* void UpdateMacAddress(BoardInfoBoard, BoardInfoCpu, BoardInfoNetIf, BoardInfoMacAddress) */
ION_EXPORT void UpdateMacAddress(int32_t Board, int32_t Cpu, int32_t netif, BoardInfoMacAddress macAddr)
{
    BoardInfoMacAddress *slot = mac_slot(netif);
    (void)Board;
    (void)Cpu;
    if (slot != NULL)
        *slot = macAddr;
}

/* void GetMacAddress(BoardInfoBoard, BoardInfoCpu, BoardInfoNetIf, ref BoardInfoMacAddress):
 * zeros for an interface the factory data does not list */
ION_EXPORT void GetMacAddress(int32_t Board, int32_t Cpu, int32_t netif, BoardInfoMacAddress *macAddr)
{
    BoardInfoMacAddress *slot = mac_slot(netif);
    (void)Board;
    (void)Cpu;
    memset(macAddr, 0, sizeof(*macAddr));
    if (slot != NULL)
        *macAddr = *slot;
}

/* ---- identity ---- */

/* BoardInfoOemId GetOemId() */
ION_EXPORT int32_t GetOemId(void) { return OEMID; }
/* void GetOemName(ref BoardInfoString) */
ION_EXPORT void GetOemName(BoardInfoString *name) { copy_string(name->value, sizeof(name->value), "Altetix"); }
/* [I1] bool IsOptionPresent(BoardInfoOptions): the plain board has no wireless option */
ION_EXPORT uint8_t IsOptionPresent(int32_t Option) { (void)Option; return 0; }
/* BoardInfoProductId GetProductId() */
ION_EXPORT int32_t GetProductId(void) { return PRODUCTID; }
/* BoardInfoProductCategory GetProductCategory() */
ION_EXPORT int32_t GetProductCategory(void) { return PRODCAT_VIDEO_SERVER; }
/* uint GetProductVersionInternal(): packed a byte per part, 0x01000000 = 1.0.0.0 */
ION_EXPORT uint32_t GetProductVersionInternal(void) { return VERSION_1_0_0_0; }
/* void GetProductName(ref BoardInfoString) */
ION_EXPORT void GetProductName(BoardInfoString *name) { copy_string(name->value, sizeof(name->value), "IonServer"); }
/* [I1] bool GetProductOptionName(ref BoardInfoString): the plain product has no option, so empty and false */
ION_EXPORT uint8_t GetProductOptionName(BoardInfoString *name) { copy_string(name->value, sizeof(name->value), ""); return 0; }
/* [I1] bool GetProductLineString(ref BoardInfoString): the line the product belongs to */
ION_EXPORT uint8_t GetProductLineString(BoardInfoString *name) { copy_string(name->value, sizeof(name->value), "Ion"); return 1; }
/* void GetProductFullName(ref BoardInfoLongString) */
ION_EXPORT void GetProductFullName(BoardInfoLongString *fullName) { copy_string(fullName->value, sizeof(fullName->value), "Ion Server"); }
/* uint GetFirmwareVersionInternal() */
ION_EXPORT uint32_t GetFirmwareVersionInternal(void) { return VERSION_1_0_0_0; }
/* uint GetFirmwareBuild() */
ION_EXPORT uint32_t GetFirmwareBuild(void) { return 0; }
/* uint GetFirmwareBuildHash(): hash of the firmware build, none here */
ION_EXPORT uint32_t GetFirmwareBuildHash(void) { return 0; }
/* void GetFirmwareBuildDate(ref BoardInfoString): the day this stand-in was built */
ION_EXPORT void GetFirmwareBuildDate(BoardInfoString *buildDate) { copy_string(buildDate->value, sizeof(buildDate->value), __DATE__); }
/* void GetFirmwareName(ref BoardInfoString) */
ION_EXPORT void GetFirmwareName(BoardInfoString *name) { copy_string(name->value, sizeof(name->value), "Ion"); }

/* ---- boards ---- */

/* [I1] bool AddBoard(BoardInfoBoard, ref BoardDescription): keeps the layout of the board */
ION_EXPORT uint8_t AddBoard(int32_t BoardId, const BoardDescription *rBoard)
{
    int32_t board = BoardId == BOARD_LOCAL ? 0 : BoardId;
    if (board < 0 || board >= MAX_BOARDS || rBoard == NULL)
        return 0;
    pthread_mutex_lock(&s_lock);
    s_boards[board] = *rBoard;
    s_present[board] = 1;
    pthread_mutex_unlock(&s_lock);
    return 1;
}

/* [I1] bool RemoveBoard(BoardInfoBoard): the local board stays */
ION_EXPORT uint8_t RemoveBoard(int32_t BoardId)
{
    int board = board_index(BoardId);
    if (board == INVALID || board == 0)
        return 0;
    pthread_mutex_lock(&s_lock);
    s_present[board] = 0;
    memset(&s_boards[board], 0, sizeof(s_boards[board]));
    pthread_mutex_unlock(&s_lock);
    return 1;
}

/* BoardInfoBoard GetLocalBoardId() */
ION_EXPORT int32_t GetLocalBoardId(void) { return 0; }
/* BoardInfoBoardFamily GetBoardFamily(BoardInfoBoard), BoardInfoBoardType GetBoardType(BoardInfoBoard):
 * the running board is asked for with BOARDINFO_BOARD_INVALID too (Ion.Services.Core's
 * SystemService, Ion.Services.Ports' serial ports), which is answered as for the local board. */
ION_EXPORT int32_t GetBoardFamily(int32_t BoardId) { return BoardId != INVALID && board_index(BoardId) == INVALID ? INVALID : BOARD_FAMILY_SERVER; }
ION_EXPORT int32_t GetBoardType(int32_t BoardId) { return BoardId != INVALID && board_index(BoardId) == INVALID ? INVALID : BOARDID_ION_SERVER; }
/* uint GetBoardVersionInternal(BoardInfoBoard) */
ION_EXPORT uint32_t GetBoardVersionInternal(int32_t BoardId) { return board_index(BoardId) == INVALID ? 0 : VERSION_1_0_0_0; }
/* uint GetBoardSlotCount() */
ION_EXPORT uint32_t GetBoardSlotCount(void) { return 1; }
/* [I1] bool IsBoardSlotPresent(uint SlotId) */
ION_EXPORT uint8_t IsBoardSlotPresent(uint32_t SlotId) { return SlotId == 0; }

/* void GetBoardNameFromType(BoardInfoBoardType, ref BoardInfoString) */
ION_EXPORT void GetBoardNameFromType(int32_t BoardType, BoardInfoString *name)
{
    copy_string(name->value, sizeof(name->value), BoardType == BOARDID_ION_SERVER ? "IonServer" : "");
}

/* void GetBoardName(BoardInfoBoard, ref BoardInfoString): names the board config file
 * BoardInfo.<name>.<version>.config */
ION_EXPORT void GetBoardName(int32_t BoardId, BoardInfoString *name)
{
    GetBoardNameFromType(GetBoardType(BoardId), name);
}

/* void GetBoardFullName(BoardInfoBoard, ref BoardInfoString) */
ION_EXPORT void GetBoardFullName(int32_t BoardId, BoardInfoString *fullName)
{
    copy_string(fullName->value, sizeof(fullName->value), board_index(BoardId) == INVALID ? "" : "Ion Server");
}

/* uint GetBoardCount() */
ION_EXPORT uint32_t GetBoardCount(void)
{
    uint32_t count = 0;
    int i;
    for (i = 0; i < MAX_BOARDS; i++)
        count += s_present[i] ? 1 : 0;
    return count;
}

/* [I1] bool IsBoardPresent(BoardInfoBoard) */
ION_EXPORT uint8_t IsBoardPresent(int32_t BoardId) { return board_index(BoardId) != INVALID; }
/* [I1] bool BoardSupportsOnTheFlyStandardChange(BoardInfoBoard) */
ION_EXPORT uint8_t BoardSupportsOnTheFlyStandardChange(int32_t BoardId) { (void)BoardId; return 0; }
/* [I1] bool BoardTypeSupportsOnTheFlyStandardChange(BoardInfoBoardType) */
ION_EXPORT uint8_t BoardTypeSupportsOnTheFlyStandardChange(int32_t BoardType) { (void)BoardType; return 0; }

/* ---- cpus ---- */

/* uint GetBoardCpuCount(BoardInfoBoard) */
ION_EXPORT uint32_t GetBoardCpuCount(int32_t BoardId)
{
    BoardInfoBoardCpuInfo cpu = { BoardId, 0 };
    uint32_t count = 0;
    for (cpu.CpuId = 0; cpu.CpuId < MAX_CPUS; cpu.CpuId++)
        count += cpu_of(cpu) != NULL ? 1 : 0;
    return count;
}

/* BoardInfoBoardCpuInfo GetLocalCpuId() */
ION_EXPORT BoardInfoBoardCpuInfo GetLocalCpuId(void)
{
    BoardInfoBoardCpuInfo cpu = { 0, 0 };
    return cpu;
}

/* [I1] bool IsCpuPresent(BoardInfoBoardCpuInfo) */
ION_EXPORT uint8_t IsCpuPresent(BoardInfoBoardCpuInfo CpuId) { return cpu_of(CpuId) != NULL; }
/* [I1] bool IsLocalCpuMaster() */
ION_EXPORT uint8_t IsLocalCpuMaster(void) { return 1; }
/* [I1] bool IsSingleCpu() */
ION_EXPORT uint8_t IsSingleCpu(void) { return GetBoardCpuCount(0) == 1; }
/* void GetBootLoaderDate(BoardInfoBoardCpuInfo, ref BoardInfoString): no boot loader */
ION_EXPORT void GetBootLoaderDate(BoardInfoBoardCpuInfo CpuId, BoardInfoString *date) { (void)CpuId; copy_string(date->value, sizeof(date->value), ""); }
/* uint GetBootLoaderVersion(BoardInfoBoardCpuInfo) */
ION_EXPORT uint32_t GetBootLoaderVersion(BoardInfoBoardCpuInfo CpuId) { (void)CpuId; return 0; }

/* BoardInfoCpuType GetCpuType(BoardInfoBoardCpuInfo): as described, x86 for an undescribed cpu 0 */
ION_EXPORT int32_t GetCpuType(BoardInfoBoardCpuInfo CpuId)
{
    const CpuDescription *cpu = cpu_of(CpuId);
    if (cpu == NULL)
        return INVALID;
    return cpu->isUsed ? cpu->cpuType : CPU_TYPE_X86;
}

/* uint GetCpuSpeed(BoardInfoBoardCpuInfo): MHz of this machine's first processor */
ION_EXPORT uint32_t GetCpuSpeed(BoardInfoBoardCpuInfo CpuId)
{
    char line[256];
    double mhz = 0;
    FILE *f;
    if (cpu_of(CpuId) == NULL || (f = fopen("/proc/cpuinfo", "r")) == NULL)
        return 0;
    while (mhz == 0 && fgets(line, sizeof(line), f) != NULL)
        sscanf(line, "cpu MHz : %lf", &mhz);
    fclose(f);
    return (uint32_t)mhz;
}

/* uint GetCpuMemory(BoardInfoBoardCpuInfo): MB of memory of this machine */
ION_EXPORT uint32_t GetCpuMemory(BoardInfoBoardCpuInfo CpuId)
{
    long pages = sysconf(_SC_PHYS_PAGES), pageSize = sysconf(_SC_PAGESIZE);
    if (cpu_of(CpuId) == NULL || pages < 0 || pageSize < 0)
        return 0;
    return (uint32_t)((unsigned long long)pages * (unsigned long long)pageSize / (1024 * 1024));
}

/* The inputs (or outputs) of a cpu; for CPU_ALL those of every cpu of the board. */
static uint32_t count_io(BoardInfoBoardCpuInfo CpuId, int outputs)
{
    const CpuDescription *cpu;
    uint32_t count = 0;
    if (CpuId.CpuId != CPU_ALL)
    {
        cpu = cpu_of(CpuId);
        return cpu == NULL ? 0 : outputs ? cpu->IoOutputs : cpu->IoInputs;
    }
    for (CpuId.CpuId = 0; CpuId.CpuId < MAX_CPUS; CpuId.CpuId++)
    {
        cpu = cpu_of(CpuId);
        count += cpu == NULL ? 0 : outputs ? cpu->IoOutputs : cpu->IoInputs;
    }
    return count;
}

/* uint GetNbIoInputs(BoardInfoBoardCpuInfo) */
ION_EXPORT uint32_t GetNbIoInputs(BoardInfoBoardCpuInfo CpuId)
{
    return count_io(CpuId, 0);
}

/* uint GetNbIoOutputs(BoardInfoBoardCpuInfo) */
ION_EXPORT uint32_t GetNbIoOutputs(BoardInfoBoardCpuInfo CpuId)
{
    return count_io(CpuId, 1);
}

/* ---- media inputs and outputs: the used receptors of the cpu's encoders (inputs) and
 * decoders (outputs) ---- */

static uint32_t count_media(BoardInfoBoardCpuInfo CpuId, int32_t media, int32_t dir)
{
    const CpuDescription *cpu;
    uint32_t count = 0;
    int c, e, i;
    if (CpuId.CpuId == CPU_ALL || CpuId.CpuId == INVALID)
    {
        /* every cpu of the board (Ion.Services.Media asks for the video outputs with the
         * invalid cpu) */
        for (CpuId.CpuId = 0; CpuId.CpuId < MAX_CPUS; CpuId.CpuId++)
            count += count_media(CpuId, media, dir);
        return count;
    }
    cpu = cpu_of(CpuId);
    for (c = 0; cpu != NULL && c < CODEC_MAX; c++)
    {
        const EncDecInfo *encdecs = encdecs_of(&cpu->aCodecInfo[c], media, dir);
        for (e = 0; cpu->aCodecInfo[c].isUsed && e < ENCDEC_MAX; e++)
            for (i = 0; encdecs[e].isUsed && i < MEDIA_IO_PER_ENCDEC_MAX; i++)
                count += encdecs[e].aIos[i].isUsed ? 1 : 0;
    }
    return count;
}

/* uint GetVideoInputCount(BoardInfoBoardCpuInfo): the cpu BOARDINFO_CPU_ALL (or INVALID) counts the whole board */
ION_EXPORT uint32_t GetVideoInputCount(BoardInfoBoardCpuInfo cpuId) { return count_media(cpuId, MEDIA_VIDEO, DIR_ENCODER); }
/* uint GetVideoOutputCount(BoardInfoBoardCpuInfo) */
ION_EXPORT uint32_t GetVideoOutputCount(BoardInfoBoardCpuInfo cpuId) { return count_media(cpuId, MEDIA_VIDEO, DIR_DECODER); }
/* uint GetAudioInputCount(BoardInfoBoardCpuInfo) */
ION_EXPORT uint32_t GetAudioInputCount(BoardInfoBoardCpuInfo cpuId) { return count_media(cpuId, MEDIA_AUDIO, DIR_ENCODER); }
/* uint GetAudioOutputCount(BoardInfoBoardCpuInfo) */
ION_EXPORT uint32_t GetAudioOutputCount(BoardInfoBoardCpuInfo cpuId) { return count_media(cpuId, MEDIA_AUDIO, DIR_DECODER); }

/* Finds the receptor wired to a board input/output number on any cpu of the board. */
static uint8_t resolve_media(int32_t BoardId, uint32_t boardNo, int32_t media, int32_t dir, BoardInfoMediaIoLocation *loc)
{
    BoardInfoBoardCpuInfo cpuId = { board_index(BoardId), 0 };
    int c, e, i;
    for (cpuId.CpuId = 0; cpuId.CpuId < MAX_CPUS; cpuId.CpuId++)
    {
        const CpuDescription *cpu = cpu_of(cpuId);
        for (c = 0; cpu != NULL && c < CODEC_MAX; c++)
        {
            const EncDecInfo *encdecs = encdecs_of(&cpu->aCodecInfo[c], media, dir);
            for (e = 0; cpu->aCodecInfo[c].isUsed && e < ENCDEC_MAX; e++)
            {
                for (i = 0; encdecs[e].isUsed && i < MEDIA_IO_PER_ENCDEC_MAX; i++)
                {
                    if (encdecs[e].aIos[i].isUsed && encdecs[e].aIos[i].BoardInputNo == boardNo)
                    {
                        loc->Cpu = cpuId;
                        loc->CodecId = (uint32_t)c;
                        loc->CodecInput = encdecs[e].aIos[i].CodecInputNo;
                        loc->DecoderId = (uint32_t)e;
                        loc->DecoderInput = (uint32_t)i;
                        return 1;
                    }
                }
            }
        }
    }
    return 0;
}

static uint8_t reverse_resolve_media(const BoardInfoMediaIoLocation *loc, int32_t media, int32_t dir, uint32_t *boardNo)
{
    const CpuDescription *cpu = cpu_of(loc->Cpu);
    const EncDecInfo *encdec;
    if (cpu == NULL || loc->CodecId >= CODEC_MAX || loc->DecoderId >= ENCDEC_MAX || loc->DecoderInput >= MEDIA_IO_PER_ENCDEC_MAX)
        return 0;
    encdec = &encdecs_of(&cpu->aCodecInfo[loc->CodecId], media, dir)[loc->DecoderId];
    if (!encdec->isUsed || !encdec->aIos[loc->DecoderInput].isUsed)
        return 0;
    *boardNo = encdec->aIos[loc->DecoderInput].BoardInputNo;
    return 1;
}

/* [I1] bool ResolveVideoInput(BoardInfoBoard, uint BoardInput, ref BoardInfoMediaIoLocation) */
ION_EXPORT uint8_t ResolveVideoInput(int32_t BoardId, uint32_t BoardInput, BoardInfoMediaIoLocation *loc) { return resolve_media(BoardId, BoardInput, MEDIA_VIDEO, DIR_ENCODER, loc); }
/* [I1] bool ResolveVideoOutput(BoardInfoBoard, uint BoardOutput, ref BoardInfoMediaIoLocation) */
ION_EXPORT uint8_t ResolveVideoOutput(int32_t BoardId, uint32_t BoardOutput, BoardInfoMediaIoLocation *loc) { return resolve_media(BoardId, BoardOutput, MEDIA_VIDEO, DIR_DECODER, loc); }
/* [I1] bool ResolveAudioInput(BoardInfoBoard, uint BoardInput, ref BoardInfoMediaIoLocation) */
ION_EXPORT uint8_t ResolveAudioInput(int32_t BoardId, uint32_t BoardInput, BoardInfoMediaIoLocation *loc) { return resolve_media(BoardId, BoardInput, MEDIA_AUDIO, DIR_ENCODER, loc); }
/* [I1] bool ResolveAudioOutput(BoardInfoBoard, uint BoardOutput, ref BoardInfoMediaIoLocation) */
ION_EXPORT uint8_t ResolveAudioOutput(int32_t BoardId, uint32_t BoardOutput, BoardInfoMediaIoLocation *loc) { return resolve_media(BoardId, BoardOutput, MEDIA_AUDIO, DIR_DECODER, loc); }
/* [I1] bool ReverseResolveVideoInput(ref BoardInfoMediaIoLocation, ref uint) */
ION_EXPORT uint8_t ReverseResolveVideoInput(const BoardInfoMediaIoLocation *loc, uint32_t *rBoardInput) { return reverse_resolve_media(loc, MEDIA_VIDEO, DIR_ENCODER, rBoardInput); }
/* [I1] bool ReverseResolveVideoOutput(ref BoardInfoMediaIoLocation, ref uint) */
ION_EXPORT uint8_t ReverseResolveVideoOutput(const BoardInfoMediaIoLocation *loc, uint32_t *rBoardOutput) { return reverse_resolve_media(loc, MEDIA_VIDEO, DIR_DECODER, rBoardOutput); }
/* [I1] bool ReverseResolveAudioInput(ref BoardInfoMediaIoLocation, ref uint) */
ION_EXPORT uint8_t ReverseResolveAudioInput(const BoardInfoMediaIoLocation *loc, uint32_t *rBoardInput) { return reverse_resolve_media(loc, MEDIA_AUDIO, DIR_ENCODER, rBoardInput); }
/* [I1] bool ReverseResolveAudioOutput(ref BoardInfoMediaIoLocation, ref uint) */
ION_EXPORT uint8_t ReverseResolveAudioOutput(const BoardInfoMediaIoLocation *loc, uint32_t *rBoardOutput) { return reverse_resolve_media(loc, MEDIA_AUDIO, DIR_DECODER, rBoardOutput); }

/* ---- serial ports ---- */

static const SerialPortDescription *serial_of(BoardInfoBoardCpuInfo CpuId, uint32_t id)
{
    const CpuDescription *cpu = cpu_of(CpuId);
    return (cpu != NULL && id < SERIAL_CPU_MAX && cpu->aSerialInfo[id].isUsed) ? &cpu->aSerialInfo[id] : NULL;
}

/* uint GetSerialPortCount(BoardInfoBoardCpuInfo) */
ION_EXPORT uint32_t GetSerialPortCount(BoardInfoBoardCpuInfo cpuId)
{
    uint32_t count = 0, i;
    for (i = 0; i < SERIAL_CPU_MAX; i++)
        count += serial_of(cpuId, i) != NULL ? 1 : 0;
    return count;
}

/* [I1] bool GetSerialPortPath(BoardInfoBoardCpuInfo, uint CpuSerialId, ref BoardInfoShortString) */
ION_EXPORT uint8_t GetSerialPortPath(BoardInfoBoardCpuInfo cpuId, uint32_t CpuSerialId, BoardInfoShortString *rPath)
{
    const SerialPortDescription *port = serial_of(cpuId, CpuSerialId);
    copy_string(rPath->value, sizeof(rPath->value), port != NULL ? port->portPath.value : "");
    return port != NULL;
}

/* BoardInfoSerialCommunicationType GetSerialPortCommunicationType(BoardInfoBoardCpuInfo, uint) */
ION_EXPORT int32_t GetSerialPortCommunicationType(BoardInfoBoardCpuInfo cpuId, uint32_t CpuSerialId)
{
    const SerialPortDescription *port = serial_of(cpuId, CpuSerialId);
    return port != NULL ? port->serialCommType : 0;
}

/* [I1] bool ResolveSerialPort(BoardInfoBoard, uint BoardNo, ref BoardInfoSerialLocation) */
ION_EXPORT uint8_t ResolveSerialPort(int32_t BoardId, uint32_t BoardNo, BoardInfoSerialLocation *loc)
{
    BoardInfoBoardCpuInfo cpuId = { board_index(BoardId), 0 };
    uint32_t s;
    for (cpuId.CpuId = 0; cpuId.CpuId < MAX_CPUS; cpuId.CpuId++)
    {
        for (s = 0; s < SERIAL_CPU_MAX; s++)
        {
            const SerialPortDescription *port = serial_of(cpuId, s);
            if (port != NULL && port->BoardInputNo == BoardNo)
            {
                loc->Cpu = cpuId;
                loc->CpuSerialId = s;
                return 1;
            }
        }
    }
    return 0;
}

/* [I1] bool ReverseResolveSerialPort(ref BoardInfoSerialLocation, ref uint) */
ION_EXPORT uint8_t ReverseResolveSerialPort(const BoardInfoSerialLocation *loc, uint32_t *rBoardNo)
{
    const SerialPortDescription *port = serial_of(loc->Cpu, loc->CpuSerialId);
    if (port == NULL)
        return 0;
    *rBoardNo = port->BoardInputNo;
    return 1;
}

/* ---- storage ---- */

static const StorageDescription *storage_of(BoardInfoBoardCpuInfo CpuId, uint32_t id)
{
    const CpuDescription *cpu = cpu_of(CpuId);
    return (cpu != NULL && id < STORAGE_DEVICE_MAX && cpu->aStorageInfo[id].isUsed) ? &cpu->aStorageInfo[id] : NULL;
}

/* uint GetStorageDeviceCount(BoardInfoBoardCpuInfo) */
ION_EXPORT uint32_t GetStorageDeviceCount(BoardInfoBoardCpuInfo cpuId)
{
    uint32_t count = 0, i;
    for (i = 0; i < STORAGE_DEVICE_MAX; i++)
        count += storage_of(cpuId, i) != NULL ? 1 : 0;
    return count;
}

/* BoardInfoStorageDeviceType GetStorageDeviceType(BoardInfoBoardCpuInfo, uint DeviceId) */
ION_EXPORT int32_t GetStorageDeviceType(BoardInfoBoardCpuInfo cpuId, uint32_t DeviceId)
{
    const StorageDescription *storage = storage_of(cpuId, DeviceId);
    return storage != NULL ? storage->DeviceType : INVALID;
}

/* [I1] bool IsStorageDeviceTypeInternal(BoardInfoBoardCpuInfo, uint deviceId) */
ION_EXPORT uint8_t IsStorageDeviceTypeInternal(BoardInfoBoardCpuInfo cpuId, uint32_t deviceId)
{
    int32_t type = GetStorageDeviceType(cpuId, deviceId);
    return type == STORAGE_INTERNAL_HDD || type == STORAGE_INTERNAL_CARD;
}

/* [I1] bool GetStorageDevicePath(BoardInfoBoardCpuInfo, uint DeviceId, ref BoardInfoString) */
ION_EXPORT uint8_t GetStorageDevicePath(BoardInfoBoardCpuInfo cpuId, uint32_t DeviceId, BoardInfoString *rPath)
{
    const StorageDescription *storage = storage_of(cpuId, DeviceId);
    copy_string(rPath->value, sizeof(rPath->value), storage != NULL ? storage->DevicePath.value : "");
    return storage != NULL;
}

/* [I1] bool IsStorageDevicePathPresent(ref BoardInfoString): the path exists on this machine */
ION_EXPORT uint8_t IsStorageDevicePathPresent(const BoardInfoString *rPath)
{
    struct stat st;
    char path[NAMELEN_MAX + 1];
    copy_string(path, sizeof(path), rPath->value);
    return path[0] != '\0' && stat(path, &st) == 0;
}

/* [I1] bool IsStorageDevicePresent(BoardInfoBoardCpuInfo, uint DeviceId) */
ION_EXPORT uint8_t IsStorageDevicePresent(BoardInfoBoardCpuInfo cpuId, uint32_t DeviceId)
{
    const StorageDescription *storage = storage_of(cpuId, DeviceId);
    return storage != NULL && IsStorageDevicePathPresent(&storage->DevicePath);
}

/* ---- codecs and their encoders/decoders ---- */

static const CodecDescription *codec_of(BoardInfoBoardCpuInfo CpuId, uint32_t id)
{
    const CpuDescription *cpu = cpu_of(CpuId);
    return (cpu != NULL && id < CODEC_MAX && cpu->aCodecInfo[id].isUsed) ? &cpu->aCodecInfo[id] : NULL;
}

/* uint GetNbCodecsForCpu(BoardInfoBoardCpuInfo) */
ION_EXPORT uint32_t GetNbCodecsForCpu(BoardInfoBoardCpuInfo cpuId)
{
    uint32_t count = 0, i;
    for (i = 0; i < CODEC_MAX; i++)
        count += codec_of(cpuId, i) != NULL ? 1 : 0;
    return count;
}

/* BoardInfoCodecConfiguration GetCodecConfig(BoardInfoBoardCpuInfo, uint codecId) */
ION_EXPORT int32_t GetCodecConfig(BoardInfoBoardCpuInfo cpuId, uint32_t codecId)
{
    const CodecDescription *codec = codec_of(cpuId, codecId);
    return codec != NULL ? codec->codecConfiguration : INVALID;
}

/* BoardInfoAudioI2sMode GetAudioI2SMode(BoardInfoBoardCpuInfo, uint codecId) */
ION_EXPORT int32_t GetAudioI2SMode(BoardInfoBoardCpuInfo cpuId, uint32_t codecId)
{
    const CodecDescription *codec = codec_of(cpuId, codecId);
    return codec != NULL ? codec->I2sMode : INVALID;
}

/* uint GetCodecXin(BoardInfoBoardCpuInfo, uint codecId) */
ION_EXPORT uint32_t GetCodecXin(BoardInfoBoardCpuInfo cpuId, uint32_t codecId)
{
    const CodecDescription *codec = codec_of(cpuId, codecId);
    return codec != NULL ? codec->xin : 0;
}

static const EncDecInfo *encdec_of(const BoardInfoEncDecId *id, uint32_t n)
{
    const CodecDescription *codec = codec_of(id->Cpu, id->CodecId);
    const EncDecInfo *encdec;
    if (codec == NULL || n >= ENCDEC_MAX || id->Media < MEDIA_VIDEO || id->Media > MEDIA_AUDIO || id->Dir < DIR_ENCODER || id->Dir > DIR_DECODER)
        return NULL;
    encdec = &encdecs_of(codec, id->Media, id->Dir)[n];
    return encdec->isUsed ? encdec : NULL;
}

/* uint GetNbEncDecsForCodec(ref BoardInfoEncDecId) */
ION_EXPORT uint32_t GetNbEncDecsForCodec(const BoardInfoEncDecId *rDecoderInfo)
{
    uint32_t count = 0, i;
    for (i = 0; i < ENCDEC_MAX; i++)
        count += encdec_of(rDecoderInfo, i) != NULL ? 1 : 0;
    return count;
}

/* BoardInfoEncDecType GetEncDecType(ref BoardInfoEncDecId, uint DecoderId): NONE (0) if unused */
ION_EXPORT int32_t GetEncDecType(const BoardInfoEncDecId *rDecoderInfo, uint32_t DecoderId)
{
    const EncDecInfo *encdec = encdec_of(rDecoderInfo, DecoderId);
    return encdec != NULL ? encdec->EncDecType : 0;
}

/* byte GetEncDecAddress(ref BoardInfoEncDecId, uint DecoderId, ref BoardInfoShortString): the I2C
 * address, and the I2C bus in rDevice */
ION_EXPORT uint8_t GetEncDecAddress(const BoardInfoEncDecId *rDecoderInfo, uint32_t DecoderId, BoardInfoShortString *rDevice)
{
    const EncDecInfo *encdec = encdec_of(rDecoderInfo, DecoderId);
    copy_string(rDevice->value, sizeof(rDevice->value), encdec != NULL ? encdec->I2cBusName.value : "");
    return encdec != NULL ? encdec->I2cAddress : 0;
}

/* BoardInfoEncDecProfile GetEncDecProfile(ref BoardInfoEncDecId, uint DecoderId) */
ION_EXPORT int32_t GetEncDecProfile(const BoardInfoEncDecId *rDecoderInfo, uint32_t DecoderId)
{
    const EncDecInfo *encdec = encdec_of(rDecoderInfo, DecoderId);
    return encdec != NULL ? encdec->Profile : 0;
}

/* ---- product and carrier checks (Ion.Framework's BoardInfoWrapper.Services.cs) ---- */

/* [I1] bool IsMobile(), IsBodycam2025(), IsP360V2025(), IsEvraLix1(), IsEvraLix2(): the plain
 * board is a server, none of these products */
ION_EXPORT uint8_t IsMobile(void) { return 0; }
ION_EXPORT uint8_t IsBodycam2025(void) { return 0; }
ION_EXPORT uint8_t IsP360V2025(void) { return 0; }
ION_EXPORT uint8_t IsEvraLix1(void) { return 0; }
ION_EXPORT uint8_t IsEvraLix2(void) { return 0; }

/* [I1] bool IsAddonBoardPresent(BoardInfoBoard, BoardInfoCpu, BoardInfoAddonType): no add-on board */
ION_EXPORT uint8_t IsAddonBoardPresent(int32_t BoardId, int32_t CpuId, int32_t AddonType) { (void)BoardId; (void)CpuId; (void)AddonType; return 0; }

/* [I1] bool GetBoardCarrierType(BoardInfoBoard, ref BoardInfoCarrierType): the board sits on no
 * carrier; the type is left as given */
ION_EXPORT uint8_t GetBoardCarrierType(int32_t BoardId, int32_t *CarrierType) { (void)BoardId; (void)CarrierType; return 0; }

/* [I1] bool GetBoardCarrierVersion(BoardInfoBoard, ref uint rVersion): no carrier */
ION_EXPORT uint8_t GetBoardCarrierVersion(int32_t BoardId, uint32_t *rVersion) { (void)BoardId; (void)rVersion; return 0; }

/* uint GetImageVersion(BoardInfoBoardCpuInfo): packed version of the cpu's firmware image */
ION_EXPORT uint32_t GetImageVersion(BoardInfoBoardCpuInfo CpuId) { return cpu_of(CpuId) != NULL ? VERSION_1_0_0_0 : 0; }

/* uint GetDisplayOutputCount(BoardInfoBoardCpuInfo): no display output */
ION_EXPORT uint32_t GetDisplayOutputCount(BoardInfoBoardCpuInfo CpuId) { (void)CpuId; return 0; }

/* [I1] bool GetInputCfgInfo(BoardInfoBoard, uint InputId, ref InputCfgInfo): the inputs of the plain
 * board have no selectable signal levels */
ION_EXPORT uint8_t GetInputCfgInfo(int32_t BoardId, uint32_t InputId, void *rInputCfgInfo) { (void)BoardId; (void)InputId; (void)rInputCfgInfo; return 0; }
