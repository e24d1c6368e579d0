/*
 * Contract for naming which editor tabs and which properties to hide for a given content item,
 * based on the item's current values.
 */
using EPiServer.Core;
using System.Collections.Generic;

namespace Alloy.HideTabs.LayoutVisibilityResolver
{
    public interface ILayoutVisibilityResolver
    {
        /// <summary>
        /// Get a list of hidden tabs
        /// </summary>
        /// <param name="content">The content item</param>
        IEnumerable<string> GetHiddenTabs(IContent content);
        /// <summary>
        /// Get a list of hidden properties
        /// </summary>
        /// <param name="content">Content item</param>
        IEnumerable<string> GetHiddenProperties(IContent content);
    } 
}
