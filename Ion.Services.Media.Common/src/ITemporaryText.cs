/*
 * Start and stop calls for a move; ICommonVideoPtz inherits them.
 */
namespace Ion.Services.Media.Common
{
    public interface ITemporaryText
    {
        void MoveStart();
        void MoveStop();

    }
}
