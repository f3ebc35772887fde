/*
 * A configuration key enum whose only member has the value 0.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcVimConfig_t
    {
        MEDIA_RPC_VIM_CONFIG_DISABLE_WATCHDOG = 0
    };
}
