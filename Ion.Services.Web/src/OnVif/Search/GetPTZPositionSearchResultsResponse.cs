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
	public class GetPTZPositionSearchResultsResponse
	{
		private FindPTZPositionResultList resultListField;
		
		///<remarks/>
		public FindPTZPositionResultList ResultList
		{
			get
			{
				return this.resultListField;
			}
			set
			{
				this.resultListField = value;
			}
		}
	}
}
