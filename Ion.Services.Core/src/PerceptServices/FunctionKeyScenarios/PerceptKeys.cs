namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Function keys of the body cameras, numbered as FunctionKeysWorkflow numbers its key states
    /// (from 1).
    /// </summary>
    public enum PerceptKeys
    {
        ListenButton = 1,
        RecordStopButton = 2,
        PlayButton = 3,
        Back = 4,
        RecordButton = 5,
        Forward = 6
    }

    /// <summary>
    /// Keys of the 2025 body camera that drive its menu: the select key goes forward, the menu key
    /// goes back.
    /// </summary>
    public enum PerceptKeys2025
    {
        Fwd = 2,
        Back = 5
    }
}
