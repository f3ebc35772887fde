using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Search
{
	///<remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
	public class FindPTZPosition
	{
		
		private System.DateTime startPointField;
		
		private System.DateTime endPointField;
		
		private bool endPointFieldSpecified;
		
		private SearchScope scopeField;
		
		private PTZPositionFilter searchFilterField;

		private int maxMatchesField;
		
		private bool maxMatchesFieldSpecified;
		
		private string keepAliveTimeField;

		///<remarks/>
		public System.DateTime StartPoint
		{
			get
			{
				return this.startPointField;
			}
			set
			{
				this.startPointField = value;
			}
		}
        
        ///<remarks/>
		public System.DateTime EndPoint
		{
			get
			{
				return this.endPointField;
			}
			set
			{
				this.endPointField = value;
			}
		}
        
        ///<remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EndPointSpecified
		{
			get
			{
				return this.endPointFieldSpecified;
			}
			set
			{
				this.endPointFieldSpecified = value;
			}
		}
        
        ///<remarks/>
		public SearchScope Scope
		{
			get
			{
				return this.scopeField;
			}
			set
			{
				this.scopeField = value;
			}
		}
        
        ///<remarks/>
		public PTZPositionFilter SearchFilter
		{
			get
			{
				return this.searchFilterField;
			}
			set
			{
				this.searchFilterField = value;
			}
		}

		///<remarks/>
		public int MaxMatches
		{
			get
			{
				return this.maxMatchesField;
			}
			set
			{
				this.maxMatchesField = value;
			}
		}
        
        ///<remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MaxMatchesSpecified
		{
			get
			{
				return this.maxMatchesFieldSpecified;
			}
			set
			{
				this.maxMatchesFieldSpecified = value;
			}
		}
        
        ///<remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
		public string KeepAliveTime
		{
			get
			{
				return this.keepAliveTimeField;
			}
			set
			{
				this.keepAliveTimeField = value;
			}
		}
	}

	///<remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
	public class FindPTZPositionResponse
	{
		private string searchTokenField;
		
		///<remarks/>
		public string SearchToken
		{
			get
			{
				return this.searchTokenField;
			}
			set
			{
				this.searchTokenField = value;
			}
		}
	}

	///<remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
	public class GetPTZPositionSearchResults
	{
		
		private string searchTokenField;
		
		private int minResultsField;
		
		private bool minResultsFieldSpecified;
		
		private int maxResultsField;
		
		private bool maxResultsFieldSpecified;
		
		private string waitTimeField;

		///<remarks/>
		public string SearchToken
		{
			get
			{
				return this.searchTokenField;
			}
			set
			{
				this.searchTokenField = value;
			}
		}

		///<remarks/>
		public int MinResults
		{
			get
			{
				return this.minResultsField;
			}
			set
			{
				this.minResultsField = value;
			}
		}
        
        ///<remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MinResultsSpecified
		{
			get
			{
				return this.minResultsFieldSpecified;
			}
			set
			{
				this.minResultsFieldSpecified = value;
			}
		}
        
        ///<remarks/>
		public int MaxResults
		{
			get
			{
				return this.maxResultsField;
			}
			set
			{
				this.maxResultsField = value;
			}
		}
        
        ///<remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MaxResultsSpecified
		{
			get
			{
				return this.maxResultsFieldSpecified;
			}
			set
			{
				this.maxResultsFieldSpecified = value;
			}
		}
        
        ///<remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
		public string WaitTime
		{
			get
			{
				return this.waitTimeField;
			}
			set
			{
				this.waitTimeField = value;
			}
		}
	}
}
