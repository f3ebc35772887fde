/*
 * Declares a contract that receives a parsed ASF header object through PackageHeaderInfoForMp4 and
 * exposes a read-only HeaderData value.
 */
using Ion.Framework;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using static Ion.Services.Media.Recorder.Mp4Helper;

namespace Ion.Services.Media
{
    public interface IAsfHeaderExtractor
    {
        HeaderData HeaderData { get; }
        void PackageHeaderInfoForMp4(AsfHeaderObject headerObj);
    }
}
