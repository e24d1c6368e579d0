/*
 * A repeatable property attribute that only passes a tab name and a comparison value to
 * its base.
 */
using System;

namespace Alloy.HideTabs.VisibilityAttributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ShowTabWhenPropertyEqualsAttribute : TabVisibilityAttributeBase
    {
        public ShowTabWhenPropertyEqualsAttribute(string tabName, object value) : base(tabName, value)
        {
        }
    }
}
