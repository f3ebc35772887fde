using Ion.Framework;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core;
using Ion.Services.Media.Recorder;
using System;
using System.IO;
using System.Linq;

namespace Ion.Services.Media.Recorder
{
    //!Misc conversions
    public class Mp4Converter
    {
        #region Members

        /// <summary>
        /// Serializes every conversion in the process. It also guards m_WarnUnsupportedCodec, which
        /// is only changed from GetAudioCodec, and that is only reached while this lock is held.
        /// </summary>
        private static readonly Object s_Mp4Lock = new Object();

        // Timebase of the timestamps sent to the converter.
        private const double c_OutputTimebase = 10000.0;
        /// <summary>
        /// Frame rate handed to FfmpegConverterCreateMp4File as the input timebase. Frame
        /// timestamps are sent in units of 1/c_OutputTimebase seconds instead.
        /// </summary>
        private const double c_InputTimebase = 30.0;

        /// <summary>
        /// Starts true, so the first unsupported audio codec is logged as CRITICAL and later ones
        /// as INFO. It is process-wide and never reset.
        /// </summary>
        private static bool m_WarnUnsupportedCodec = true;

        #endregion Members

        #region Static Interface

        /*! \brief Convert a set of asf files into a single mp4 file.

            This function reads decrypted asf media objects and streams them off to the ffmpegwrap unmanaged
            helper library.

            The files are concatenated on a single timeline, without gaps between them.

            \param asfPaths The source paths
            \param destDirectory Optional output directory; otherwise a conversion folder beside the first file is used
            \return the converted mp4 file
        */
        public static Mp4File ConvertMp4FileFromAsfFiles(string[] asfPaths, string destDirectory = null)
        {
            // Holds the lock for the whole conversion, including file creation and the native
            // calls, so only one converter instance exists at a time.
            lock (s_Mp4Lock)
            {
                string decryptionKey;
                // If the service is not registered, the key falls back to string.Empty instead of
                // failing here.
                RecorderService recorderService = ServiceManager.GetInstance().GetService("RecorderService") as RecorderService;
                //ASF files are encrypted, need the passphrase to decrypt
                decryptionKey = recorderService != null ? recorderService.EncryptionKey : string.Empty;

                Mp4File finalMp4File = null;
                string finalMp4FilePath;

                // Both path builders read asfPaths[0], so the array must hold at least one path.
                if(destDirectory != null)
                {
                    finalMp4FilePath = GetMp4CustomPathFromAsfPath(asfPaths[0], destDirectory);
                }
                else
                {
                    finalMp4FilePath = GetMp4ConversionFolderPathFromAsfPath(asfPaths[0]);
                }
                
                //Need to know the video codec used within the ASF container
                LibWrap.CodecType fileVideoCodec = LibWrap.CodecType.FFMPEG_INVALID_CODEC;
                //Need to know if the video file will have Audio
                LibWrap.CodecType fileAudioCodec = LibWrap.CodecType.FFMPEG_INVALID_CODEC;

                //Initialize the mp4 container only after we know the stream information
                bool mp4ContainerInited = false;

                //Accumulated Presentation Time is used to calculate the running total for the presentation of the set 
                //of frames within a single file
                double accumulatedPresentationTime = 0.0;

                IonLogger.GetInstance().Log(TraceModule.MEDIAFILEITEM, TraceLevel.INFO,
                    "Starting the conversion of asf files into " + finalMp4FilePath + ".");

                IntPtr converter_ptr = IntPtr.Zero;

                try
                {
                    // Must run before any other LibWrap call. Once it is non-zero, the finally
                    // block destroys it whether or not the conversion succeeds.
                    converter_ptr = LibWrap.FfmpegConverterInit();

                    for (int asfIndex = 0; asfIndex < asfPaths.Length; ++asfIndex)
                    {
                        Decryptor decryptor = new Decryptor(asfPaths[asfIndex], decryptionKey);
                        if (decryptor != null)
                        {
                            try
                            {
                                try
                                {
                                    //Extract the header data in order to map the valid streams and setup the mp4 container accordingly
                                    IAsfHeaderExtractor headerExtractor = new Mp4Helper.HeaderExtractor();
                                    decryptor.SendRecordHeaderData(null, headerExtractor);
                                    // A file without header data is skipped entirely. If the first
                                    // files have none, the container is created from the first
                                    // file that does.
                                    if (headerExtractor.HeaderData != null)
                                    {
                                        //Setup the streams and mp4 container from the first file only!
                                        if (!mp4ContainerInited)
                                        {
                                            // Codecs, size and sample rate come only from the
                                            // first file with a header. Later files are checked
                                            // against these codecs, but not against size or sample
                                            // rate.
                                            fileVideoCodec = GetVideoCodec(headerExtractor.HeaderData.VideoCodec);
                                            fileAudioCodec = GetAudioCodec(headerExtractor.HeaderData.AudioCodec);

                                            if (LibWrap.FfmpegConverterCreateMp4File(converter_ptr, finalMp4FilePath, fileVideoCodec, fileAudioCodec,
                                                (int)headerExtractor.HeaderData.VideoWidth, (int)headerExtractor.HeaderData.VideoHeight,
                                                (int)headerExtractor.HeaderData.AudioSamplesPerSecond, (int)c_InputTimebase) < 0)
                                            {
                                                throw new InvalidOperationException("FfmpegConverterCreateMp4File returned an error. See the C++ log for more information.");
                                            }
                                            mp4ContainerInited = true;
                                        }
                                        else
                                        {
                                            // Validation for rest of asf files
                                            switch (fileVideoCodec)
                                            {
                                                // The output codec is always H264 or H265 here,
                                                // because GetVideoCodec returns nothing else. A
                                                // later file must carry the same codec.
                                                case LibWrap.CodecType.FFMPEG_H264:
                                                    if (headerExtractor.HeaderData.VideoCodec != AsfVideoSpecificData.CodecType.H264)
                                                        throw new FormatException(string.Format("Video codec H264 needed, file {0} have codec {1}", asfPaths[asfIndex],
                                                            headerExtractor.HeaderData.VideoCodec));
                                                    break;
                                                case LibWrap.CodecType.FFMPEG_H265:
                                                    if (headerExtractor.HeaderData.VideoCodec != AsfVideoSpecificData.CodecType.H265)
                                                        throw new FormatException(string.Format("Video codec H265 needed, file {0} have codec {1}", asfPaths[asfIndex],
                                                            headerExtractor.HeaderData.VideoCodec));
                                                    break;
                                                default:
                                                    throw new NotImplementedException(string.Format("Unimplemented Video Codec: {0}", headerExtractor.HeaderData.VideoCodec));
                                            }

                                            switch(fileAudioCodec)
                                            {
                                                case LibWrap.CodecType.FFMPEG_AAC:
                                                    if(headerExtractor.HeaderData.AudioCodec != AsfAudioSpecificData.CodecId.AAC)
                                                        throw new FormatException(string.Format("Audio codec AAC needed, file {0} have codec {1}", asfPaths[asfIndex],
                                                            headerExtractor.HeaderData.AudioCodec));
                                                    break;
                                                // An output without audio accepts any later file
                                                // whose audio is not AAC, including WMV audio, which
                                                // is then dropped. A later AAC file is rejected,
                                                // because the container has no audio stream for it.
                                                case LibWrap.CodecType.FFMPEG_NO_AUDIO:
                                                    if(headerExtractor.HeaderData.AudioCodec == AsfAudioSpecificData.CodecId.AAC)
                                                        throw new FormatException(string.Format("No Audio needed, file {0} have codec {1}", asfPaths[asfIndex],
                                                            headerExtractor.HeaderData.AudioCodec));
                                                    break;
                                                default:
                                                    throw new NotImplementedException(string.Format("Unimplemented Audio Codec: {0}", headerExtractor.HeaderData.AudioCodec));
                                            }
                                        }

                                        // Runs for every file, including the first, and advances
                                        // accumulatedPresentationTime so the next file starts
                                        // where this one ended.
                                        ProcessAsfFrame(converter_ptr, decryptor, headerExtractor.HeaderData, fileVideoCodec, fileAudioCodec, ref accumulatedPresentationTime);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    IonLogger.GetInstance().Log(TraceModule.MEDIAFILEITEM, TraceLevel.WARNING, $"Error while processing MP4 conversion : {ex}");
                                    // Rethrows after logging, so the outer catch deletes the
                                    // partial output. The finally still disposes the decryptor
                                    // first.
                                    throw;
                                }
                            }
                            finally
                            {
                                decryptor.Dispose();
                            }
                        }
                    }

                    // Close the output file.
                    if (LibWrap.FfmpegConverterCloseMp4File(converter_ptr) < 0)
                    {
                        throw new InvalidOperationException("FfmpegConverterCloseMp4File returned an error. See the C++ log for more information.");
                    }

                    // Built only after a successful close, so FileLength reflects the finished
                    // file.
                    finalMp4File = new Mp4File(finalMp4FilePath);
                }
                catch (Exception exp)
                {
                    //Delete file if error occurred, to avoid partial files to be created
                    if (finalMp4FilePath != null && File.Exists(finalMp4FilePath))
                    {
                        // Removes the partially written output on any failure, including codec
                        // mismatches and errors from the native calls. The exception is then
                        // rethrown to the caller.
                        File.Delete(finalMp4FilePath);
                    }

                    IonLogger.GetInstance().Log(TraceModule.MEDIAFILEITEM, TraceLevel.WARNING, $"Error while processing MP4 conversion : {exp}");
                    throw;
                }
                finally
                {
                    // Runs after the catch block. An error here replaces any exception already in
                    // flight.
                    if (converter_ptr != IntPtr.Zero && LibWrap.FfmpegConverterDestroy(converter_ptr) < 0)
                    {
                        throw new InvalidOperationException("FfmpegConverterDestroy returned an error. See the C++ log for more information.");
                    }
                }

                IonLogger.GetInstance().Log(TraceModule.MEDIAFILEITEM, TraceLevel.INFO, "Mp4 conversion of " + finalMp4FilePath + " is completed.");

                return finalMp4File;
            }
        }



        /*! \brief Process all the media objects of one asf file.

            Each audio and video media object of the file is sent to the Converter, shifted in time so that
            it follows the files processed before.

            \param converter_ptr FfmpegWrap converter object to use
            \param decryptor decryptor reading the asf file
            \param headerData the header description for the file
            \param fileVideoCodec Video codec of the Mp4 output
            \param fileAudioCodec Audio codec of the Mp4 output
            \param accumulatedPresentationTime Time adjustment to make concatenated sequence appear without any gap.
                   It is advanced by the length of this file.
        */
        private static void ProcessAsfFrame(IntPtr converter_ptr, Decryptor decryptor, Mp4Helper.HeaderData headerData, LibWrap.CodecType fileVideoCodec, LibWrap.CodecType fileAudioCodec,
                                            ref double accumulatedPresentationTime)
        {
            // Tracks the latest presentation time seen in this file, including skipped streams'
            // times only when they are sent. It sets how far the timeline advances for the next
            // file.
            double maxPresentTime = 0.0;

            // Get the preroll as the start presentation time.
            double fileStartPresentTime = headerData.Preroll.TotalSeconds;


            byte[] dataBuffer;
            IDataPacket dataPacket;
            IDataPacketPayload payload;

            //Get the first data packet available
            int numberOfObjects = decryptor.GetNextDecryptedMediaObject(out dataBuffer, out dataPacket, out payload);

            // In this loop, continue jumps to the condition check. Each skip path must
            // therefore fetch the next object itself, or the same object would be examined again.
            while (numberOfObjects != 0)
            {
                byte streamNumber = payload.StreamNumber;
                double presentationTime = payload.PresentationTime.TotalSeconds;

                LibWrap.CodecType streamCodec;

                // Choose the codec first.
                if (streamNumber == headerData.VideoStreamId)
                {
                    streamCodec = fileVideoCodec;
                }
                else if (streamNumber == headerData.AudioStreamId)
                {
                    // Audio objects are discarded when the output has no audio stream, for example
                    // when the source audio is a WMV codec.
                    if (fileAudioCodec == LibWrap.CodecType.FFMPEG_NO_AUDIO)
                    {
                        numberOfObjects = decryptor.GetNextDecryptedMediaObject(out dataBuffer, out dataPacket, out payload);
                        continue;
                    }
                    streamCodec = fileAudioCodec;
                }
                else
                {
                    // If not audio, nor video ignore this stream, get the next data packet
                    numberOfObjects = decryptor.GetNextDecryptedMediaObject(out dataBuffer, out dataPacket, out payload);
                    continue;
                }

                // Now send all the successful frames off to the converter.  Need to continue along the same
                // timeline when the dts needs to reset. (rollover index case)
                if (LibWrap.FfmpegConverterSendFrame(converter_ptr,
                    (long)((accumulatedPresentationTime + (presentationTime - fileStartPresentTime)) * c_OutputTimebase),
                    (long)((accumulatedPresentationTime + (presentationTime - fileStartPresentTime)) * c_OutputTimebase), 0,
                    (int)c_OutputTimebase, dataBuffer, numberOfObjects, streamCodec) < 0)
                {
                    throw new InvalidOperationException("FfmpegConverterSendFrame returned an error. See the C++ log for more information.");
                }

                //Get the next dataPacket and iterate the loop
                numberOfObjects = decryptor.GetNextDecryptedMediaObject(out dataBuffer, out dataPacket, out payload);

                // Uses the time of the object just sent, saved before the next fetch overwrote
                // payload.
                if (presentationTime > maxPresentTime)
                {
                    maxPresentTime = presentationTime;
                }
            }

            // Pad the presentation time to offset the next file presentation times
            accumulatedPresentationTime += maxPresentTime - fileStartPresentTime;
        }

        /// <summary>
        /// Output goes in a "conversion" subfolder beside the source file. The folder is created if
        /// missing, and the name is the source name plus a random suffix and ".mp4".
        /// </summary>
        private static string GetMp4ConversionFolderPathFromAsfPath(string path)
        {
            string mp4OutPath = Path.GetDirectoryName(path);
            mp4OutPath = Path.Combine(mp4OutPath, "conversion");
            if(!Directory.Exists(mp4OutPath))
            {
                Directory.CreateDirectory(mp4OutPath);
            }

            // On SCRATCH32 hardware, but not in the emulator, the output folder is made writable
            // for everyone.
            if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.CURRENT) == BoardInfoBoardFamily.SCRATCH32 && !ConfigurationSettings.GetInstance().IsEmulator)
            {
                LinuxHelper.ExecuteLinuxCommand("chmod -R 777 " + QuoteShellArgument(mp4OutPath));
            }

            string mp4OutfilePath = Path.Combine(mp4OutPath, Path.GetFileNameWithoutExtension(path) + ".mp4");

            //add 3 digit random number before extension 
            return mp4OutfilePath.Insert(mp4OutfilePath.Length - 4, new Random().Next(1000).ToString());
        }

        /// <summary>
        /// Same naming as the conversion folder, but in the caller's directory, which is created if
        /// missing.
        /// </summary>
        private static string GetMp4CustomPathFromAsfPath(string filePath, string customDirPath)
        {
            // ChangeExtension guarantees the name ends in ".mp4", which the Insert below relies
            // on.
            string mp4DirPath = Path.Combine(customDirPath, Path.ChangeExtension(Path.GetFileName(filePath), "mp4"));

            if (!Directory.Exists(customDirPath))
            {
                Directory.CreateDirectory(customDirPath);
            }

            //add 3 digit random number before extension 
            var mp4DirPathPostProcessed = mp4DirPath.Insert(mp4DirPath.Length - 4, new Random().Next(1000).ToString());

            if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.CURRENT) == BoardInfoBoardFamily.SCRATCH32 && !ConfigurationSettings.GetInstance().IsEmulator)
            {
                LinuxHelper.ExecuteLinuxCommand("chmod -R 777 " + QuoteShellArgument(customDirPath));
            }

            return mp4DirPathPostProcessed;
        }

        /// <summary>
        /// Wraps the value in single quotes for a POSIX shell and turns each embedded quote into
        /// '\''. Example: ab'c becomes 'ab'\''c'.
        /// </summary>
        private static string QuoteShellArgument(string value)
        {
            return "'" + value.Replace("'", "'\\''") + "'";
        }

        /// <summary>
        /// Only H264 and H265 are supported; any other codec aborts the conversion.
        /// </summary>
        private static LibWrap.CodecType GetVideoCodec(AsfVideoSpecificData.CodecType videoCodec)
        {
            switch(videoCodec)
            {
                case AsfVideoSpecificData.CodecType.H264:
                    return LibWrap.CodecType.FFMPEG_H264;
                case AsfVideoSpecificData.CodecType.H265:
                    return LibWrap.CodecType.FFMPEG_H265;
                default:
                    throw new NotImplementedException(string.Format("Unimplemented Video Codec: {0}", videoCodec));
            }
        }

        /// <summary>
        /// WMV audio variants and Invalid both map to no audio, so the video is still converted.
        /// Any other codec aborts the conversion.
        /// </summary>
        private static LibWrap.CodecType GetAudioCodec(AsfAudioSpecificData.CodecId audioCodec)
        {
            switch(audioCodec)
            {
                case AsfAudioSpecificData.CodecId.WMV_PROFESSIONAL:
                case AsfAudioSpecificData.CodecId.WMV_STANDARD:
                case AsfAudioSpecificData.CodecId.WMV_STANDARD_MULTICHANNEL:
                case AsfAudioSpecificData.CodecId.WMV_PROFESSIONAL_LOSSLESS:
                    if(m_WarnUnsupportedCodec)
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIAFILEITEM, TraceLevel.CRITICAL, $"Found Unsupported Codec {audioCodec}. Removing Audio.");
                        //Disable the warning after the first time. It's write, it'll have a lot of occurrences, 
                        //leave it at the first to let techs see.
                        m_WarnUnsupportedCodec = false;
                    }
                    else
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIAFILEITEM, TraceLevel.INFO, $"Found Unsupported Codec {audioCodec}. Removing Audio.");
                    }
                    return LibWrap.CodecType.FFMPEG_NO_AUDIO;
                case AsfAudioSpecificData.CodecId.AAC:
                    return LibWrap.CodecType.FFMPEG_AAC;
                case AsfAudioSpecificData.CodecId.Invalid:
                    return LibWrap.CodecType.FFMPEG_NO_AUDIO;
                default:
                    throw new NotImplementedException(string.Format("Unimplemented Audio Codec: {0}", audioCodec));
            }
        }

        #endregion

        /// <summary>
        /// Result of a conversion. Path follows moves and renames done through this object.
        /// </summary>
        public class Mp4File
        {
            public string Path { get; private set; }
            public long FileLength { get; private set; }

            public Mp4File(string path)
            {
                Path = path;
                var fileInfo = new FileInfo(Path);
                // FileLength is captured once at construction and is 0 if the file does not exist.
                // It is not refreshed after Move or Rename.
                FileLength = fileInfo.Exists ? fileInfo.Length : 0;
            }

            public void DeleteFile()
            {
                if (File.Exists(Path))
                {
                    File.Delete(Path);
                }
            }

            public void Move(string destination)
            {
                // Path is updated only after the move returns. If the move throws, the object
                // keeps pointing at the old location.
                IonIO.MoveFileAndCreateDirectory(Path, destination);
                Path = destination;
            }

            public void Rename(string newFilename)
            {
                // Keeps the current directory; newFilename should be a file name, not a path.
                string destinationPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), newFilename);
                if (File.Exists(destinationPath))
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIAFILEITEM, TraceLevel.CRITICAL,
                        "File " + destinationPath + " already exists and will be overwritten during rename operation.");
                    // An existing file with the target name is deleted first, because File.Move
                    // fails when the destination already exists.
                    File.Delete(destinationPath);
                }
                File.Move(Path, destinationPath);
                Path = destinationPath;
            }
        }
    }
}
