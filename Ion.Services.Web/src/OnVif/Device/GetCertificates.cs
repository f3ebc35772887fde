using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
using BinaryData = Ion.Services.Web.OnVif.Common.BinaryData;

namespace Ion.Services.Web.OnVif.Device
{
  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class CreateCertificate
  {
    private string certificateIDField;
    private string subjectField;
    private DateTime validNotBeforeField;
    private bool validNotBeforeFieldSpecified;
    private DateTime validNotAfterField;
    private bool validNotAfterFieldSpecified;

    [XmlElement( DataType = "token" )]
    public string CertificateID
    {
      get => this.certificateIDField;
      set => this.certificateIDField = value;
    }

    public string Subject
    {
      get => this.subjectField;
      set => this.subjectField = value;
    }

    public DateTime ValidNotBefore
    {
      get => this.validNotBeforeField;
      set => this.validNotBeforeField = value;
    }

    [XmlIgnore]
    public bool ValidNotBeforeSpecified
    {
      get => this.validNotBeforeFieldSpecified;
      set => this.validNotBeforeFieldSpecified = value;
    }

    public DateTime ValidNotAfter
    {
      get => this.validNotAfterField;
      set => this.validNotAfterField = value;
    }

    [XmlIgnore]
    public bool ValidNotAfterSpecified
    {
      get => this.validNotAfterFieldSpecified;
      set => this.validNotAfterFieldSpecified = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class CreateCertificateResponse
  {
    private Ion.Services.Web.OnVif.Common.Certificate nvtCertificateField;

    public Certificate NvtCertificate
    {
      get => this.nvtCertificateField;
      set => this.nvtCertificateField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class GetCertificatesResponse
  {
    private Ion.Services.Web.OnVif.Common.Certificate[] nvtCertificateField;

    [XmlElement( "NvtCertificate" )]
    public Certificate[] NvtCertificate
    {
      get => this.nvtCertificateField;
      set => this.nvtCertificateField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class GetCertificatesStatusResponse
  {
    private CertificateStatus[] certificateStatusField;

    [XmlElement( "CertificateStatus" )]
    public CertificateStatus[] CertificateStatus
    {
      get => this.certificateStatusField;
      set => this.certificateStatusField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class SetCertificatesStatus
  {
    private CertificateStatus[] certificateStatusField;

    [XmlElement( "CertificateStatus" )]
    public CertificateStatus[] CertificateStatus
    {
      get => this.certificateStatusField;
      set => this.certificateStatusField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class DeleteCertificates
  {
    private string[] certificateIDField;

    [XmlElement( "CertificateID", DataType = "token" )]
    public string[] CertificateID
    {
      get => this.certificateIDField;
      set => this.certificateIDField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class GetPkcs10Request
  {
    private string certificateIDField;
    private string subjectField;
    private Ion.Services.Web.OnVif.Common.BinaryData attributesField;

    [XmlElement(DataType = "token")]
    public string CertificateID
    {
      get => this.certificateIDField;
      set => this.certificateIDField = value;
    }

    public string Subject
    {
      get => this.subjectField;
      set => this.subjectField = value;
    }

    public BinaryData Attributes
    {
      get => this.attributesField;
      set => this.attributesField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class GetPkcs10RequestResponse
  {
    private Ion.Services.Web.OnVif.Common.BinaryData pkcs10RequestField;

    public BinaryData Pkcs10Request
    {
      get => this.pkcs10RequestField;
      set => this.pkcs10RequestField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class LoadCertificates
  {
    private Certificate[] nVTCertificateField;

    [XmlElement( "NVTCertificate" )]
    public Certificate[] NVTCertificate
    {
      get => this.nVTCertificateField;
      set => this.nVTCertificateField = value;
    }
  }
}
