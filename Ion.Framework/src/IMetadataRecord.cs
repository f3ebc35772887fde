/*
 * Three metadata contracts: a timestamped record that can write itself as JSON, a disposable
 * recorder with start and stop, and a database that creates typed collections and inserts records
 * into them.
 */
using System;

namespace Ion.Framework
{        
    public interface IMetadataRecord2
    {
        DateTime Timestamp { get; }
        string ToJson();
    }

    public interface IMetadataRecorder2 : System.IDisposable
    {
        void StartRecording();
        void StopRecording();
    }

    /// <summary>
    /// Read and write metadata recorder database collections
    /// </summary>
    public interface IMetadataRecorderDatabase
    {        
        void CreateCollection<T>() where T : IMetadataRecord2, new();
        void InsertAsync<T>(T record) where T : IMetadataRecord2, new();
    }
}
