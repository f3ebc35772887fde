using System.Linq;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Each member's position is its wire code, so new entries go after PTZ_ZOOM and existing ones
    /// are never reordered.
    /// </summary>
    public enum MediaProviderRpcInputStatus
    {
        // Locking status from LDCK flags
        LOCK_STATE = 0,

        FRAME_CAPTURED, //uint32_t

        // VIN capture failures
        CAPTURE_FAILURES, //uint32_t

        // VIN capture queue overflows/drops
        CAPTURE_OVERFLOW, //uint32_t

        // count of frames discarded by the capture thread due to AV synchronization issue
        AV_SYNC_DROPS, //uint32_t

        // AV synchronization repeated frames due to audio underrun
        AV_SYNC_REPEATS, //uint32_t

        INPUT_DROPS, //uint32_t

        // Status of input locking status change
        INPUT_LOCK_STATE_CHANGE, //LockState_t.MEDIA_LDCK_xxxxx

        /// <summary>
        /// Unsigned 32-bit value, like the frame and drop counters above.
        /// </summary>
        QR_CODE_STREAM_ID,    //uint32_t

        /// <summary>
        /// Pan, tilt and zoom are signed 32-bit, so negative positions are valid.
        /// </summary>
        PTZ_PAN,              //int32_t

        PTZ_TILT,             //int32_t
    
        PTZ_ZOOM,             //int32_t

    }
}
