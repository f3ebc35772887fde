/*
 * Mail server mode: none, SMTP or POP3, with None as zero.
 */
namespace Ion.Framework
{
    public enum EmailServerMode
    {
        None,
        SMTP,
        POP3
    }
}
