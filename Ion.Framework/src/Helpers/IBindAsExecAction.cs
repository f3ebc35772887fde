namespace Ion.Framework.Helpers
{
    /// <summary>
    /// This interface is used by the bind_as_exec_action in the IonInnerTaskAction.
    /// We can provide a method that will return a Powershell command that will be executed when the task service run the inner action.
    /// </summary>
    public interface IBindAsExecAction
    {
        /// <summary>
        /// Return one complete PowerShell command, since the returned text is what gets executed.
        /// </summary>
        string GetPowerShellCommand();
    }
}
