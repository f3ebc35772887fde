/*
 * Per-input lookups by input name, plus QR code and still image controls.
 */
using Ion.Framework;
using Ion.OnVif.Client;

namespace Ion.Services.Media.Common
{
    public interface IBaseVideoInputManager
    {
        ICommonVideoSensor GetAssociatedSensor(string inputName);
        ICommonVideoInputIveMarking GetIveMarking(string inputName);

        void SetQrCodeProcessing(string videoInputName, bool enable);
        /// <summary>
        /// Success comes back as the bool; the id comes back through ref.
        /// </summary>
        bool GetQrCodeSocketId(string videoInputName, ref string id);
        void ManageStillImgMode();
    }
}
