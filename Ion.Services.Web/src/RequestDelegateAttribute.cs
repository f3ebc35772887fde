/*
 * Attribute pairing a delegate type with a method name; both are fixed by the constructor and
 * exposed read-only.
 */
using System;

namespace Ion.Services.Web
{
    public class RequestDelegateAttribute : Attribute
    {
        private String m_MethodName;
        private Type m_DelegateType;

        public RequestDelegateAttribute(Type delegateType, String methodName)
        {
            m_MethodName = methodName;
            m_DelegateType = delegateType;
        }

        public String MethodName
        {
            get
            {
                return m_MethodName;
            }
        }

        public Type DelegateType
        {
            get
            {
                return m_DelegateType;
            }
        }
    }
}
