/*
 * Exposes this object's properties to designers and property grids with each descriptor wrapped in
 * CustomRangeAttributePropertyDescriptor. Every other descriptor query is delegated to
 * TypeDescriptor with the no-custom-descriptor flag set, so the lookup reads the type's own
 * metadata instead of calling back into this object. The wrapped descriptors are built once per
 * instance and reused.
 */
using System;
using System.ComponentModel;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class CustomRangeAttributeObject : ICustomTypeDescriptor
    {
        /// <summary>
        /// Filled by whichever GetProperties overload runs first and then returned by both. If the
        /// filtered overload runs first, the unfiltered one returns that filtered set, and later
        /// filters are ignored. It is not serialized, so it is rebuilt after a load.
        /// </summary>
        [NonSerialized]
        PropertyDescriptorCollection props;

        #region ICustomTypeDescriptor Members
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            if (props == null)
            {
                // The true flag makes TypeDescriptor read the reflected properties directly, which
                // prevents endless recursion back into this GetProperties.
                PropertyDescriptorCollection col = TypeDescriptor.GetProperties(this, attributes, true);

                props = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor pd in col)
                {
                    props.Add(new CustomRangeAttributePropertyDescriptor(pd));
                }
            }
            return props;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            if (props == null)
            {
                PropertyDescriptorCollection col = TypeDescriptor.GetProperties(this, true);

                props = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor pd in col)
                {
                    props.Add(new CustomRangeAttributePropertyDescriptor(pd));
                }
            }
            return props;
        }

        /// <summary>
        /// Property edits made through the wrapped descriptors are applied to this object itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion ICustomTypeDescriptor Members
    }
}
