using System;

namespace IonFwUpdateService
{
    /// <summary>
    /// Raised when the firmware installation fails, so InstallFirmware takes its Failed branch.
    /// </summary>
    public class UpdateException : Exception
    {
        public UpdateException(string message)
            : base(message)
        {
            //Nothing to do
        }
    }
}
