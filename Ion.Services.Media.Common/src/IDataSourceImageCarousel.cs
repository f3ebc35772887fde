namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Interface for an IDataSource implemented by a web content provider.
    /// </summary>
    public interface IDataSourceImageCarousel : IDataSource
    {
        string ImageCarousel { get; set; }
        /// <summary>
        /// Configuration defaults the interval to 10 and the carousel string to empty.
        /// </summary>
        int ImageCarouselInterval { get; set; }
        bool StretchCarouselImages { get; set; }
    }
}
