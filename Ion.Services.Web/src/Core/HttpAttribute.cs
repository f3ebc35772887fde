/*
 * Pairs an attribute's metadata with a pooled PropertyDescription that holds its value and status,
 * and tracks whether that description must go back to WebServerService.PropertyDescriptionPool.
 * The three-argument Initialize checks one out and names it after the component's full name plus
 * the attribute name. The PropertyDescription setter swaps in a description supplied by the
 * caller. Reset returns a pooled description and clears all state, so the object can be reused.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Web.Core
{
    public class HttpAttribute : IResettable
    {
        private HttpAttributeInfo               m_AttributeInfo;
        private PropertyDescription             m_PropertyDescription;

        /// <summary>
        /// True means m_PropertyDescription was checked out from the pool and this object must
        /// check it back in. False means a caller supplied it and keeps ownership.
        /// </summary>
        private bool m_IsPropertyDescriptionReusable = true;

        public HttpAttribute()
        {

        }

        public void Initialize(HttpAttributeInfo attributeInfo)
        {
            m_AttributeInfo = attributeInfo;
        }

        public void Initialize(HttpComponent httpComponent, HttpAttributeInfo httpAttributeInfo, object value)
        {
            m_AttributeInfo          = httpAttributeInfo;
            m_PropertyDescription    = WebServerService.PropertyDescriptionPool.Checkout();
            // The property name is dotted: component "Cam" and attribute "Zoom" give "Cam.Zoom".
            m_PropertyDescription.Initialize(httpAttributeInfo.IonServiceProperty, httpComponent.FullName + "." + httpAttributeInfo.Name, value);
            m_IsPropertyDescriptionReusable = true;
            
        }

        public HttpAttributeInfo AttributeInfo
        {
            get
            {
                return m_AttributeInfo;
            }
        }

        public AttributeStatus  Status
        {
            get
            {
                if (m_PropertyDescription != null)
                    return m_PropertyDescription.Status;

                // Without a description, as after the one-argument Initialize or after Reset, the
                // status reads as unknown and Value reads as null.
                return AttributeStatus.unknown;
            }
            set
            {
                if (m_PropertyDescription == null)
                    m_PropertyDescription = WebServerService.PropertyDescriptionPool.Checkout();

                m_PropertyDescription.Status = value;
            }
        }

        public object           Value
        {
            get
            {
                if (m_PropertyDescription != null)
                    return m_PropertyDescription.Value;

                return null;
            }
        }

        public PropertyDescription PropertyDescription
        {
            get
            {
                return m_PropertyDescription;
            }
            set
            {
                // The old description is checked in only when this object owns it and it is not
                // the instance being assigned. This way, reassigning the same instance does not
                // return it to the pool while it is still in use.
                if (m_PropertyDescription != null && m_PropertyDescription != value && m_IsPropertyDescriptionReusable)
                    WebServerService.PropertyDescriptionPool.Checkin(m_PropertyDescription);
                m_PropertyDescription = value;
                // From here on, any assigned description, even null, counts as owned by the
                // caller.
                m_IsPropertyDescriptionReusable = false;
            }
        }

        public void             Reset()
        {
            m_AttributeInfo = null;
            if (m_PropertyDescription != null && m_IsPropertyDescriptionReusable)
                WebServerService.PropertyDescriptionPool.Checkin(m_PropertyDescription);

            m_PropertyDescription = null;
            m_IsPropertyDescriptionReusable = false;
        }
    }
}
