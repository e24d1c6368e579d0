/*
 * Once initialization completes, registers a metadata handler for all ContentData types in the
 * editing UI's metadata handler registry. The handler is a HiddenPropertiesMetadataExtender built
 * with the CompositeLayoutResolver instance from the service locator. It is placed after the other
 * editor descriptors. The module depends on the CMS Shell initialization module, so the shell's
 * services are set up first.
 */
using EPiServer.Core;
using EPiServer.Framework;
using EPiServer.Framework.Initialization;
using EPiServer.Logging;
using EPiServer.ServiceLocation;
using EPiServer.Shell.ObjectEditing;
using EPiServer.Shell.ObjectEditing.EditorDescriptors;
using Alloy.HideTabs.VisibilityAttributes;
using Alloy.HideTabs.LayoutVisibilityResolver;
using EPiServer.Cms.Shell;

namespace Alloy.HideTabs
{
    [InitializableModule]
    [ModuleDependency(typeof(EPiServer.Cms.Shell.InitializableModule))]
    public class PropertyDefaultValueInitialization : IInitializableModule
    {
        public void Initialize(InitializationEngine context)
        {
            // The initializer runs at a very early stage, we need to delay the registration until the
            // registry is available.
            context.InitComplete += (sender, args) =>
            {
                // Get the registry and our registered functions, we need the registry's built in functions
                var registry = ServiceLocator.Current.GetInstance<MetadataHandlerRegistry>();

                // add our extender, and yes we actually need to run this on all ContentData because
                // IContent is only on the metadata class (or container) when we are specifically editing its metadata
                registry.RegisterMetadataHandler(typeof(ContentData), new HiddenPropertiesMetadataExtender(ServiceLocator.Current.GetInstance<CompositeLayoutResolver>()), editorDescriptorBehavior: EditorDescriptorBehavior.PlaceLast);
            };
        }

        /// <summary>
        /// Nothing is done on shutdown; the InitComplete handler and its registration are left in
        /// place.
        /// </summary>
        public void Uninitialize(InitializationEngine context)
        {
        }
    }
}
