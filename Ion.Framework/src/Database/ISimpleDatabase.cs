using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Ion.Framework.Database
{
    /// <summary>
    /// Connect opens the LiteDB file at databasePath and Disconnect closes it. Time-range calls are
    /// half-open, so a 10:00 to 11:00 range includes 10:00 but not 11:00. Back-to-back ranges
    /// therefore never overlap.
    /// </summary>
    public interface ISimpleDatabase
    {
        /// <summary>
        /// The period between datatable commits AKA write to disk.
        /// </summary>
        int CommitInterval { get; set; }

        void Connect(string databasePath);

        void Disconnect();

        void Checkpoint();

        /// <summary>
        /// Use this overload only to add a collection using a custom _id field.
        /// The first data insert try will auto add a collection using _id field.
        /// </summary>
        void CreateCollection<T>();

        /// <summary>
        /// Create an index on the collection of type T. Uses on _id AUTO.
        /// Index name is from the PropertyName
        /// </summary>
        /// <param name="unique">Is this a unique index</param>
        void CreateCollectionIndex<T, K>(Expression<Func<T, K>> keySelector, bool unique = false);

        /// <summary>
        /// Inserts a new record of type T in the datatable
        /// </summary>
        /// <returns>The latest Id added to the DB</returns>
        Task<BsonValue> InsertAsync<T>(T record);
        /// <summary>
        /// This batch overload returns a count, not the BsonValue id that the single-record
        /// InsertAsync returns.
        /// </summary>
        Task<int> InsertAsync<T>(IEnumerable<T> records);

        Task<int> InsertBulkAsync<T>(IEnumerable<T> records);

        /// <summary>
        /// Updates a T record in the collection. If the id do not exists, a new entry is added to the datatable.
        /// </summary>
        /// <returns>True if the record was added</returns>
        Task<bool> UpsertAsync<T>(T record);

        Task<bool> UpdateAsync<T>(T record);

        /// <summary>
        /// Deletes from the given collection T the record id. If the id do not exists, nothing happens
        /// </summary>
        /// <returns>True if the record was deleted</returns>
        Task<bool> DeleteAsync<T>(BsonValue id);

        /// <summary>
        /// Deletes from the given collection T all the records from the startTime inclusive to the endTime exclusive
        /// </summary>
        /// <returns>The number of rows deleted from the db</returns>
        Task<int> DeleteManyAsync<T>(DateTime startTime, DateTime endTime);

        Task<int> DeleteAllAsync<T>();

        /// <summary>
        /// Find a record in the given collection T from the startTime inclusive to the end time exclusive.
        /// Records are sorted by the old time stamp first.
        /// </summary>
        /// <returns>All the found records</returns>
        Task<IEnumerable<T>> FindAsync<T>(DateTime startTime, DateTime endTime, int skip = 0, int limit = int.MaxValue);
        /// <summary>
        /// The id here is the same BsonValue type that the single-record InsertAsync returns.
        /// </summary>
        Task<T> FindByIdAsync<T>(BsonValue id);
        Task<IEnumerable<T>> FindAllAsync<T>();

        /// <summary>
        /// This commits on demand instead of waiting for the next CommitInterval period.
        /// </summary>
        Task CommitAsync();
    }
}
