/*
 * Attribute with a single read-only flag: the parameterless form sets IsMandatory to true, and the
 * other form lets it be turned off.
 */
using System;

namespace Ion.Framework
{
    public class MandatoryAttribute : Attribute
    {
        private bool m_IsMandatory = true;

        public MandatoryAttribute()
        {
        }

        public MandatoryAttribute(bool isMandatory)
        {
            m_IsMandatory = isMandatory;
        }


        public bool IsMandatory
        {
            get
            {
                return m_IsMandatory;
            }
        }
    }
}
