/*
 * Keeps one process-wide SimpleObjectPool of CommandBuffers, and the factory handed to the pool
 * builds each buffer with 280 bytes. GetInstance creates the instance under a lock on the first
 * call, so concurrent first calls still share one pool. BufferPool is a public field that callers
 * draw from directly.
 */
using Ion.Framework.Helpers;

namespace Ion.Services.Ports.Common
{
    public class CommandBufferPool
    {
        private static CommandBufferPool s_Instance = null;
        private static object s_LockObject = new object();

        public SimpleObjectPool<CommandBuffer> BufferPool;
        private CommandBufferPool()
        {
            BufferPool = new SimpleObjectPool<CommandBuffer>(() =>
                {
                    return new CommandBuffer(280);
                }
            );
        }

        public static CommandBufferPool GetInstance()
        {
            lock (s_LockObject)
            {
                if (s_Instance == null)
                {
                    s_Instance = new CommandBufferPool();
                }
            }

            return s_Instance;
        }
    }
}
