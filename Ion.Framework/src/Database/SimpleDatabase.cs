/*
 * Wraps a LiteDB database so that every write and commit runs in order on one dedicated worker
 * thread fed by a blocking queue, while reads run on the caller's side. Connect opens the file,
 * then starts the worker and a timer that commits every CommitInterval milliseconds. Each write
 * first calls BeginTrans, so writes collect in an open transaction until a commit from the timer,
 * a read or Disconnect. Disconnect commits, drains and stops the worker, then disposes the
 * database. Collections are cached by the record type's short name and must be created after
 * Connect, or operations on that type return defaults.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using LiteDB;
using System.Collections.Generic;
using System.Linq.Expressions;
using Ion.Framework.Helpers;
using System.Collections.Concurrent;
using Ion.Framework.Logging;
using System.Linq;

namespace Ion.Framework.Database
{
    // Ion.Framework.Action (the workflow action) would hide the delegate type.
    using Action = System.Action;

    public class SimpleDatabase : ISimpleDatabase
    {
        private const int DEFAULTCOMMIT_INTERVAL_MS= 30000;
        private const int DISCONNECT_TIMEOUT_MS = 10000;
        private const string RECORD_ID_FIELD = "_id";
        /// <summary>
        /// This lock guards connect, disconnect, checkpoint and collection creation, and it is
        /// reentrant, so Connect can call Disconnect while holding it.
        /// </summary>
        private readonly object m_LockObject = new object();
		private LiteDatabase m_Database = null;
        /// <summary>
        /// Collections are keyed by Type.Name and stored as object. A second type with the same
        /// short name finds the first one's collection, fails the type check and gets default
        /// results.
        /// </summary>
        private readonly Dictionary<string, object> m_Collections = new Dictionary<string, object>();
		private int m_DedicatedThreadId = -1;
        private BlockingCollection<Action> m_ActionQueue = null;
        private CancellationTokenSource m_CancellationTokenSource = null;
        private Timer m_CommitTimer = null;
        /// <summary>
        /// This holds the UtcNow ticks taken when the last commit began, and FindAsync reads it
        /// atomically to decide whether to commit first.
        /// </summary>
        private long m_LastCommitTicks = 0;
        private readonly ILogger m_Logger = null;

        /// <summary>
        /// Connect reads this value, so a change takes effect at the next Connect.
        /// </summary>
        public int CommitInterval { get; set; } = DEFAULTCOMMIT_INTERVAL_MS;


        public void Connect(string databasePath)
		{
            if(string.IsNullOrEmpty(databasePath))
            {
                throw new ArgumentException("SimpleDatabase: Database path must be provided.", nameof(databasePath));
            }

            lock(m_LockObject)
            {
                // Any earlier connection is committed and closed first.
                Disconnect();

			    // Disconnect has just set m_Database to null, so this always opens a new
			    // LiteDatabase.
			    m_Database = (m_Database != null) ? m_Database : new LiteDatabase(new ConnectionString(databasePath));
                // The queue and the token source must exist before the worker starts, because the
                // worker enumerates them at once.
                m_ActionQueue = new BlockingCollection<Action>();
                m_CancellationTokenSource = new CancellationTokenSource();
				m_DedicatedThreadId = ThreadManager.GetInstance().CreateThread("DbWorker", DedicatedThreadWorker, true);
                m_LastCommitTicks = DateTime.UtcNow.Ticks;
                m_CommitTimer = new Timer(CommitTimerCallback, null, this.CommitInterval, this.CommitInterval);
            }
		}

		public void Disconnect()
		{
            lock (m_LockObject)
            {
                // The timer goes first so that no tick queues a commit during teardown.
                m_CommitTimer?.Dispose();
                m_CommitTimer = null;

                if (m_DedicatedThreadId != -1)
                {
                    // This commit is queued behind any pending writes, so waiting on it commits
                    // them before the queue closes.
                    this.CommitAsync().Wait();
                    // After CompleteAdding, the worker's loop ends once the queue is empty instead
                    // of blocking forever.
                    m_ActionQueue?.CompleteAdding();
                    ThreadManager.GetInstance().StopThread(m_DedicatedThreadId, DISCONNECT_TIMEOUT_MS);
                    // If the worker is still consuming after the 10 s limit, cancelling makes it
                    // leave through OperationCanceledException, and it then skips its final
                    // commit.
                    m_CancellationTokenSource?.Cancel();
                    m_DedicatedThreadId = -1;
                    m_ActionQueue?.Dispose();
                    m_ActionQueue = null;
                    m_CancellationTokenSource?.Dispose();
                    m_CancellationTokenSource = null;
                }

                // With the cache empty, reads and writes return their defaults until
                // CreateCollection runs again.
                m_Collections.Clear();

                m_Database?.Dispose();
                m_Database = null;
            }

		}

        public void Checkpoint()
        {
            lock (m_LockObject)
            {
                m_Database?.Checkpoint();
            }
        }

		/// <summary>
		/// Calling this again for the same type name does nothing, and Connect must have run first
		/// because m_Database is used directly.
		/// </summary>
		public void CreateCollection<T>()
		{
            var typeName = typeof(T).Name;

            lock(m_LockObject)
            {
                if (m_Collections.ContainsKey(typeName))
                {
                    return;
                }

                m_Collections[typeName] = m_Database.GetCollection<T>(typeName);
            }
		}

		/// <summary>
		/// This does nothing if CreateCollection&lt;T&gt; has not run, and the index is ensured on
		/// the calling thread rather than the worker.
		/// </summary>
		public void CreateCollectionIndex<T, K>(Expression<Func<T, K>> keySelector, bool unique = false)
		{
			var typeName = typeof(T).Name;

            if (!m_Collections.TryGetValue(typeName, out var collection))
			{
				return;
			}

            if (collection is ILiteCollection<T> liteCollection)
            {
                liteCollection.EnsureIndex(keySelector, unique);
            }
        }

		public Task<BsonValue> InsertAsync<T>(T record)
		{
            // The task gives the new id, or -1 when no collection is registered for T.
            return ExecuteWriteAsync<T, BsonValue>(c => c.Insert(record), -1);
		}
		
        public Task<int> InsertAsync<T>(IEnumerable<T> records)
		{
            return ExecuteWriteAsync<T, int>(c => c.Insert(records), 0);
		}

        public Task<int> InsertBulkAsync<T>(IEnumerable<T> records)
        {
            return ExecuteWriteAsync<T, int>(c => c.InsertBulk(records), 0);
        }

        public Task<bool> UpsertAsync<T>(T record)
		{
            return ExecuteWriteAsync<T, bool>(c => c.Upsert(record), false);
		}
		
        public Task<bool> UpdateAsync<T>(T record)
		{
            return ExecuteWriteAsync<T, bool>(c => c.Update(record), false);
		}

		public Task<bool> DeleteAsync<T>(BsonValue id)
		{
            return ExecuteWriteAsync<T, bool>(c => c.Delete(id), false);
		}

        public Task<int> DeleteManyAsync<T>(DateTime startTime, DateTime endTime)
        {
            // Time range matches against "_id" ticks, so this only works for records whose id was
            // set from a DateTime tick count. Between is inclusive, so the last tick before
            // endTime keeps the end exclusive.
            return ExecuteWriteAsync<T, int>(c => c.DeleteMany(Query.Between(RECORD_ID_FIELD, startTime.Ticks, endTime.Ticks - 1)), 0);
        }

        public Task<int> DeleteAllAsync<T>()
		{
            return ExecuteWriteAsync<T, int>(c => c.DeleteAll(), 0);
		}

        public Task<IEnumerable<T>> FindAsync<T>(DateTime startTime, DateTime endTime, int skip = 0, int limit = Int32.MaxValue)
        {
            // A commit is forced only when the range ends after the last commit began, where
            // uncommitted writes could fall. For example, a range ending an hour ago, with a
            // commit one minute ago, reads without committing.
            bool commitFirst = endTime.Ticks > Interlocked.Read(ref m_LastCommitTicks);
            return ExecuteReadAsync<T, IEnumerable<T>>(c => c.Find(Query.Between(RECORD_ID_FIELD, startTime.Ticks, endTime.Ticks - 1), skip, limit), Enumerable.Empty<T>(), commitFirst);
        }

        public Task<T> FindByIdAsync<T>(BsonValue id)
		{
            // This uses the default commitFirst of true, so every write queued before the call is
            // committed before the lookup.
            return ExecuteReadAsync<T, T>(c => c.FindById(id), default(T));
		}
		
        public Task<IEnumerable<T>> FindAllAsync<T>()
		{
            return ExecuteReadAsync<T, IEnumerable<T>>(c => c.FindAll(), Enumerable.Empty<T>());
		}

        public async Task CommitAsync()
        {
            // The commit is queued like a write, so it covers everything queued before it. LiteDB
            // keeps a transaction per thread, so BeginTrans and Commit must both run on the
            // worker.
            await this.ExecuteOnWorkerThreadAsync(() =>
            {
                Interlocked.Exchange(ref m_LastCommitTicks, DateTime.UtcNow.Ticks);
                m_Database.Commit();
                return Task.CompletedTask;
            });
        }

        private async void CommitTimerCallback(object _)
        {
            // The callback runs on a timer thread and only queues a commit.
            await this.CommitAsync();
        }

        private Task<TResult> ExecuteWriteAsync<T, TResult>(Func<ILiteCollection<T>, TResult> operation, TResult defaultValue)
        {
            if (m_Collections.TryGetValue(typeof(T).Name, out var value) && value is ILiteCollection<T> liteCollection)
            {
                return ExecuteOnWorkerThreadAsync(() =>
                {
                    // BeginTrans returns false when this thread already has an open transaction,
                    // so consecutive writes share one transaction until the next commit.
                    m_Database.BeginTrans();
                    return operation(liteCollection);
                });
            }

            // An unregistered type yields a completed task with the default, without touching the
            // queue.
            return Task.FromResult(defaultValue);
        }

        private async Task<TResult> ExecuteReadAsync<T, TResult>(Func<ILiteCollection<T>, TResult> operation, TResult defaultValue, bool commitFirst = true)
        {
            if (m_Collections.TryGetValue(typeof(T).Name, out var value) && value is ILiteCollection<T> liteCollection)
            {
                if (commitFirst)
                {
                    await this.CommitAsync();
                }

                // The read runs off the worker thread, so writes queued after the commit are not
                // ordered with it.
                return operation(liteCollection);
            }

            return defaultValue;
        }

        private Task<TResult> ExecuteOnWorkerThreadAsync<TResult>(Func<TResult> func)
        {
            // RunContinuationsAsynchronously keeps awaiting code from running inline on the worker
            // thread, where it would hold up the queue.
            var tcs = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);

            m_ActionQueue.Add(() =>
            {
                try
                {
                    // Exceptions from func reach the caller through the task and not through the
                    // worker's catch.
                    var r = func();
                    tcs.SetResult(r);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            });

            return tcs.Task;
        }

        private void DedicatedThreadWorker()
        {
            try
            {
                // The loop blocks until an action arrives. It ends normally once CompleteAdding
                // has been called and the queue is empty, and it throws OperationCanceledException
                // when cancelled.
                foreach (var action in m_ActionQueue.GetConsumingEnumerable(m_CancellationTokenSource.Token))
                {
                    try
                    {
                        action?.Invoke();
                    }
                    catch(Exception ex)
                    {
                        m_Logger.Log(TraceModule.SimpleDatabase, TraceLevel.Error, "Error executing databaseaction: "+ ex.Message);
                    }
                }

                // Writes queued after the final commit of Disconnect ran above; they are
                // committed here, before the database is disposed.
                m_Database.Commit();
            }
            catch(OperationCanceledException)
            {
            }
        }
    }
}
