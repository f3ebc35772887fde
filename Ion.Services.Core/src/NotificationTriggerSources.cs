/*
 * Events that can trigger a notification; NotDefined is the zero default, and several sources have
 * paired on/off or loss/restore members.
 */
namespace Ion.Services.Core;

public enum NotificationTriggerSources
{
    NotDefined,
    Schedule,
    Motion,
    MotionOn,
    MotionOff,
    InputPin,
    InputPinOn,
    InputPinOff,
    Boot,
    VideoLoss,
    VideoRestore,
    DeviceConnectionLoss,
    DeviceConnectionRestore,
    DeviceTampering,
    DriveFault,
    DriveFull,
    DriveAdded,
    DriveRemoved,
    MemoryLow,
    TemperatureError,
    RecorderDisabled
}
