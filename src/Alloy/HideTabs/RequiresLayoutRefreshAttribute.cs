/*
 * Defines a marker attribute, allowed only on properties, with no members of its own.
 */
using System;

namespace Alloy.HideTabs
{
    [AttributeUsage(AttributeTargets.Property)]
    public class RequiresLayoutRefreshAttribute : Attribute
    {
    }
}
