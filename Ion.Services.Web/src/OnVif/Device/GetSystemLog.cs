/*
 * Answers the ONVIF GetSystemLog request by choosing a file path from the Troubleshooting
 * singleton according to LogType, reading that whole file as text, and serializing it into a
 * GetSystemLogResponse. When no usable file exists, the request ends in a SOAP receiver fault
 * whose detail names the log that was requested.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Returns the system log (the logs troubleshooting writes) or the access log (the audit log) as text.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class GetSystemLog : OnVifBase
    {
        public SystemLogType LogType { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystemsecret; }
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // Every LogType other than Access takes the system log branch, and both calls pass the
            // unfiltered all option.
            string path = LogType == SystemLogType.Access
                ? Troubleshooting.GetInstance().GetAudit(AuditFilter.all)
                : Troubleshooting.GetInstance().GetLogs(LogFilter.all);

            // A null or empty path and a path with no file behind it both raise the same fault, so
            // no read is attempted.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                if (LogType == SystemLogType.Access)
                {
                    throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.AccesslogUnavailable, SoapFaultDetail.AccesslogUnavailable);
                }
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.SystemlogUnavailable, SoapFaultDetail.SystemlogUnavailable);
            }

            // The file is read whole into memory.
            return OnVifService.Serialize(new GetSystemLogResponse { SystemLog = new SystemLog { String = File.ReadAllText(path) } });
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class GetSystemLogResponse
    {
        public SystemLog SystemLog { get; set; }
    }
}
