/*
 * Works out which editor tabs and which properties to hide for one content item. It reflects over
 * the item's model type and reads visibility attributes on its public instance properties. Each
 * attribute is tested against the stored value of the property it decorates, and it names the tab
 * or property to hide. Both methods run the same loop and return names without duplicates. The
 * class is registered as the ILayoutVisibilityResolver service.
 */
using EPiServer.Core;
using EPiServer.ServiceLocation;
using Alloy.HideTabs.VisibilityAttributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Alloy.HideTabs.LayoutVisibilityResolver
{
    [ServiceConfiguration(typeof(ILayoutVisibilityResolver))]
    public class AttributeBasedLayoutVisibilityResolver : ILayoutVisibilityResolver
    {
        /// <summary>
        /// Get the list of hidden tabs
        /// </summary>
        /// <param name="content">The content item</param>
        public IEnumerable<string> GetHiddenTabs(IContent content)
        {
            var hiddenTabs = new List<string>();
            // The original type is used so that reflection sees the declared model class and its
            // attributes rather than a runtime proxy type.
            Type contentType = content.GetOriginalType();
            foreach (var prop in contentType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var propAttrs = prop.GetCustomAttributes();

                // Only the two tab attribute types below are acted on; any other
                // TabVisibilityAttributeBase subclass matches neither branch and adds nothing.
                foreach (var attr in propAttrs.OfType<TabVisibilityAttributeBase>())
                {
                    // Show Tab When Property Equals
                    if (attr is ShowTabWhenPropertyEqualsAttribute showAttr)
                    {
                        // The show rule is turned into a hidden entry: the tab is hidden whenever
                        // the decorated property's value differs from Value. For example, a Value
                        // of true and a stored false hides TabName. Equals is object equality, so
                        // a boxed int 1 does not match a long 1.
                        if (!Equals(showAttr.Value, content.Property[prop.Name].Value)) // Using Episerver api, because we dont have an instance.
                        {
                            hiddenTabs.Add(showAttr.TabName);
                        }
                    }
                    // Hide Tab When Property Equals
                    else if (attr is HideTabWhenPropertyEqualsAttribute hideAttr)
                    {
                        // Here the tab is hidden only on a match, e.g. Value "No" and a stored
                        // "No" hides TabName.
                        if (Equals(hideAttr.Value, content.Property[prop.Name].Value)) // Using Episerver api, because we dont have an instance.
                        {
                            hiddenTabs.Add(hideAttr.TabName);
                        }
                    }
                }
            }

            // Grouping by name and taking the first item of each group removes duplicates while
            // keeping first-seen order, e.g. two attributes both naming "SEO" yield one entry. The
            // query is lazy and runs when the caller enumerates it.
            return hiddenTabs.GroupBy(x => x).Select(x => x.FirstOrDefault());
        }

        /// <summary>
        /// Get hidden properties
        /// </summary>
        /// <param name="content">Content item</param>
        public IEnumerable<string> GetHiddenProperties(IContent content)
        {
            var hiddenProperties = new List<string>();
            Type contentType = content.GetOriginalType();
            foreach (var prop in contentType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var propAttrs = prop.GetCustomAttributes();

                // Same pattern as GetHiddenTabs, but for property attributes, collecting
                // PropertyName values instead of tab names.
                foreach (var attr in propAttrs.OfType<PropertyVisibilityAttributeBase>())
                {
                    // Show Property When Value Equals
                    if (attr is ShowPropertyWhenValueEqualsAttribute showAttr)
                    {
                        // Hides PropertyName unless the decorated property's stored value equals
                        // Value.
                        if (!Equals(showAttr.Value, content.Property[prop.Name].Value)) // Using Episerver api, because we dont have an instance.
                        {
                            hiddenProperties.Add(showAttr.PropertyName);
                        }
                    }
                    // Hide Property When Value Equals
                    else if (attr is HidePropertyWhenValueEquals hideAttr)
                    {
                        if (Equals(hideAttr.Value, content.Property[prop.Name].Value)) // Using Episerver api, because we dont have an instance.
                        {
                            hiddenProperties.Add(hideAttr.PropertyName);
                        }
                    }
                }
            }

            // The same duplicate removal as for tabs; one property can be named by several
            // attributes.
            return hiddenProperties.GroupBy(x => x).Select(x => x.FirstOrDefault());
        }
    }
}
