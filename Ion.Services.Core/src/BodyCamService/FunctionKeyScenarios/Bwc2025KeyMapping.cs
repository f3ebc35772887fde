namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios;

/// <summary>
/// This determines the bit to set on the AutoCapture bitfield used in the NSK
/// for interapp data exchange. ! Must match Atom definition. ! where they are called mapping
/// </summary>
public enum Bwc2025KeyMapping
{
    /// <summary>
    /// Values are bit positions, not masks; 1 and 4 are not used, so do not renumber.
    /// </summary>
    PowerButton = 0,
    SelectButton = 2,
    FunctionButton = 3,
    MenuButton = 5,
}
