/*
 * Declares callback delegates that data sources use to pass on video and audio packets, report a
 * new frame size and report a finished command's error.
 */
using VelmeRio.DataSources;
using System.Security.Policy;

namespace VelmeRio.DataSources
{
    #region Public Delegates

    public delegate bool DataSourceSendVideoPacketDelegate( DataSourceMediaType mediaType, VideoPacket packet );




    public delegate bool DataSourceSendAudioPacketDelegate( DataSource.DataSourceFeedType feedType, byte[] packet );




    public delegate void DataSourceNotifyResolutionChangedDelegate( int width, int height );




    public delegate void DataSourceGenericCommandCompletedDelegate( ServerCommandWrapper.ServerError error );
#endregion




#region Public Functions
#endregion
}
