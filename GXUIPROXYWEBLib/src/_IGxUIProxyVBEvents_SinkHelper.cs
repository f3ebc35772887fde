/*
 * Forwards calls made on the _IGxUIProxyVBEvents interface to delegates that a .NET consumer
 * stores in this sink's public fields, pairing one delegate field with each interface method. The
 * internal constructor clears every field and sets m_dwCookie to 0, and nothing in the class ever
 * assigns a handler, so any handler must come from outside code. When an interface method runs, it
 * checks its own field and, if a delegate is set, passes its arguments through unchanged;
 * otherwise the call returns doing nothing. No method reads or writes another method's field, so
 * handlers can be attached independently and in any order.
 */
namespace GXUIPROXYWEBLib {

using System;
using System.Runtime.InteropServices;

/// <summary>
///Custom IL type for the source interface aspect "All Events"
/// </summary>
[System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
public  sealed class _IGxUIProxyVBEvents_SinkHelper : _IGxUIProxyVBEvents
{
    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnLogonEventHandler for event OnLogon
    /// </summary>
    public _IGxUIProxyVBEvents_OnLogonEventHandler m_OnLogonDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnLogoffEventHandler for event OnLogoff
    /// </summary>
    public _IGxUIProxyVBEvents_OnLogoffEventHandler m_OnLogoffDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnErrorEventHandler for event OnError
    /// </summary>
    public _IGxUIProxyVBEvents_OnErrorEventHandler m_OnErrorDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnStartRecordingEventHandler for event OnStartRecording
    /// </summary>
    public _IGxUIProxyVBEvents_OnStartRecordingEventHandler m_OnStartRecordingDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnStopRecordingEventHandler for event OnStopRecording
    /// </summary>
    public _IGxUIProxyVBEvents_OnStopRecordingEventHandler m_OnStopRecordingDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnEventEventHandler for event OnEvent
    /// </summary>
    public _IGxUIProxyVBEvents_OnEventEventHandler m_OnEventDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnModifyEventHandler for event OnModify
    /// </summary>
    public _IGxUIProxyVBEvents_OnModifyEventHandler m_OnModifyDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnAddEntityEventHandler for event OnAddEntity
    /// </summary>
    public _IGxUIProxyVBEvents_OnAddEntityEventHandler m_OnAddEntityDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnRemoveEntityEventHandler for event OnRemoveEntity
    /// </summary>
    public _IGxUIProxyVBEvents_OnRemoveEntityEventHandler m_OnRemoveEntityDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnFOSTryConnectEventHandler for event OnFOSTryConnect
    /// </summary>
    public _IGxUIProxyVBEvents_OnFOSTryConnectEventHandler m_OnFOSTryConnectDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnFOSStatusConnectEventHandler for event OnFOSStatusConnect
    /// </summary>
    public _IGxUIProxyVBEvents_OnFOSStatusConnectEventHandler m_OnFOSStatusConnectDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler for event OnFOSCancelConnect
    /// </summary>
    public _IGxUIProxyVBEvents_OnFOSCancelConnectEventHandler m_OnFOSCancelConnectDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnFederationLogonEventHandler for event OnFederationLogon
    /// </summary>
    public _IGxUIProxyVBEvents_OnFederationLogonEventHandler m_OnFederationLogonDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnAlarmStatusEventHandler for event OnAlarmStatus
    /// </summary>
    public _IGxUIProxyVBEvents_OnAlarmStatusEventHandler m_OnAlarmStatusDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnFederationLogoffEventHandler for event OnFederationLogoff
    /// </summary>
    public _IGxUIProxyVBEvents_OnFederationLogoffEventHandler m_OnFederationLogoffDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnDataFromPTZEventHandler for event OnDataFromPTZ
    /// </summary>
    public _IGxUIProxyVBEvents_OnDataFromPTZEventHandler m_OnDataFromPTZDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnAlarmStatusExEventHandler for event OnAlarmStatusEx
    /// </summary>
    public _IGxUIProxyVBEvents_OnAlarmStatusExEventHandler m_OnAlarmStatusExDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnGetPtzPositionEventHandler for event OnGetPtzPosition
    /// </summary>
    public _IGxUIProxyVBEvents_OnGetPtzPositionEventHandler m_OnGetPtzPositionDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnSendStatusEventHandler for event OnSendStatus
    /// </summary>
    public _IGxUIProxyVBEvents_OnSendStatusEventHandler m_OnSendStatusDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsEventHandler for event OnArchiverDiskGroupStats
    /// </summary>
    public _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsEventHandler
        m_OnArchiverDiskGroupStatsDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnAlarmStatusEx2EventHandler for event OnAlarmStatusEx2
    /// </summary>
    public _IGxUIProxyVBEvents_OnAlarmStatusEx2EventHandler m_OnAlarmStatusEx2Delegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnGetMonitorPatternEventHandler for event OnGetMonitorPattern
    /// </summary>
    public _IGxUIProxyVBEvents_OnGetMonitorPatternEventHandler m_OnGetMonitorPatternDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnGetMonitorContentEventHandler for event OnGetMonitorContent
    /// </summary>
    public _IGxUIProxyVBEvents_OnGetMonitorContentEventHandler m_OnGetMonitorContentDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnUserInactiveEventHandler for event OnUserInactive
    /// </summary>
    public _IGxUIProxyVBEvents_OnUserInactiveEventHandler m_OnUserInactiveDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnGetLastManualBackupTimeEventHandler for event OnGetLastManualBackupTime
    /// </summary>
    public _IGxUIProxyVBEvents_OnGetLastManualBackupTimeEventHandler
        m_OnGetLastManualBackupTimeDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsExEventHandler for event OnArchiverDiskGroupStatsEx
    /// </summary>
    public _IGxUIProxyVBEvents_OnArchiverDiskGroupStatsExEventHandler
        m_OnArchiverDiskGroupStatsExDelegate;

    /// <summary>
    ///Delegate _IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler for event OnInterModuleXmlCommand
    /// </summary>
    public _IGxUIProxyVBEvents_OnInterModuleXmlCommandEventHandler m_OnInterModuleXmlCommandDelegate;

    /// <summary>
    ///Event Sink Helper constructor
    /// </summary>
    internal _IGxUIProxyVBEvents_SinkHelper()
    {
        // m_dwCookie starts at 0, and no method in this class reads or changes it afterwards, so
        // any other value must come from code outside the class; since the constructor is
        // internal, only code in this assembly can create the sink at all.
        this.m_dwCookie = 0;
        // Clearing each of the 27 handler fields means a new sink forwards nothing, because every
        // event method finds null and returns. Assigning a field later replaces any earlier
        // handler, while combining delegates with += keeps both, and they then run in the order
        // they were combined.
        this.m_OnLogonDelegate = null;
        this.m_OnLogoffDelegate = null;
        this.m_OnErrorDelegate = null;
        this.m_OnStartRecordingDelegate = null;
        this.m_OnStopRecordingDelegate = null;
        this.m_OnEventDelegate = null;
        this.m_OnModifyDelegate = null;
        this.m_OnAddEntityDelegate = null;
        this.m_OnRemoveEntityDelegate = null;
        this.m_OnFOSTryConnectDelegate = null;
        this.m_OnFOSStatusConnectDelegate = null;
        this.m_OnFOSCancelConnectDelegate = null;
        this.m_OnFederationLogonDelegate = null;
        this.m_OnAlarmStatusDelegate = null;
        this.m_OnFederationLogoffDelegate = null;
        this.m_OnDataFromPTZDelegate = null;
        this.m_OnAlarmStatusExDelegate = null;
        this.m_OnGetPtzPositionDelegate = null;
        this.m_OnSendStatusDelegate = null;
        this.m_OnArchiverDiskGroupStatsDelegate = null;
        this.m_OnAlarmStatusEx2Delegate = null;
        this.m_OnGetMonitorPatternDelegate = null;
        this.m_OnGetMonitorContentDelegate = null;
        this.m_OnUserInactiveDelegate = null;
        this.m_OnGetLastManualBackupTimeDelegate = null;
        this.m_OnArchiverDiskGroupStatsExDelegate = null;
        this.m_OnInterModuleXmlCommandDelegate = null;
    }

    /// <summary>
    /// A public int with no logic attached; being a field rather than a property, it can be read
    /// and assigned by outside code with no checks.
    /// </summary>
    public int m_dwCookie;

    #region _IGxUIProxyVBEvents Members

    #region OnLogon

    /// <summary>
    ///OnLogon
    /// </summary>
    public void OnLogon()
    {
        // The field is tested first because invoking a null delegate throws
        // NullReferenceException; with no handler assigned, a logon notification is dropped and
        // the call returns normally.
        if ((this.m_OnLogonDelegate != null))
        {
            this.m_OnLogonDelegate();
        }
    }

    #endregion

    #region OnLogoff

    /// <summary>
    ///OnLogoff
    /// </summary>
    public void OnLogoff()
    {
        // Like OnLogon this carries no data; the handler runs synchronously on the thread that
        // made the call, and this method returns only after it finishes.
        if ((this.m_OnLogoffDelegate != null))
        {
            this.m_OnLogoffDelegate();
        }
    }

    #endregion

    #region OnError

    /// <summary>
    ///OnError
    /// </summary>
    public void OnError(int lErrCode, string bstrErrMsg)
    {
        // Neither the code nor the message is checked here, so whatever the caller sends,
        // including a null string, reaches the handler as is.
        if ((this.m_OnErrorDelegate != null))
        {
            this.m_OnErrorDelegate(lErrCode, bstrErrMsg);
        }
    }

    #endregion

    #region OnStartRecording

    /// <summary>
    ///OnStartRecording
    /// </summary>
    public void OnStartRecording(string cameraId)
    {
        // The camera identifier is forwarded untouched; this sink keeps no record of which cameras
        // are recording, so any such state lives with the handler.
        if ((this.m_OnStartRecordingDelegate != null))
        {
            this.m_OnStartRecordingDelegate(cameraId);
        }
    }

    #endregion

    #region OnStopRecording

    /// <summary>
    ///OnStopRecording
    /// </summary>
    public void OnStopRecording(string cameraId)
    {
        // Uses its own field, separate from OnStartRecording, so a consumer may handle stops
        // without handling starts, and vice versa.
        if ((this.m_OnStopRecordingDelegate != null))
        {
            this.m_OnStopRecordingDelegate(cameraId);
        }
    }

    #endregion

    #region OnEvent

    /// <summary>
    ///OnEvent
    /// </summary>
    public void OnEvent(int lCommand, string bstrHost, int lHostPort, string bstrSenderGUID, int lParam)
    {
        // All five arguments keep their order and types when passed on: command and port as int,
        // host and sender GUID as strings, and lParam as a plain int.
        if ((this.m_OnEventDelegate != null))
        {
            this.m_OnEventDelegate(lCommand, bstrHost, lHostPort, bstrSenderGUID, lParam);
        }
    }

    #endregion

    #region OnModify

    /// <summary>
    ///OnModify
    /// </summary>
    public void OnModify(string bstrGUID, int lObjType)
    {
        // lObjType is an int, not an enum, so no range is enforced here; any value the caller
        // sends, even a negative one, reaches the handler.
        if ((this.m_OnModifyDelegate != null))
        {
            this.m_OnModifyDelegate(bstrGUID, lObjType);
        }
    }

    #endregion

    #region OnAddEntity

    /// <summary>
    ///OnAddEntity
    /// </summary>
    public void OnAddEntity(object pEntity)
    {
        // pEntity is forwarded as object with no cast or type test, so the handler must know and
        // check the runtime type it receives.
        if ((this.m_OnAddEntityDelegate != null))
        {
            this.m_OnAddEntityDelegate(pEntity);
        }
    }

    #endregion

    #region OnRemoveEntity

    /// <summary>
    ///OnRemoveEntity
    /// </summary>
    public void OnRemoveEntity(string bstrGuid, int nType, string bstrSubType)
    {
        // The three values reach the handler in declared order: GUID string, numeric type, then
        // subtype string, with none of them checked.
        if ((this.m_OnRemoveEntityDelegate != null))
        {
            this.m_OnRemoveEntityDelegate(bstrGuid, nType, bstrSubType);
        }
    }

    #endregion

    #region OnFOSTryConnect

    /// <summary>
    ///OnFOSTryConnect
    /// </summary>
    public void OnFOSTryConnect(string serverName, int serverPort)
    {
        // serverPort is a signed int forwarded without range checking, so a value outside 0 to
        // 65535 is not rejected at this layer.
        if ((this.m_OnFOSTryConnectDelegate != null))
        {
            this.m_OnFOSTryConnectDelegate(serverName, serverPort);
        }
    }

    #endregion

    #region OnFOSStatusConnect

    /// <summary>
    ///OnFOSStatusConnect
    /// </summary>
    public void OnFOSStatusConnect(string serverName, int serverPort)
    {
        // Same shape as OnFOSTryConnect but bound to a separate field; assigning a handler to one
        // of the two does not route calls of the other.
        if ((this.m_OnFOSStatusConnectDelegate != null))
        {
            this.m_OnFOSStatusConnectDelegate(serverName, serverPort);
        }
    }

    #endregion

    #region OnFOSCancelConnect

    /// <summary>
    ///OnFOSCancelConnect
    /// </summary>
    public void OnFOSCancelConnect(bool result)
    {
        // Only the bool result is forwarded; unlike the two connect events, no server name or port
        // comes with it.
        if ((this.m_OnFOSCancelConnectDelegate != null))
        {
            this.m_OnFOSCancelConnectDelegate(result);
        }
    }

    #endregion

    #region OnFederationLogon

    /// <summary>
    ///OnFederationLogon
    /// </summary>
    public void OnFederationLogon()
    {
        // A parameterless notification; if the handler throws, the exception leaves this method
        // and returns to the caller, since nothing here catches it.
        if ((this.m_OnFederationLogonDelegate != null))
        {
            this.m_OnFederationLogonDelegate();
        }
    }

    #endregion

    #region OnAlarmStatus

    /// <summary>
    ///OnAlarmStatus
    /// </summary>
    public void OnAlarmStatus(string cameraId, int eventSource, string sourceName, eGxAlarmStatus stat, int priority,
                              System.DateTime dtUTCStateChangeTs)
    {
        // stat is passed without validation, so a numeric value that has no named member of
        // eGxAlarmStatus still reaches the handler; the DateTime is passed as received, with no
        // conversion of its kind or zone.
        if ((this.m_OnAlarmStatusDelegate != null))
        {
            this.m_OnAlarmStatusDelegate(cameraId, eventSource, sourceName, stat, priority,
                                                            dtUTCStateChangeTs);
        }
    }

    #endregion

    #region OnFederationLogoff

    /// <summary>
    ///OnFederationLogoff
    /// </summary>
    public void OnFederationLogoff()
    {
        // Linked to OnFederationLogon only by name; each has its own field, and nothing here
        // checks that a logoff follows a logon.
        if ((this.m_OnFederationLogoffDelegate != null))
        {
            this.m_OnFederationLogoffDelegate();
        }
    }

    #endregion

    #region OnDataFromPTZ

    /// <summary>
    ///OnDataFromPTZ
    /// </summary>
    public void OnDataFromPTZ(string strDetectorCameraID, string strData)
    {
        // strData goes to the handler as an opaque string; no parsing, trimming or null check
        // happens here.
        if ((this.m_OnDataFromPTZDelegate != null))
        {
            this.m_OnDataFromPTZDelegate(strDetectorCameraID, strData);
        }
    }

    #endregion

    #region OnAlarmStatusEx

    /// <summary>
    ///OnAlarmStatusEx
    /// </summary>
    public void OnAlarmStatusEx(string cameraId, int eventSource, string sourceName, eGxAlarmStatus stat, int priority,
                                System.DateTime dtUTCStateChangeTs, eGxAlarmAckType ackType, int ackEventSource)
    {
        // Takes the six OnAlarmStatus arguments plus ackType and ackEventSource, yet uses its own
        // field, so a handler set on OnAlarmStatus does not receive these calls.
        if ((this.m_OnAlarmStatusExDelegate != null))
        {
            this.m_OnAlarmStatusExDelegate(cameraId, eventSource, sourceName, stat, priority,
                                                              dtUTCStateChangeTs, ackType, ackEventSource);
        }
    }

    #endregion

    #region OnGetPtzPosition

    /// <summary>
    ///OnGetPtzPosition
    /// </summary>
    public void OnGetPtzPosition(string cameraId, float Pan, float Tilt, float Zoom, int eventSource)
    {
        // Pan, Tilt and Zoom are floats forwarded as is; NaN or infinite values are not filtered,
        // and no unit or range is applied here.
        if ((this.m_OnGetPtzPositionDelegate != null))
        {
            this.m_OnGetPtzPositionDelegate(cameraId, Pan, Tilt, Zoom, eventSource);
        }
    }

    #endregion

    #region OnSendStatus

    /// <summary>
    ///OnSendStatus
    /// </summary>
    public void OnSendStatus(int iSendId, string strData)
    {
        // iSendId and strData are passed straight through; the sink keeps no mapping of send IDs
        // to earlier requests.
        if ((this.m_OnSendStatusDelegate != null))
        {
            this.m_OnSendStatusDelegate(iSendId, strData);
        }
    }

    #endregion

    #region OnArchiverDiskGroupStats

    /// <summary>
    ///OnArchiverDiskGroupStats
    /// </summary>
    public void OnArchiverDiskGroupStats(string serverId, object pStats)
    {
        // pStats stays typed as object, unlike OnArchiverDiskGroupStatsEx, which receives its
        // statistics as a string.
        if ((this.m_OnArchiverDiskGroupStatsDelegate != null))
        {
            this.m_OnArchiverDiskGroupStatsDelegate(serverId, pStats);
        }
    }

    #endregion

    #region OnAlarmStatusEx2

    /// <summary>
    ///OnAlarmStatusEx2
    /// </summary>
    public void OnAlarmStatusEx2(string cameraId, int eventSource, string sourceName, eGxAlarmStatus stat, int priority,
                                 System.DateTime dtUTCStateChangeTs, eGxAlarmAckType ackType, int ackEventSource,
                                 string Owners, string Notes)
    {
        // Extends the OnAlarmStatusEx argument list with the Owners and Notes strings; all ten
        // values are forwarded in declared order to a field of its own.
        if ((this.m_OnAlarmStatusEx2Delegate != null))
        {
            this.m_OnAlarmStatusEx2Delegate(cameraId, eventSource, sourceName, stat, priority,
                                                               dtUTCStateChangeTs, ackType, ackEventSource, Owners,
                                                               Notes);
        }
    }

    #endregion

    #region OnGetMonitorPattern

    /// <summary>
    ///OnGetMonitorPattern
    /// </summary>
    public void OnGetMonitorPattern(object pMonitors)
    {
        // pMonitors is forwarded as object with no cast, leaving its runtime type and contents for
        // the handler to interpret.
        if ((this.m_OnGetMonitorPatternDelegate != null))
        {
            this.m_OnGetMonitorPatternDelegate(pMonitors);
        }
    }

    #endregion

    #region OnGetMonitorContent

    /// <summary>
    ///OnGetMonitorContent
    /// </summary>
    public void OnGetMonitorContent(object pMonitors)
    {
        // Same signature as OnGetMonitorPattern but routed to a separate field, so each event
        // needs its own handler.
        if ((this.m_OnGetMonitorContentDelegate != null))
        {
            this.m_OnGetMonitorContentDelegate(pMonitors);
        }
    }

    #endregion

    #region OnUserInactive

    /// <summary>
    ///OnUserInactive
    /// </summary>
    public void OnUserInactive()
    {
        // Nothing here tracks time or user activity; the sink only relays the notification when
        // the call arrives.
        if ((this.m_OnUserInactiveDelegate != null))
        {
            this.m_OnUserInactiveDelegate();
        }
    }

    #endregion

    #region OnGetLastManualBackupTime

    /// <summary>
    ///OnGetLastManualBackupTime
    /// </summary>
    public void OnGetLastManualBackupTime(object pDate)
    {
        // pDate is typed object rather than DateTime, so any conversion to a date has to happen in
        // the handler.
        if ((this.m_OnGetLastManualBackupTimeDelegate != null))
        {
            this.m_OnGetLastManualBackupTimeDelegate(pDate);
        }
    }

    #endregion

    #region OnArchiverDiskGroupStatsEx

    /// <summary>
    ///OnArchiverDiskGroupStatsEx
    /// </summary>
    public void OnArchiverDiskGroupStatsEx(string serverId, string jsonStats)
    {
        // jsonStats is handed over as a raw string; nothing here parses it, so content in any
        // shape reaches the handler unchanged.
        if ((this.m_OnArchiverDiskGroupStatsExDelegate != null))
        {
            this.m_OnArchiverDiskGroupStatsExDelegate(serverId, jsonStats);
        }
    }

    #endregion

    #region OnInterModuleXmlCommand

    /// <summary>
    ///OnInterModuleXmlCommand
    /// </summary>
    public void OnInterModuleXmlCommand(string bstrServerGuid, string bstrCmdXml, string bstrResultXpath,
                                        string bstrRespExpectedRootElement)
    {
        // The method returns void, so nothing the handler computes is sent back to the caller; all
        // four strings are forwarded unparsed.
        if ((this.m_OnInterModuleXmlCommandDelegate != null))
        {
            this.m_OnInterModuleXmlCommandDelegate(bstrServerGuid, bstrCmdXml, bstrResultXpath,
                                                                      bstrRespExpectedRootElement);
        }
    }

    #endregion

    #endregion
}
}
