/*
 * Base of the property visibility attributes: a target property name and a comparison value.
 */
using System;

namespace Alloy.HideTabs.VisibilityAttributes
{
    public abstract class PropertyVisibilityAttributeBase : Attribute
    {
        protected PropertyVisibilityAttributeBase(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; }

        public object Value { get; }
    }
}
