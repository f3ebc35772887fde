using System.Windows;
using System.Windows.Controls;

namespace VelmeRio.Interfaces
{
    /// <summary>
    /// Describes a VelmeRio side
    ///   component: window, carousel, etc...
    /// </summary>
    public interface IShellView
    {
        /// <summary>
        /// Overlay drawn on top of this view.
        /// </summary>
        OverlayView  Overlay         { get; set; }

        /// <summary>
        /// Binds the view to its owning window and to one display output, given by id and name.
        /// </summary>
        void Initialize( DecoderShellWindow owner, int displayOutputId, string displayOutputName );
        void Teardown();
        void UpdateUI( IonApi.IIonApiConfiguration configuration );
    }
}
