/*
 * Names four service recovery choices with fixed values zero through three.
 */
namespace System.ServiceProcess
{
    public enum RecoverAction
    {
        None = 0,
        Restart = 1,
        Reboot = 2,
        RunCommand = 3,
    }
}
