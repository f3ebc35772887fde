using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipelines;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using static Ion.Framework.VideoArchive.AsfHelper;

namespace Ion.Services.Media.Recorder;

// A class that allows extraction of the `DataObject` binary of the ASF from the AsfFileParser and sends it to a specific destination
public class Decryptor : IDisposable
{
    /// <summary>
    /// The parser gives the file layout, and m_Reader reads the bytes. Every read is positioned
    /// relative to where the previous read stopped, so calls must run in file order: header first,
    /// then packets, then the index.
    /// </summary>
    private readonly AsfFileParser m_Parser;
    private byte[] m_Buffer;
    private readonly EncryptionContext m_AesXtsContext;
    private readonly BinaryReader m_Reader;
    private readonly string m_Password;
    /// <summary>
    /// m_PacketNum and m_PayloadNum form the read cursor. m_AesXtsContext.packetNum and payloadNum
    /// are kept in step with it and passed to every decrypt call.
    /// </summary>
    private int m_PayloadNum;
    private int m_PacketNum;

    public Decryptor(string filename, string password)
    {
        m_PacketNum = 0;
        m_PayloadNum = 0;
        m_AesXtsContext = new EncryptionContext { packetNum = 0, payloadNum = 0 };

        // The file is opened with shared read and write access so that files still being recorded
        // can be read.
        m_Reader = new BinaryReader(new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        m_Parser = new AsfFileParser(filename);
        m_Password = password;

        // We need to allow parsing open files which may not have any data packets, skipIfNoPackets = true need to be set
        m_Parser.ParseFile(true, true, false);
    }

    /// <summary>
    /// Returns filename of the parsed file
    /// </summary>
    public string Filename => m_Parser.Filename;

    public void Dispose()
    {
        m_Reader.Close();
        m_Reader.Dispose();
    }

    /// <summary>
    /// Get the number of DataPackets in the top level object
    /// </summary>
    /// <returns></returns>
    public ulong GetPacketNum()
    {
        return m_Parser.GetTopLevelObject<AsfDataObject>(TopLevelObjectType.AsfData).TotalDataPackets;
    }

    /// <summary>
    /// Decrypt header data
    /// </summary>
    /// <param name="sendBody">Send body delegate, cannot be null</param>
    /// <returns>Number of decrypted bytes</returns>
    public int SendRecordHeaderData(Action<byte[], int, int> sendBody)
    {
        return SendRecordHeaderData(sendBody, null);
    }

    /// <summary>
    /// Decrypt header data
    /// </summary>
    /// <param name="sendBody">Send body delegate, cannot be null</param>
    /// <param name="headerExtractor">header extractor</param>
    /// <returns>Number of decrypted bytes</returns>
    public int SendRecordHeaderData(Action<byte[], int, int> sendBody, IAsfHeaderExtractor headerExtractor)
    {
        var headerObj = m_Parser.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.AsfHeader);
        var encryptHeader = headerObj.GetHeaderObject<AsfEncryptionHeaderObject>(HeaderObjectType.AsfEncryption);

        // The header is read from offset 0. This leaves the reader at the first byte after the
        // header, and packet reads measure their leading gap from that point. m_Buffer is created
        // here and is only ever grown afterwards.
        m_Reader.BaseStream.Position = 0;
        m_Buffer = new byte[headerObj.Size];
        _ = m_Reader.Read(m_Buffer, 0, (int)headerObj.Size);

        // The mode chosen here controls DecodePayload, so this method must run before any packet
        // or payload method.
        if (encryptHeader.Scheme == AsfEncryptionHeaderObject.EncryptionScheme.XtsAes256)
        {
            m_AesXtsContext.encryptionMode = (uint)EncryptionMode.AesXts;

            using var sha256 = SHA256.Create();
            // The key comes from the ASCII bytes of the password. Characters outside ASCII encode
            // as '?'.
            AsfHelper.GenerateSHA256Key(Encoding.ASCII.GetBytes(m_Password), sha256, m_AesXtsContext);

            m_AesXtsContext.Iv = encryptHeader.IV0;
            m_AesXtsContext.Iv0Value = BitConverter.ToUInt64(m_AesXtsContext.Iv, 0);

            // A wrong password is rejected here, before any data is sent.
            if (!AsfHelper.IsDecryptionSuccessful(m_AesXtsContext, encryptHeader.Validation, encryptHeader.EncryptedKey, new byte[72]))
            {
                throw new InvalidDataException($"the validation value for the downloaded file is invalid");
            }

            // Everything after the encryption object's 24-byte object header (GUID and size) is
            // zeroed in the outgoing copy. The key, IV and validation values are not forwarded,
            // and the object size and all later offsets stay the same.
            for (ulong i = 0; i < encryptHeader.Size - 24; ++i)
            {
                m_Buffer[(ulong)encryptHeader.Offset + 24 + i] = 0;
            }
        }
        else
        {
            m_AesXtsContext.encryptionMode = (uint)EncryptionMode.None;
        }

        if (headerExtractor != null)
        {
            headerExtractor.PackageHeaderInfoForMp4(headerObj);
        }

        // A null delegate is tolerated: the header is read and processed but not sent.
        sendBody?.Invoke(m_Buffer, 0, (int)headerObj.Size);

        return (int)headerObj.Size;
    }

    /// <summary>
    /// Decrypt data packets: this is designed to properly work with partial downloads
    /// </summary>
    /// <param name="sendBody">Send body delegate, cannot be null</param>
    /// <returns>Number of decrypted bytes</returns>
    public int SendNextRecordPacketData(Action<byte[], int, int> sendBody)
    {
        return SendNextRecordPacketData(sendBody, null);
    }

    /// <summary>
    /// Decrypt data packets: this is designed to properly work with partial downloads
    /// </summary>
    /// <param name="sendBody">Send body delegate, cannot be null</param>
    /// <param name="asfPayloadExtractor">payload extractor</param>
    /// <returns>Number of decrypted bytes</returns>
    public int SendNextRecordPacketData(Action<byte[], int, int> sendBody, IAsfPayloadExtractor asfPayloadExtractor)
    {
        var dataObj = m_Parser.GetTopLevelObject<AsfDataObject>(TopLevelObjectType.AsfData);

        // The range runs from the current reader position to the end of this packet, so bytes left
        // between packets are included. For example, at position 1000 with a packet at offset 1000
        // of size 500, the size is 500.
        var bufferSize = (int)((long)dataObj.DataPackets[m_PacketNum].Size + dataObj.DataPackets[m_PacketNum].Offset - m_Reader.BaseStream.Position);
        var packetOffset = 0;

        if (m_Buffer.Length < bufferSize)
        {
            m_Buffer = new byte[bufferSize];
        }

        // Payload number is only important inside a packet, so reset it at the beginning of each packet
        m_AesXtsContext.payloadNum = 0;

        foreach (var payload in dataObj.DataPackets[m_PacketNum].Payloads)
        {
            // The bytes from the reader position to the payload data are packet or payload
            // headers. They are copied without decryption in front of the payload.
            var beforePayloadSize = (int)((long)payload.PayloadDataOffset - m_Reader.BaseStream.Position);
            var bufferSizePayloadToOffset = (int)payload.PayloadDataSize + beforePayloadSize;

            DecodePayload(beforePayloadSize, bufferSizePayloadToOffset, packetOffset, payload);

            if (asfPayloadExtractor != null)
            {
                var buffer = new byte[payload.PayloadDataSize];
                Buffer.BlockCopy(m_Buffer, beforePayloadSize + packetOffset, buffer, 0, (int)payload.PayloadDataSize);
                if (asfPayloadExtractor.SendCodecOnly())
                {
                    asfPayloadExtractor.PackageCodecInfoForMp4(payload.StreamNumber, buffer);
                }
                else
                {
                    asfPayloadExtractor.PackageFrameInfoForMp4(payload, buffer);
                }
            }

            // The buffer holds prefix and payload pairs back to back, in file order. Bytes after
            // the last payload are not read here, and they fall into the next packet's leading
            // gap.
            packetOffset += bufferSizePayloadToOffset;
            m_AesXtsContext.payloadNum++;
        }

        m_AesXtsContext.packetNum++;

        m_PacketNum++;

        sendBody?.Invoke(m_Buffer, 0, packetOffset);

        return packetOffset;
    }

    /// <summary>
    /// Sends ASF Simple Index Object to a specifiec destination. 
    /// Simple Index Object is required for playback in the browser using HTML&lt;Media&gt; element
    /// </summary>
    /// <param name="sendBody">Send body delegate, cannot be null</param>
    /// <returns>Number of decrypted bytes</returns>
    public int SendRecordIndex(Action<byte[], int, int> sendBody)
    {
        var simpleIndexObj = m_Parser.GetTopLevelObject<AsfSimpleIndexObject>(TopLevelObjectType.AsfIndex);

        // The index read also includes any bytes between the last packet read and the index
        // object.
        var bufferSize = (int)((long)simpleIndexObj.Size + simpleIndexObj.Offset - m_Reader.BaseStream.Position);
        if (m_Buffer.Length < bufferSize)
        {
            m_Buffer = new byte[bufferSize];
        }
        var writeBufferSize = m_Reader.Read(m_Buffer, 0, bufferSize);

        sendBody(m_Buffer, 0, writeBufferSize);

        return writeBufferSize;
    }

    /// <summary>
    /// Get the next avaliable decrypted payload
    /// </summary>
    /// <param name="decryptedPacket">Out DataPacket payload</param>
    /// <param name="dataPacketInfo">Input packet info for pulled payload</param>
    /// <param name="payloadInfo">input payload info for pulled payload</param>
    /// <returns>Number of decrypted payload in decryptedPacket bytes. Zero if no payloads are available</returns>
    public ulong GetNextDecryptedDataPayload(out byte[] decryptedPacket, out IDataPacket dataPacketInfo, out IDataPacketPayload payloadInfo)
    {
        var dataObj = m_Parser.GetTopLevelObject<AsfDataObject>(TopLevelObjectType.AsfData);
        // Past the last packet, all outputs are null and 0 is returned.
        if (m_PacketNum >= (int)GetPacketNum())
        {
            decryptedPacket = null;
            dataPacketInfo = null;
            payloadInfo = null;
            return 0;
        }

        dataPacketInfo = dataObj.DataPackets[m_PacketNum];
        payloadInfo = dataPacketInfo.Payloads[m_PayloadNum];

        var beforePayloadSize = (int)((long)payloadInfo.PayloadDataOffset - m_Reader.BaseStream.Position);
        var bufferSizePayloadToOffset = (int)payloadInfo.PayloadDataSize + beforePayloadSize;
        if (m_Buffer.Length < bufferSizePayloadToOffset)
        {
            m_Buffer = new byte[bufferSizePayloadToOffset];
        }

        DecodePayload(beforePayloadSize, bufferSizePayloadToOffset, 0, payloadInfo);

        m_PayloadNum++;
        m_AesXtsContext.payloadNum++;

        // The unencrypted prefix is dropped. The array may run past the payload because the buffer
        // only grows, so callers must use the returned length.
        decryptedPacket = m_Buffer.Skip(beforePayloadSize).ToArray();

        // After a packet's last payload, the cursor moves to the next packet and the payload
        // counter restarts at 0.
        if (m_PayloadNum >= dataPacketInfo.Payloads.Count)
        {
            m_PayloadNum = 0;
            m_PacketNum++;
            m_AesXtsContext.payloadNum = 0;
            m_AesXtsContext.packetNum++;
        }

        return payloadInfo.PayloadDataSize;
    }

    /// <summary>
    /// Get the next avaliable decrypted media object (combines a few DataPackets)
    /// </summary>
    /// <param name="decryptedPacket">Out DataPacket payload</param>
    /// <param name="dataPacketInfo">Input packet info for pulled payload</param>
    /// <param name="payloadInfo">input payload info for pulled payload</param>
    /// <returns>Number of decrypted payload in decryptedPacket bytes. Zero if no payloads are available</returns>
    public int GetNextDecryptedMediaObject(out byte[] decryptedPacket, out IDataPacket dataPacketInfo, out IDataPacketPayload payloadInfo)
    {
        var isFinished = false;
        var payloadBytes = new List<byte>();

        dataPacketInfo = null;

        IDataPacketPayload firstPayloadInfo = null;
        var once = false;

        while (!isFinished)
        {
            var length = GetNextDecryptedDataPayload(out decryptedPacket, out dataPacketInfo, out payloadInfo);
            if (length == 0)
            {
                break;
            }

            if (!once)
            {
                firstPayloadInfo = payloadInfo;
                once = true;
            }

            payloadBytes.AddRange(decryptedPacket.Take((int)length));

            // The loop ends once the cursor is past the last packet. This also keeps the lookahead
            // below inside the packet list.
            if (m_PacketNum >= (int)GetPacketNum())
            {
                isFinished = true;
            }

            if (!isFinished)
            {
                var dataObj = m_Parser.GetTopLevelObject<AsfDataObject>(TopLevelObjectType.AsfData);
                var packet = dataObj.DataPackets[m_PacketNum];
                var nextPayload = packet.Payloads[m_PayloadNum];
                //next payload has new media ID
                if (nextPayload.MediaObjectNumber != payloadInfo.MediaObjectNumber)
                {
                    isFinished = true;
                }
            }
        }

        decryptedPacket = payloadBytes.ToArray();
        // The info returned describes the first payload of the object, not the last one read.
        payloadInfo = firstPayloadInfo;

        return payloadBytes.Count();
    }

    public async Task DecryptAndWriteToPipe(PipeWriter pipeWriter)
    {
        Exception error = null;
        try
        {
            // IsCompleted means the reader has finished, so no more data is written.
            if ((await WriteAndFlush(pipeWriter, SendRecordHeaderData)).IsCompleted)
            {
                return; // reader canceled
            }

            var packetNum = GetPacketNum();
            for (ulong i = 0; i < packetNum; i++)
            {
                if ((await WriteAndFlush(pipeWriter, SendNextRecordPacketData)).IsCompleted)
                {
                    return; // reader canceled
                }
            }

            if ((await WriteAndFlush(pipeWriter, SendRecordIndex)).IsCompleted)
            {
                return; // reader canceled
            }
        }
        catch (Exception e)
        {
            error = e;
            IonLogger.GetInstance().Log(TraceModule.Ion, TraceLevel.Error, "Error while decrypting file {0}", Filename);
            IonLogger.GetInstance().Log(TraceModule.Ion, TraceLevel.Info, e.ToString());
        }
        finally
        {
            // Completing with the caught exception passes the failure on to the pipe reader. A
            // null exception ends the pipe normally.
            await pipeWriter.CompleteAsync(error);
        }
    }

    private static async Task<FlushResult> WriteAndFlush(PipeWriter pipeWriter, Func<Action<byte[], int, int>, int> writer)
    {
        // PipeWriter.Write copies the span into pipe memory, so m_Buffer can be reused by the next
        // call.
        Action<byte[], int, int> delegateMethod = (buffer, offset, count) =>
        {
            pipeWriter.Write(new ReadOnlySpan<byte>(buffer, offset, count));
        };
        writer.Invoke(delegateMethod);
        return await pipeWriter.FlushAsync();
    }

    #region DataObject decryption
    // Decryption part for payload data and record index object
    private void DecodePayload(int beforePayloadSize, int bufferSize, int packetOffset, IDataPacketPayload payload)
    {
        // For AES XTS file data is encrypted so we need to decrypt the packet
        if (m_AesXtsContext.encryptionMode == (uint)EncryptionMode.AesXts)
        {
            // Do not decrypt the bytes before the payload data, they are not encrypted
            m_Reader.Read(m_Buffer, packetOffset, beforePayloadSize);

            // Payloads shorter than one 16-byte AES block are stored in the clear and are copied
            // as they are.
            if (payload.PayloadDataSize >= 16)
            {
                var encryptedDataPacket = new byte[payload.PayloadDataSize];
                m_Reader.Read(encryptedDataPacket, 0, (int)payload.PayloadDataSize);

                AsfHelper.DecryptData((int)payload.PayloadDataSize, m_AesXtsContext, encryptedDataPacket, m_Buffer, beforePayloadSize + packetOffset);
            }
            else
            {
                m_Reader.Read(m_Buffer, beforePayloadSize + packetOffset, (int)payload.PayloadDataSize);
            }
        }
        else
        {
            // Just copy the data without decryption
            m_Reader.Read(m_Buffer, packetOffset, bufferSize);
        }
    }
    #endregion
    #region Helper functions
    /// <summary>
    /// The method decrypts the source file and writes the result to the destination file
    /// </summary>
    /// <param name="sourceFilePath">Path to the source file</param>
    /// <param name="destinationFilePath">Path to the destination file</param>
    /// <param name="key">Key that is used for decryption</param>
    /// <returns>Asynchronous task</returns>
    public static async Task DecryptAndWriteToFile(string sourceFilePath, string destinationFilePath, string key)
    {
        using var decryptor = new Decryptor(sourceFilePath, key);
        // The writer pauses once 16 KiB are unflushed and resumes at 8 KiB. This bounds memory
        // while the file is copied.
        var pipe = new Pipe(new PipeOptions(pauseWriterThreshold: 16384, resumeWriterThreshold: 8192, minimumSegmentSize: 1024));
        //write data to pipeWriter
        var handleDecryptionTask = HandleFileDecryption(pipe.Writer, decryptor);
        //read data from pipeReader and write to destination file
        using var outputStream = File.Create(destinationFilePath);
        // Decryption and copying run concurrently. When the reader lags, the writer waits in
        // FlushAsync.
        var readAndSaveFile = pipe.Reader.CopyToAsync(outputStream);

        await Task.WhenAll(handleDecryptionTask, readAndSaveFile);
    }

    private static async Task HandleFileDecryption(PipeWriter pipeWriter, Decryptor decryptor)
    {
        try
        {
            await decryptor.DecryptAndWriteToPipe(pipeWriter);
        }
        finally
        {
            // The decryptor is disposed as soon as writing ends, whether it succeeded or failed.
            decryptor.Dispose();
        }
    }

    #endregion
}
