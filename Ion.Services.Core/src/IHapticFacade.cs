using Ion.Services.Core.Haptics;

namespace Ion.Services.Core;


/// <summary>
/// A public interface of the Haptic Facade.
/// A Haptic facade is in charge of effectively setting the
/// different Haptic patterns at the right time
/// </summary>
public interface IHapticFacade
{
    /// <summary>
    /// Asks the Speaker To play the Wave pattern and
    /// returns a token to allow other instance if required
    /// to stop it, if possible
    /// </summary>
    IHapticsActionInstance StartHapticsPattern(PredifinedHapticsPattern pattern);

    /// <summary>
    /// Asks the Speaker To play the Wave pattern and
    /// returns a token to allow other instance if required
    /// to stop it, if possible
    /// </summary>
    IHapticsActionInstance StartHapticsPattern(Ion.Services.Core.Haptics.Pattern pattern);

    /// <summary>
    /// Pass true to turn haptic output off and false to turn it back on.
    /// </summary>
    void SetDisable(bool isDisabled);
}

/// <summary>
/// Indication that a Speaker Action is running and possibly
/// can be stop.
/// </summary>
public interface IHapticsActionInstance
{
    /// <summary>
    /// Lets a caller check whether the pattern is still running before it calls Stop.
    /// </summary>
    bool IsActive { get; }
    void Stop();
}

/// <summary>
/// Each value picks a built-in pattern, so callers never have to build a Pattern themselves.
/// </summary>
public enum PredifinedHapticsPattern
{
    Short,
    Long,
    Identify,
    ButtonPressed,
    QRCodeSuccess,
    QRCodeError
}
