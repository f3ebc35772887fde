/*
 * Stand-in for the playback sources of Ion.Framework.Unmanaged (DllImport
 * "Ion.Framework.Unmanaged.dll", 032 Playback/LibWrap.cs): the player that streams recorded clips
 * (and MP3/WAV files) into the media pipeline, where the RTSP playback sessions and the audio
 * outputs pick them up. No decoder runs here: the player keeps its play/pause/stop state and
 * takes the files it is given in order, each as soon as it plays (it streams nothing); once
 * stopped or closed it asks for no more (NotPlaying).
 */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include "ionstub.h"

/* PlaybackBuffering (032 Playback/LibWrap.cs) */
enum { PB_PREVIOUS_FILE = -1, PB_SEEK_CURRENT_FILE = 0, PB_NEXT_FILE = 1, PB_NOT_PLAYING = 99 };

typedef enum { PS_PAUSED, PS_PLAYING, PS_STOPPED } PlayState;

typedef struct
{
    pthread_mutex_t lock;
    pthread_cond_t changed;
    PlayState state;
    int32_t type;
    char file[4096];
} PlaybackSource;

static PlaybackSource *source_new(int32_t type)
{
    PlaybackSource *p = calloc(1, sizeof(*p));
    if (p == NULL)
        return NULL;
    pthread_mutex_init(&p->lock, NULL);
    pthread_cond_init(&p->changed, NULL);
    p->type = type;
    p->state = PS_PAUSED;
    return p;
}

static uint8_t set_state(void *instance, PlayState state)
{
    PlaybackSource *p = instance;
    if (p == NULL)
        return 0;
    pthread_mutex_lock(&p->lock);
    p->state = state;
    pthread_cond_broadcast(&p->changed);
    pthread_mutex_unlock(&p->lock);
    return 1;
}

/* IntPtr PlaybackSourceCreateInstance(PlaybackSourceType SourceType, uint streamId) */
ION_EXPORT void *PlaybackSourceCreateInstance(int32_t SourceType, uint32_t streamId)
{
    (void)streamId;
    return source_new(SourceType);
}

/* IntPtr VideoPlaybackSourceCreateInstance(uint videoStreamId, uint audioStreamId) */
ION_EXPORT void *VideoPlaybackSourceCreateInstance(uint32_t videoStreamId, uint32_t audioStreamId)
{
    (void)videoStreamId; (void)audioStreamId;
    return source_new(0);
}

/* void PlaybackSourceDeleteInstance(IntPtr instance) */
ION_EXPORT void PlaybackSourceDeleteInstance(void *instance)
{
    PlaybackSource *p = instance;
    if (p == NULL)
        return;
    pthread_cond_destroy(&p->changed);
    pthread_mutex_destroy(&p->lock);
    free(p);
}

/* void PlaybackSourceSetParameters(IntPtr, int start, int end, int scale, int speed, int keyFramesOnly,
 * int keyFramesInterval, int repeat, string password) */
ION_EXPORT void PlaybackSourceSetParameters(void *instance, int32_t start, int32_t end, int32_t scale, int32_t speed, int32_t keyFramesOnly,
                                            int32_t keyFramesInterval, int32_t repeat, const char *password)
{
    (void)instance; (void)start; (void)end; (void)scale; (void)speed; (void)keyFramesOnly; (void)keyFramesInterval;
    (void)repeat; (void)password;
}

/* void PlaybackSourceSetRepeat(IntPtr, int repeat) */
ION_EXPORT void PlaybackSourceSetRepeat(void *instance, int32_t repeat) { (void)instance; (void)repeat; }

/* void PlaybackSourceGetPlaybackInfo(IntPtr, ref int ElapseMs, int Len, StringBuilder FileName):
 * the file last taken, 0 ms into it */
ION_EXPORT void PlaybackSourceGetPlaybackInfo(void *instance, int32_t *ElapseMs, int32_t Len, char *FileName)
{
    PlaybackSource *p = instance;
    *ElapseMs = 0;
    if (FileName == NULL || Len <= 0)
        return;
    FileName[0] = '\0';
    if (p == NULL)
        return;
    pthread_mutex_lock(&p->lock);
    strncpy(FileName, p->file, (size_t)Len - 1);
    FileName[Len - 1] = '\0';
    pthread_mutex_unlock(&p->lock);
}

/* PlaybackBuffering PlaybackBufferringSetFile(IntPtr, int start, int end, string filePath): blocks
 * until the player wants another file. A file is taken once playing (NextVideoFile); with no file
 * (start -1) the player waits to be stopped; a stopped player answers NotPlaying. */
ION_EXPORT int32_t PlaybackBufferringSetFile(void *instance, int32_t start, int32_t end, const char *filePath)
{
    PlaybackSource *p = instance;
    int32_t result;
    (void)end;
    if (p == NULL)
        return PB_NOT_PLAYING;
    pthread_mutex_lock(&p->lock);
    if (start < 0 || filePath == NULL || filePath[0] == '\0')
    {
        while (p->state != PS_STOPPED)
            pthread_cond_wait(&p->changed, &p->lock);
    }
    else
    {
        while (p->state == PS_PAUSED)
            pthread_cond_wait(&p->changed, &p->lock);
    }
    if (p->state == PS_STOPPED)
    {
        result = PB_NOT_PLAYING;
    }
    else
    {
        strncpy(p->file, filePath, sizeof(p->file) - 1);
        result = PB_NEXT_FILE;
    }
    pthread_mutex_unlock(&p->lock);
    return result;
}

/* [I1] bool PlaybackSourcePlay(IntPtr) */
ION_EXPORT uint8_t PlaybackSourcePlay(void *instance) { return set_state(instance, PS_PLAYING); }
/* [I1] bool PlaybackSourcePause(IntPtr) */
ION_EXPORT uint8_t PlaybackSourcePause(void *instance) { return set_state(instance, PS_PAUSED); }
/* [I1] bool PlaybackSourceStop(IntPtr) */
ION_EXPORT uint8_t PlaybackSourceStop(void *instance) { return set_state(instance, PS_STOPPED); }
/* [I1] bool PlaybackSourceClose(IntPtr) */
ION_EXPORT uint8_t PlaybackSourceClose(void *instance) { return set_state(instance, PS_STOPPED); }
/* void PlaybackSourceActivateStream(IntPtr) */
ION_EXPORT void PlaybackSourceActivateStream(void *instance) { (void)instance; }
/* void PlaybackSourceEnableSeamless(IntPtr) */
ION_EXPORT void PlaybackSourceEnableSeamless(void *instance) { (void)instance; }
