/*
 * Base of the tab visibility attributes: a tab name and a comparison value.
 */
using System;

namespace Alloy.HideTabs.VisibilityAttributes
{
    public abstract class TabVisibilityAttributeBase : Attribute
    {
        protected TabVisibilityAttributeBase(string tabName, object value)
        {
            TabName = tabName;
            Value = value;
        }

        public string TabName { get; }

        public object Value { get; }
    }
}
