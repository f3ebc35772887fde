namespace Ion.Services.Extensions.Common;

/// <summary>
/// State of the virtual machine that hosts an extension, as reported to its controller.
/// </summary>
public enum VmState
{
    Unknown,
    Creating,
    Starting,
    Running,
    Pausing,
    Paused,
    Resuming,
    Saving,
    Saved,
    Stopping,
    Off
}
