/*
 * Event argument types that carry one value of type T; the cancellable form adds CancelEventArgs's
 * Cancel flag, which FtpServer reads after SessionConnecting to refuse a client.
 */
using System;
using System.ComponentModel;

namespace FtpServer
{
    public class DataCancelEventArgs<T> : CancelEventArgs
    {
        private T data;
        public T Data
        {
            get { return data; }
        }

        public DataCancelEventArgs(T data)
        {
            this.data = data;
        }
    }

    public class DataEventArgs<T> : EventArgs
    {
        private T data;
        public T Data
        {
            get { return data; }
        }

        public DataEventArgs(T data)
        {
            this.data = data;
        }
    }
}
