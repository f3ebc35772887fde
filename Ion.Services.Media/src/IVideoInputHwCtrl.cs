namespace Ion.Services.Media
{
    /// <summary>
    /// Temporrary solution taking into account CierraRennedorHwCtrl. When that 
    /// class is removed hardware relation functions must be moved to IVideoInput.
    /// </summary>
    public interface IVideoInputHwCtrl
    {
        /// <summary>
        /// Board id of the hardware behind the input.
        /// </summary>
        int BoardId
        {
            get;
        }
    }
}
