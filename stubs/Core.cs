/*
 * Stand-in for the CMS's content items, with only the members this project calls.
 */
using System;

namespace EPiServer.Core
{
    public interface IContent
    {
        PropertyDataCollection Property { get; }
    }

    public abstract class ContentData
    {
        public PropertyDataCollection Property => new() { Owner = this };
    }

    public class PropertyDataCollection
    {
        internal object Owner;

        /// <summary>
        /// An unknown name throws here, while the CMS collection gives null.
        /// </summary>
        public PropertyData this[string name] => new() { Value = Owner.GetType().GetProperty(name).GetValue(Owner) };
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public static class TypeExtensions
    {
        public static Type GetOriginalType(this object instance) => instance.GetType();
    }
}
