/*
 * Bridges COM connection-point events into .NET delegate subscriptions for one source object that
 * is handed in as an IConnectionPointContainer. Each add_ method connects lazily on its first use
 * and registers a fresh sink helper with the connection point through Advise. It keeps the
 * returned cookie and the caller's delegate on that helper and stores the helper in a shared list.
 * Each remove_ method finds the first helper holding an equal delegate for that event, unadvises
 * it, and releases the connection point once the last helper is gone. All add and remove calls
 * lock on the provider instance, because they share the list and the connection point.
 */
namespace GXUIPROXYWEBLib {

    [System.Runtime.InteropServices.ComVisible(false)]
    internal sealed partial class _IGxUIProxyVBEvents_EventProvider : _IGxUIProxyVBEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Source object cast in the constructor. Init asks it for the connection point, so it must
        /// be set before any add_ method runs.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One sink helper per successful add_ call, in subscription order. It is null until Init
        /// runs and is set back to null when the last helper is removed. Remove methods treat null
        /// as "nothing subscribed".
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for the event interface, shared by every subscription. A null value
        /// here is what makes each add_ method call Init. It is set back to null after the last
        /// remove, so a later add connects again from scratch.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the event interface's connection point on the container and starts an empty
        /// helper list. Callers run it only while holding the lock and only when m_ConnectionPoint
        /// is null, so the two fields are set together.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pICP = null;
            // Interface identifier of the outgoing event interface, built from a 16-byte array;
            // the Guid(byte[]) constructor needs exactly 16 bytes. It is passed by ref because
            // FindConnectionPoint takes the IID by reference.
            System.Guid tmp = new System.Guid(new byte[] {
                        207,
                        13,
                        15,
                        3,
                        43,
                        161,
                        148,
                        69,
                        135,
                        233,
                        198,
                        252,
                        34,
                        216,
                        132,
                        202});
            // The ComTypes declaration returns void, so a failing HRESULT from the container
            // surfaces as an exception here. In that case m_ConnectionPoint stays null and the
            // list is not created.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pICP);
            m_ConnectionPoint = pICP;
            // A new list is made on every Init, which is safe only because Init runs after the
            // previous list was dropped with the last remove.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes one OnLogon handler by giving the source its own sink object, so N add calls
        /// mean N separate Advise connections on the same connection point. Adding the same
        /// delegate twice creates two helpers, and each then needs its own remove call.
        /// </summary>
        public void add_OnLogon(_IGxUIProxyVBEvents_OnLogonEventHandler handler) {
            // Locking on this serializes all add_ and remove_ methods of every event. They all
            // read and write the same connection point field and helper list.
            lock (this) {
                // The first subscription, or the first after everything was removed, connects
                // lazily. Later subscriptions reuse the existing connection point.
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                // Advise hands the helper to the COM source and returns the cookie that identifies
                // this connection. If Advise throws, the helper is never added to the list, so
                // nothing is left to unadvise.
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                // The cookie is kept on the helper because Unadvise in the remove method needs
                // exactly this value to end this one connection.
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnLogonDelegate = handler;
                // The helper is recorded only after Advise succeeded, so every entry in the list
                // has a live cookie.
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes at most one OnLogon subscription: the first helper, in add order, whose OnLogon
        /// delegate equals the argument. A handler that was never added, or a call made when
        /// nothing is subscribed, does nothing.
        /// </summary>
        public void remove_OnLogon(_IGxUIProxyVBEvents_OnLogonEventHandler handler) {
            lock (this) {
                // A null list means no subscription exists, either before the first add or after
                // the last remove, so there is nothing to undo.
                if ((this.m_aEventSinkHelpers != null)) {
                    // The count is read once before the loop. This is fine because the loop breaks
                    // right after its only RemoveAt, so it never reads past the shortened list.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers created for other events have a null OnLogon delegate and are
                        // skipped. Delegate Equals compares target and method, so an equivalent
                        // delegate built anew still matches.
                        if (((sinkHelper.m_OnLogonDelegate != null) 
                                    && sinkHelper.m_OnLogonDelegate.Equals(handler))) {
                            // The entry is taken out of the list before Unadvise. If Unadvise
                            // throws, the helper is already gone from the list and will not be
                            // found again.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // helperCount is the size before RemoveAt, so 1 means the list is now
                            // empty. Example: with helpers [Logon, Error], removing Logon sees
                            // helperCount 2 and keeps the connection. A later removal of Error
                            // sees helperCount 1 and runs this teardown.
                            if ((helperCount == 1)) {
                                // Releases this runtime wrapper's reference to the connection
                                // point. Both fields are then nulled, so the next add_ call runs
                                // Init and gets a fresh connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Only the first match is removed. For a delegate added twice, a
                            // second remove call is needed to drop the second helper.
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an OnLogoff handler the same way as add_OnLogon: Init runs lazily, a new
        /// helper is advised, its cookie is stored, only m_OnLogoffDelegate is set on it, and the
        /// helper is appended to the shared list.
        /// </summary>
        public void add_OnLogoff(_IGxUIProxyVBEvents_OnLogoffEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnLogoffDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Searches the shared list for the first helper whose OnLogoff delegate equals the
        /// handler. It unadvises that helper's cookie and tears down the connection point when that
        /// helper was the last one of any event.
        /// </summary>
        public void remove_OnLogoff(_IGxUIProxyVBEvents_OnLogoffEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnLogoffDelegate != null) 
                                    && sinkHelper.m_OnLogoffDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Registers an OnError handler on its own advised helper. Because the list is shared, this
        /// helper also counts toward keeping the connection point alive for every other event.
        /// </summary>
        public void add_OnError(_IGxUIProxyVBEvents_OnErrorEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Undoes one add_OnError call. The teardown check counts helpers of all events, so
        /// removing the last error handler keeps the connection while handlers of other events
        /// remain.
        /// </summary>
        public void remove_OnError(_IGxUIProxyVBEvents_OnErrorEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnErrorDelegate != null) 
                                    && sinkHelper.m_OnErrorDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnStartRecording subscription. If no connection point exists yet, Init runs
        /// first under the same lock, so two threads cannot both connect.
        /// </summary>
        public void add_OnStartRecording(_IGxUIProxyVBEvents_OnStartRecordingEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnStartRecordingDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Drops the first matching OnStartRecording helper. A list that is null because nothing is
        /// subscribed returns at once without touching m_ConnectionPoint.
        /// </summary>
        public void remove_OnStartRecording(_IGxUIProxyVBEvents_OnStartRecordingEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnStartRecordingDelegate != null) 
                                    && sinkHelper.m_OnStartRecordingDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnStopRecording subscription. The cookie from Advise is stored before the helper
        /// joins the list, so the remove method can always end this exact connection.
        /// </summary>
        public void add_OnStopRecording(_IGxUIProxyVBEvents_OnStopRecordingEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnStopRecordingDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one OnStopRecording subscription by delegate equality. Helpers of other events
        /// are skipped because their OnStopRecording field is null.
        /// </summary>
        public void remove_OnStopRecording(_IGxUIProxyVBEvents_OnStopRecordingEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnStopRecordingDelegate != null) 
                                    && sinkHelper.m_OnStopRecordingDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an OnEvent handler: it connects lazily, advises a new helper, stores the
        /// cookie and delegate, and appends the helper to the shared list.
        /// </summary>
        public void add_OnEvent(_IGxUIProxyVBEvents_OnEventEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Finds the first helper carrying an equal OnEvent delegate, takes it out of the list,
        /// unadvises its cookie, and releases the connection point if the list held only that
        /// helper.
        /// </summary>
        public void remove_OnEvent(_IGxUIProxyVBEvents_OnEventEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnEventDelegate != null) 
                                    && sinkHelper.m_OnEventDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnModify subscription through its own Advise connection, so each registered
        /// modify handler has a separate cookie.
        /// </summary>
        public void add_OnModify(_IGxUIProxyVBEvents_OnModifyEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnModifyDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Reverses a single add_OnModify call. When the same handler was added twice, the helper
        /// added earlier is the one removed.
        /// </summary>
        public void remove_OnModify(_IGxUIProxyVBEvents_OnModifyEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnModifyDelegate != null) 
                                    && sinkHelper.m_OnModifyDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Registers an OnAddEntity handler. Only m_OnAddEntityDelegate is set on the new helper,
        /// which is how the remove methods tell its event apart from the others.
        /// </summary>
        public void add_OnAddEntity(_IGxUIProxyVBEvents_OnAddEntityEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnAddEntityDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the first OnAddEntity helper whose delegate equals the argument. If it was the
        /// only helper left, the connection point is released and both shared fields are set to
        /// null.
        /// </summary>
        public void remove_OnAddEntity(_IGxUIProxyVBEvents_OnAddEntityEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnAddEntityDelegate != null) 
                                    && sinkHelper.m_OnAddEntityDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnRemoveEntity subscription. After a full teardown, this call sees a null
        /// connection point and runs Init again before advising.
        /// </summary>
        public void add_OnRemoveEntity(_IGxUIProxyVBEvents_OnRemoveEntityEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnRemoveEntityDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one OnRemoveEntity subscription. The loop stops at the first match, so the count
        /// read at the start stays a safe upper bound.
        /// </summary>
        public void remove_OnRemoveEntity(_IGxUIProxyVBEvents_OnRemoveEntityEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnRemoveEntityDelegate != null) 
                                    && sinkHelper.m_OnRemoveEntityDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Registers an OnFOSTryConnect handler on a freshly advised helper. The helper is appended
        /// to the list, which keeps subscriptions in add order.
        /// </summary>
        public void add_OnFOSTryConnect(_IGxUIProxyVBEvents_OnFOSTryConnectEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnFOSTryConnectDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Drops the earliest matching OnFOSTryConnect helper, unadvises it with its stored cookie,
        /// and releases the connection point when none remain.
        /// </summary>
        public void remove_OnFOSTryConnect(_IGxUIProxyVBEvents_OnFOSTryConnectEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnFOSTryConnectDelegate != null) 
                                    && sinkHelper.m_OnFOSTryConnectDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnFOSStatusConnect subscription, connecting first if needed. The lock makes the
        /// null check, Init and Advise a single step with respect to other subscribers.
        /// </summary>
        public void add_OnFOSStatusConnect(_IGxUIProxyVBEvents_OnFOSStatusConnectEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnFOSStatusConnectDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one OnFOSStatusConnect subscription. It does nothing if the list is null or no
        /// helper holds an equal delegate.
        /// </summary>
        public void remove_OnFOSStatusConnect(_IGxUIProxyVBEvents_OnFOSStatusConnectEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnFOSStatusConnectDelegate != null) 
                                    && sinkHelper.m_OnFOSStatusConnectDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an OnFOSCancelConnect handler with its own Advise cookie stored on a new
        /// helper.
        /// </summary>
        public void add_OnFOSCancelConnect(_IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnFOSCancelConnectDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the first helper with an equal OnFOSCancelConnect delegate. The last removal of
        /// any event releases the shared connection point.
        /// </summary>
        public void remove_OnFOSCancelConnect(_IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnFOSCancelConnectDelegate != null) 
                                    && sinkHelper.m_OnFOSCancelConnectDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnFederationLogon subscription. As in every add_ method, an exception from Init
        /// or Advise leaves the helper list unchanged.
        /// </summary>
        public void add_OnFederationLogon(_IGxUIProxyVBEvents_OnFederationLogonEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnFederationLogonDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one OnFederationLogon subscription, unadvising before the possible release so
        /// the cookie is still valid on the connection point.
        /// </summary>
        public void remove_OnFederationLogon(_IGxUIProxyVBEvents_OnFederationLogonEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnFederationLogonDelegate != null) 
                                    && sinkHelper.m_OnFederationLogonDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Registers an OnAlarmStatus handler. Its helper's m_OnAlarmStatusDelegate is the field
        /// the matching remove method compares.
        /// </summary>
        public void add_OnAlarmStatus(_IGxUIProxyVBEvents_OnAlarmStatusEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnAlarmStatusDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the first OnAlarmStatus helper with an equal delegate. Helpers added by
        /// add_OnAlarmStatusEx or add_OnAlarmStatusEx2 set different fields and never match here.
        /// </summary>
        public void remove_OnAlarmStatus(_IGxUIProxyVBEvents_OnAlarmStatusEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnAlarmStatusDelegate != null) 
                                    && sinkHelper.m_OnAlarmStatusDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnFederationLogoff subscription through a new advised helper appended to the
        /// shared list.
        /// </summary>
        public void add_OnFederationLogoff(_IGxUIProxyVBEvents_OnFederationLogoffEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnFederationLogoffDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Reverses one add_OnFederationLogoff call. It tears down the connection point only when
        /// the list held exactly one helper before the removal.
        /// </summary>
        public void remove_OnFederationLogoff(_IGxUIProxyVBEvents_OnFederationLogoffEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnFederationLogoffDelegate != null) 
                                    && sinkHelper.m_OnFederationLogoffDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Registers an OnDataFromPTZ handler, running Init first when no connection point is held.
        /// </summary>
        public void add_OnDataFromPTZ(_IGxUIProxyVBEvents_OnDataFromPTZEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnDataFromPTZDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Drops one OnDataFromPTZ subscription matched by delegate equality. Calling it again for
        /// the same handler removes the next duplicate, if there is one.
        /// </summary>
        public void remove_OnDataFromPTZ(_IGxUIProxyVBEvents_OnDataFromPTZEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnDataFromPTZDelegate != null) 
                                    && sinkHelper.m_OnDataFromPTZDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnAlarmStatusEx subscription. It is kept separate from OnAlarmStatus by the
        /// helper field it sets.
        /// </summary>
        public void add_OnAlarmStatusEx(_IGxUIProxyVBEvents_OnAlarmStatusExEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnAlarmStatusExDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the first helper whose OnAlarmStatusEx delegate equals the handler, then
        /// unadvises it and releases the connection point if it was the last helper.
        /// </summary>
        public void remove_OnAlarmStatusEx(_IGxUIProxyVBEvents_OnAlarmStatusExEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnAlarmStatusExDelegate != null) 
                                    && sinkHelper.m_OnAlarmStatusExDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an OnGetPtzPosition handler with its own cookie on a newly advised helper.
        /// </summary>
        public void add_OnGetPtzPosition(_IGxUIProxyVBEvents_OnGetPtzPositionEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnGetPtzPositionDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one OnGetPtzPosition subscription. With no subscriptions at all, the null list
        /// check returns without work.
        /// </summary>
        public void remove_OnGetPtzPosition(_IGxUIProxyVBEvents_OnGetPtzPositionEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnGetPtzPositionDelegate != null) 
                                    && sinkHelper.m_OnGetPtzPositionDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnSendStatus subscription, connecting lazily under the shared lock.
        /// </summary>
        public void add_OnSendStatus(_IGxUIProxyVBEvents_OnSendStatusEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnSendStatusDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Undoes one OnSendStatus subscription: list removal, then Unadvise, then, for the last
        /// helper, release and reset of both shared fields.
        /// </summary>
        public void remove_OnSendStatus(_IGxUIProxyVBEvents_OnSendStatusEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnSendStatusDelegate != null) 
                                    && sinkHelper.m_OnSendStatusDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Registers an OnArchiverDiskGroupStats handler on a new advised helper stored in the
        /// shared list.
        /// </summary>
        public void add_OnArchiverDiskGroupStats(_IGxUIProxyVBEvents_OnArchiverDiskGroupStatsEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnArchiverDiskGroupStatsDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the first OnArchiverDiskGroupStats helper with an equal delegate. Helpers for
        /// the Ex variant set a different field and are skipped.
        /// </summary>
        public void remove_OnArchiverDiskGroupStats(_IGxUIProxyVBEvents_OnArchiverDiskGroupStatsEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnArchiverDiskGroupStatsDelegate != null) 
                                    && sinkHelper.m_OnArchiverDiskGroupStatsDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnAlarmStatusEx2 subscription with its own Advise connection and cookie.
        /// </summary>
        public void add_OnAlarmStatusEx2(_IGxUIProxyVBEvents_OnAlarmStatusEx2EventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnAlarmStatusEx2Delegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one OnAlarmStatusEx2 subscription, releasing the connection point if it was the
        /// last helper of any event.
        /// </summary>
        public void remove_OnAlarmStatusEx2(_IGxUIProxyVBEvents_OnAlarmStatusEx2EventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnAlarmStatusEx2Delegate != null) 
                                    && sinkHelper.m_OnAlarmStatusEx2Delegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an OnGetMonitorPattern handler, running Init first when the connection point
        /// was never set or was released.
        /// </summary>
        public void add_OnGetMonitorPattern(_IGxUIProxyVBEvents_OnGetMonitorPatternEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnGetMonitorPatternDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Drops the earliest matching OnGetMonitorPattern helper and unadvises its stored cookie.
        /// </summary>
        public void remove_OnGetMonitorPattern(_IGxUIProxyVBEvents_OnGetMonitorPatternEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnGetMonitorPatternDelegate != null) 
                                    && sinkHelper.m_OnGetMonitorPatternDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnGetMonitorContent subscription through a fresh helper appended in add order.
        /// </summary>
        public void add_OnGetMonitorContent(_IGxUIProxyVBEvents_OnGetMonitorContentEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnGetMonitorContentDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one OnGetMonitorContent subscription. A handler that was never added leaves the
        /// list and the connection unchanged.
        /// </summary>
        public void remove_OnGetMonitorContent(_IGxUIProxyVBEvents_OnGetMonitorContentEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnGetMonitorContentDelegate != null) 
                                    && sinkHelper.m_OnGetMonitorContentDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Registers an OnUserInactive handler, with Advise giving the helper its own cookie.
        /// </summary>
        public void add_OnUserInactive(_IGxUIProxyVBEvents_OnUserInactiveEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnUserInactiveDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the first helper whose OnUserInactive delegate equals the handler. Emptying the
        /// list this way releases the connection point.
        /// </summary>
        public void remove_OnUserInactive(_IGxUIProxyVBEvents_OnUserInactiveEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnUserInactiveDelegate != null) 
                                    && sinkHelper.m_OnUserInactiveDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnGetLastManualBackupTime subscription, connecting lazily if no connection point
        /// is held.
        /// </summary>
        public void add_OnGetLastManualBackupTime(_IGxUIProxyVBEvents_OnGetLastManualBackupTimeEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnGetLastManualBackupTimeDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one OnGetLastManualBackupTime subscription by delegate equality, stopping at the
        /// first match.
        /// </summary>
        public void remove_OnGetLastManualBackupTime(_IGxUIProxyVBEvents_OnGetLastManualBackupTimeEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnGetLastManualBackupTimeDelegate != null) 
                                    && sinkHelper.m_OnGetLastManualBackupTimeDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes an OnArchiverDiskGroupStatsEx handler on its own advised helper.
        /// </summary>
        public void add_OnArchiverDiskGroupStatsEx(_IGxUIProxyVBEvents_OnArchiverDiskGroupStatsExEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnArchiverDiskGroupStatsExDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the first matching OnArchiverDiskGroupStatsEx helper and, if no helpers remain,
        /// releases the connection point and clears both shared fields.
        /// </summary>
        public void remove_OnArchiverDiskGroupStatsEx(_IGxUIProxyVBEvents_OnArchiverDiskGroupStatsExEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnArchiverDiskGroupStatsExDelegate != null) 
                                    && sinkHelper.m_OnArchiverDiskGroupStatsExDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an OnInterModuleXmlCommand subscription, following the same lazy connect, Advise,
        /// store cookie and append order as the other add_ methods.
        /// </summary>
        public void add_OnInterModuleXmlCommand(_IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    Init();
                }
                _IGxUIProxyVBEvents_SinkHelper _SinkHelper = new _IGxUIProxyVBEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                _SinkHelper.m_dwCookie = cookie;
                _SinkHelper.m_OnInterModuleXmlCommandDelegate = handler;
                this.m_aEventSinkHelpers.Add(_SinkHelper);
            }
        }
        
        /// <summary>
        /// Removes one OnInterModuleXmlCommand subscription. As in every remove_ method, the shared
        /// teardown runs only when this helper was the sole entry in the list.
        /// </summary>
        public void remove_OnInterModuleXmlCommand(_IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    while ((index < helperCount)) {
                        _IGxUIProxyVBEvents_SinkHelper sinkHelper = ((_IGxUIProxyVBEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnInterModuleXmlCommandDelegate != null) 
                                    && sinkHelper.m_OnInterModuleXmlCommandDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((helperCount == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Only stores the container, so creating the provider does no COM work. The cast throws
        /// InvalidCastException if the object does not implement IConnectionPointContainer, and the
        /// connection point is looked up only on the first add_ call.
        /// </summary>
        public _IGxUIProxyVBEvents_EventProvider(object container) {
            m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        #region IDisposable Support
        public void Dispose()
        {
            // Runs the Finalize method directly, then calls GC.SuppressFinalize so the runtime
            // does not finalize this object again afterwards.
            Finalize();
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
