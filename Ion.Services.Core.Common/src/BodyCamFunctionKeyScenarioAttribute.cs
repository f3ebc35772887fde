/*
 * Attribute class carrying one settable string, AvailableFunc, which can be given as a named
 * argument and starts empty rather than null.
 */
using System;

namespace Ion.Services.Core.Common
{
    public class BodyCamFunctionKeyScenarioAttribute : Attribute
    {
        private string m_availableFunc = string.Empty;
        public BodyCamFunctionKeyScenarioAttribute() { }

        public string AvailableFunc 
        {
            get
            {
                return m_availableFunc;
            }
            set
            {
                m_availableFunc = value;
            }
        }
    }
}
