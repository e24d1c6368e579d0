/*
 * A repeatable property attribute that only passes a target property name and a comparison value to
 * its base.
 */
using System;

namespace Alloy.HideTabs.VisibilityAttributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ShowPropertyWhenValueEqualsAttribute : PropertyVisibilityAttributeBase
    {
        public ShowPropertyWhenValueEqualsAttribute(string propertyName, object value) : base(propertyName, value)
        {
        }
    }
}
