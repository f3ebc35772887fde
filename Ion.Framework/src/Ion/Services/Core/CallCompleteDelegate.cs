/*
 * Parameterless, value-less callback signature invoked when a call completes.
 */
namespace Ion.Services.Core
{
    public delegate void CallCompleteDelegate();
}
