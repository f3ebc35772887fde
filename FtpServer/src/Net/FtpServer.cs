/*
 * Accepts TCP clients through a set of Listener objects and turns each one into a session of type
 * T. Adding a Listener to Listeners starts it and hooks its Connected event; removing or replacing
 * one stops and unhooks it. On each connection SessionConnecting may cancel and close the socket.
 * Otherwise a new T gets the base path, is tracked in a locked list, is announced by
 * SessionConnected and is started with BeginProcess. When a session raises Closed it leaves the
 * list and SessionClosed fires.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace FtpServer.Net
{
    public class FtpServer<T>
        where T : Session, IDisposable
    {
        private ServerListenerCollection listeners;
        /// <summary>
        /// Locked on itself because Listener_Connected and Session_Closed run on callback threads
        /// while Dispose may run on another.
        /// </summary>
        private List<Session> sessions = new List<Session>();
        private string m_BasePath;

        public event EventHandler<DataCancelEventArgs<TcpClient>> SessionConnecting
        {
            add { sessionConnecting += value; }
            remove { sessionConnecting -= value; }
        }
        private event EventHandler<DataCancelEventArgs<TcpClient>> sessionConnecting;

        public event EventHandler<DataEventArgs<T>> SessionConnected
        {
            add { sessionConnected += value; }
            remove { sessionConnected -= value; }
        }
        private event EventHandler<DataEventArgs<T>> sessionConnected;

        public event EventHandler<DataEventArgs<T>> SessionClosed
        {
            add { sessionClosed += value; }
            remove { sessionClosed -= value; }
        }
        private event EventHandler<DataEventArgs<T>> sessionClosed;

        protected virtual void OnSessionConnecting(DataCancelEventArgs<TcpClient> args)
        {
            if (sessionConnecting != null)
                sessionConnecting.Invoke(this, args);
        }

        protected virtual void OnSessionConnected(DataEventArgs<T> args)
        {
            if (sessionConnected != null)
                sessionConnected.Invoke(this, args);
        }

        protected virtual void OnSessionClosed(DataEventArgs<T> args)
        {
            if (sessionClosed != null)
                sessionClosed.Invoke(this, args);
        }

        public IList<Listener> Listeners
        {
            get { return listeners; }
        }

        public FtpServer(string basePath)
        {
            listeners = new ServerListenerCollection(this);
            m_BasePath = basePath;
        }

        /// <summary>
        /// Binds on every local IPv4 address; the collection's InsertItem starts the listener, so
        /// accepting begins here.
        /// </summary>
        public void Start(int port)
        {
            Listeners.Add(new Listener(IPAddress.Any, port));
        }

        private void Listener_Connected(Object sender, DataEventArgs<TcpClient> args)
        {
            var tcpClient = args.Data;
            var cea = new DataCancelEventArgs<TcpClient>(tcpClient);
            OnSessionConnecting(cea);

            // A handler set Cancel, so the socket is closed and no session is made.
            if (cea.Cancel)
            {
                tcpClient.Close();
                return;
            }

            // T needs a public parameterless constructor or this throws; the exception reaches
            // Listener's accept callback, which ignores it and keeps accepting.
            var session = Activator.CreateInstance<T>();
            session.BaseDirectory = m_BasePath;
            // Hooked and added to the list before BeginProcess, so a Closed raised by the
            // session's first read finds it there.
            session.Closed += Session_Closed;
            lock (sessions)
                sessions.Add(session);

            OnSessionConnected(new DataEventArgs<T>(session));

            session.BeginProcess(tcpClient);
        }

        private void Session_Closed(Object sender, EventArgs e)
        {
            // sender is the session that raised Closed; Session.OnClosed raises it before
            // disposing itself.
            var session = sender as T;
            lock (sessions)
                sessions.Remove(session);
            session.Closed -= Session_Closed;

            OnSessionClosed(new DataEventArgs<T>(session));
        }

        /// <summary>
        /// Stops and disposes each listener, then Clear stops them again and unhooks Connected.
        /// Sessions are copied out under the lock and disposed from the copy, so a Session_Closed
        /// that removes an entry cannot change the list being walked.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var listener in listeners)
                {
                    listener.Stop();
                    listener.Dispose();
                }
                listeners.Clear();

                Session[] open;
                lock (sessions)
                {
                    open = sessions.ToArray();
                    sessions.Clear();
                }

                foreach (var session in open)
                    session.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Keeps each listener's state in step with membership: every change calls Start or Stop on
        /// the Listener and adds or removes the server's Listener_Connected handler.
        /// </summary>
        private class ServerListenerCollection : Collection<Listener>
        {
            private FtpServer<T> server;

            public ServerListenerCollection(FtpServer<T> server)
            {
                this.server = server;
            }

            /// <summary>
            /// Each listener is stopped and unhooked before the items are dropped.
            /// </summary>
            protected override void ClearItems()
            {
                foreach (var item in this)
                    RemoveListener(item);

                base.ClearItems();
            }

            /// <summary>
            /// Start runs before the item is stored, so if Start throws the listener is not added.
            /// </summary>
            protected override void InsertItem(int index, Listener item)
            {
                AddListener(item);
                base.InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                RemoveListener(this[index]);
                base.RemoveItem(index);
            }

            protected override void SetItem(int index, Listener item)
            {
                RemoveListener(this[index]);
                AddListener(item);
                base.SetItem(index, item);
            }

            private void RemoveListener(Listener listener)
            {
                listener.Stop();
                listener.Connected -= server.Listener_Connected;
            }

            private void AddListener(Listener listener)
            {
                listener.Start();
                listener.Connected += server.Listener_Connected;
            }   
        }
    }
}
