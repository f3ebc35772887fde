/*
 * Delegate and enum types shared by the menu: callbacks for component transitions, going back and
 * redrawing, the interactions fed to menu components, and the menu's modes.
 */
using Ion.Services.Core.BodyCamService.Bwc2025Menu.Interfaces;

namespace Ion.Services.Core.BodyCamService.Bwc2025Menu;

internal delegate void ComponentTransitionRequestDelegate(IMenuComponent component);

internal delegate void GoBackFunctionDelegate(out bool focusLost);

internal delegate void RefreshDisplayDelegate(string language, int frameNumber);

public enum MenuInteraction
{
    /// <summary>
    /// Zero value, so a default MenuInteraction means no interaction.
    /// </summary>
    None = 0,
    MenuButtonPressed,
    SelectButtonPressed,
    FunctionButtonPressed,
    PowerButtonPressed,
    MenuButtonHold,
    SelectButtonHold,
    FunctionButtonHold,
    DelayedMenuTransition,
    QrCodeScanSucceed,
    QrCodeScanFailed,
    BluetoothPairingSucceed,
    BluetoothPairingFailed,
    MenuActionAskForComponentChange
}

public enum MenuMode
{
    IdleMode,
    HomeMenuMode,
    ActiveMode
}
