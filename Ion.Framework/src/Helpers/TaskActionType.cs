/*
 * Action kinds with explicit values; the members are not listed in numeric order.
 */
namespace Ion.Framework.Helpers
{
    public enum TaskActionType
    {
        ComHandler = 5,
        Execute = 0,
        SendEmail = 6,
        ShowMessage = 7,
    }
}
