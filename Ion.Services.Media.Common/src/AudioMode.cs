/*
 * Lists four talk and listen audio modes, numbered 0 to 3.
 */
namespace Ion.Services.Media.Common
{
    public enum AudioMode
    {
        listenonly,
        talkonly,
        talkorlisten,
        talkandlisten
    }
}
