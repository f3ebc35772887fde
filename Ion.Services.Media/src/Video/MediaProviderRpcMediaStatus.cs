namespace Ion.Services.Media.Video
{
    /// <summary>
    /// No explicit values: each counter's code is its position from SYS_HEARTBEAT = 0, so inserting
    /// or removing a member renumbers every later counter on the link.
    /// </summary>
    public enum MediaProviderRpcMediaStatus
    {
        // System Heartbeat, counts up with each update 
        SYS_HEARTBEAT,

        // Dropped events at the system layer in libMedia
        SYS_DROPPED_EVENTS,

        // Overflowed event queue for fast interrupt events 
        SYS_EVENT_OVERFLOWS,

        // Read index into the event queue
        SYS_EVENT_QUEUE_PTR_RD,

        // Write index into the event queue 
        SYS_EVENT_QUEUE_PTR_WR,

        // Number of pending events in the queue
        SYS_EVENT_PENDING,

        // Event handler loop load percentage, the percentage of time the handler is not spending
        // sleeping waiting for new events  
        SYS_EVENT_HANDLE_LOAD_PERCENT,

        // Event handler rate, number of loop iterations per second
        SYS_EVENT_HANDLE_LOAD_INT_PER_SEC,

        // Event rate, number of processed items per second
        SYS_EVENT_HANDLE_LOAD_EVENT_PER_SEC,

        // Number of hardware encoder invocations. Indication of encode load
        SYS_CODEC_HW_ENC_LOAD,

        // Number of software encoder invocations. Indication of encode load
        SYS_CODEC_SW_ENC_LOAD,

        // CPU decode requests, indication of compute load
        SYS_CODEC_DEC_LOAD,

        // Size of memory pool in bytes 
        SYS_MEM_POOL_SIZE,

        // Amount of memory currently used in bytes 
        SYS_MEM_POOL_USED,

        // Size of DRAM heap default partition in bytes 
        SYS_HEAP0_SIZE,

        // DRAM heap default partition current allocation 
        SYS_HEAP0_USAGE,

        // Size of second heap partition in bytes 
        SYS_HEAP1_SIZE,

        // second heap partition current allocation
        SYS_HEAP1_USAGE,

        // VIN0 (Video Input 0) interrupt request arrival time stamp, approximately equal to the end-of-frame time.
        SYS_VIN0_INT_CURR,

        // VIN0 Maximum time between interrupts during high load testing 
        SYS_VIN0_INT_MAX,

        // VIN0 Interrupt count
        SYS_VIN0_INT_COUNT,     
 
        // VIN0 Service start time since the interrupt was not delayed by the health checker handler.
        SYS_VIN0_ISR_MIN,

        // VIN0 Service start time of the last interrupt 
        SYS_VIN0_ISR_CURR,

        // VIN0Maximum service start time during high load testing
        SYS_VIN0_ISR_MAX,

        // VIN0 Overall load of the input interrupt service in percent
        SYS_VIN0_ISR_LOAD,

        // VIN0 Count of synchronization errors requiring VIN scaler reinitialization
        SYS_VIN0_SYNC_ERR,

        // VIN0 Count of sync errors resulted in NULL frame; No valid data is present in the frame 
        SYS_VIN0_NULL_FRAMES,

        // VIN1 (Video Input 1) interrupt request arrival time stamp, approximately equal to the end-of-frame time. 
        SYS_VIN1_INT_CURR,

        // VIN1 Maximum time between interrupts during high load testing 
        SYS_VIN1_INT_MAX,

        // VIN1 Interrupt count 
        SYS_VIN1_INT_COUNT,

        // VIN1 Service start time since the interrupt was not delayed by the health checker handler. 
        SYS_VIN1_ISR_MIN,

        // VIN1 Service start time of the last interrupt 
        SYS_VIN1_ISR_CURR,

        // VIN1 Maximum service start time during high load testing 
        SYS_VIN1_ISR_MAX,

        // VIN1 Overall load of the input interrupt service in percent
        SYS_VIN1_ISR_LOAD,

        // VIN1 Count of synchronization errors requiring VIN scaler reinitialization
        SYS_VIN1_SYNC_ERR,

        // VIN1 Count of sync errors resulted in NULL frame; No valid data is present in the frame
        SYS_VIN1_NULL_FRAMES,

        // Value in Hertz of the XIN input clock tolerance 0.5% required for proper encoder operation. 
        SYS_CLK_XIN,

        // Value in Hertz of the PLL0 clock, nominal value 4 XIN
        SYS_CLK_PLL0,

        // Value in Hertz of the PLL1 clock, nominal value 1188 Mhz (297 * 4) 
        SYS_CLK_PLL1,

        // Value in Hertz of the PLL2 clock, nominal value 1188 Mhz (297 * 4) 
        SYS_CLK_PLL2,

        // Value in Hertz of the PLL3 clock used for video out, nominal value 1231506000 (patched to 0.1%)
        SYS_CLK_PLL3,

        // Value in Hertz of the AUD0 clock used for audio rendering requires an exact 1411243008 (686 xin) Accurate audio clock information needed for lip sync. 
        SYS_CLK_AUD0,

        // Value in Hertz of the AUD1 clock free running
        SYS_CLK_AUD1,

        // Value in Hertz of the V0 clock, calculated based on PLL0. 
        SYS_CLK_V0_PIX,

        // Value in Hertz of the V1 clock, Calculated based on PLL1. 
        SYS_CLK_V1_PIX,

        // Value in Hertz of the V2 clock, Calculated based on PLL1. Running at 12.5% faster clock if quad case.
        SYS_CLK_V2_PIX,

        // WebStreaming State, internal and used only inside a Webstreaming Thread. 
        WS_STATE,

        // WebStreaming, WS Beats generated during the instant average interval.
        WS_BLCK_COUNT,

        // WebStreaming, Beats processed during the instant average interval. 
        WS_BLCK_PROCESS_COUNT,

        // WebStreaming, Instant average bitrate over the period. 
        WS_INSTANT_BITRATE,

        // WebStreaming, Average bitrate since beginning of SMACS session 
        WS_AVERAGE_BITRATE,

        // WebStreaming, Count of Beats currently in ready state
        WS_QUEUE_SIZE,

        // WebStreaming, Server send buffer fullness in percent 
        WS_QUEUE_FULLNESS,

        // WebStreaming, Server send buffer maximum fullness since the last check in percent 
        WS_QUEUE_FULLNESS_MAX,

        // WebStreaming, Instant rate of successfully processed Beats over the period
        WS_BLCK_RATE,

        // WebStreaming, MPU Load
        WS_LOAD_TOTAL,

        // WebStreaming Load in Reading Thread
        WS_LOAD_RD,

        // WebStreaming Load in Writing Thread
        WS_LOAD_WR,

        // WebStreaming Load in Acknowledger Thread
        WS_LOAD_ACK,

        // WebStreaming Request to cache Beats because listener Thread is not able to find Beats in ready state.
        WS_WAIT_FOR_BBLOCK
    }
}
