/*
 * Hides the edit form's properties that are hidden by name or by tab for the content item being
 * edited, and flags those marked [RequiresLayoutRefresh] for the client view.
 */
using Alloy.HideTabs.LayoutVisibilityResolver;
using EPiServer.Core;
using EPiServer.Shell.ObjectEditing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Alloy.HideTabs
{
    /// <summary>
    /// Runs on the edit metadata of a content item and reads from the composite resolver which tabs
    /// and properties to hide.
    /// </summary>
    public class HiddenPropertiesMetadataExtender : IMetadataExtender
    {
        private readonly CompositeLayoutResolver _layoutResolver;

        public HiddenPropertiesMetadataExtender(CompositeLayoutResolver layoutResolver)
        {
            _layoutResolver = layoutResolver;
        }

        public void ModifyMetadata(ExtendedMetadata metadata, IEnumerable<Attribute> attributes)
        {
            // Models that are not content are left as they are.
            if (!(metadata.Model is IContent content))
            {
                return;
            }

            // Both lists are built once, so the composite's lazy Distinct queries don't run again
            // for every property.
            var hiddenTabs = _layoutResolver.GetHiddenTabs(content).ToList();
            var hiddenProperties = _layoutResolver.GetHiddenProperties(content).ToList();
            var contentType = content.GetOriginalType();
            foreach (var property in metadata.Properties)
            {
                // A property is hidden if its own name or its tab is listed; this never sets
                // ShowForEdit back to true.
                if (hiddenProperties.Contains(property.PropertyName) || hiddenTabs.Contains(property.GroupName))
                {
                    property.ShowForEdit = false;
                }
                // When the content type has no property of that name, the null check leaves the
                // metadata unflagged instead of throwing.
                if (contentType.GetProperty(property.PropertyName)?.IsDefined(typeof(RequiresLayoutRefreshAttribute)) == true)
                {
                    property.EditorConfiguration["requiresLayoutRefresh"] = true;
                }
            }
        }
    }
}
