namespace Ion.Framework
{
    /// <summary>
    /// Result of the board calls of the native core; zero is success.
    /// </summary>
    public enum BoardInfoBoardError
    {
        BOARDINFO_BOARD_ERROR_SUCCEEDED = 0,
    }
}
