/*
 * Events that can trigger a notification, implicitly numbered 0 to 20 from NotDefined to
 * RecorderDisabled, so NotDefined is an unassigned field's default and inserting a member
 * renumbers later ones.
 */
namespace Ion.Services.Core.Common
{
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
}
