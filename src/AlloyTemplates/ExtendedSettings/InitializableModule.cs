/*
 * Swaps the CMS's default form-editing view for a subclass whose view type points at a client-side
 * module under the alloy-hideTabs path. The swap is made while the service container is
 * configured, so every resolved ViewConfiguration goes through the interceptor. Initialize and
 * Uninitialize do nothing.
 */
using Alloy.HideTabs;
using Alloy.HideTabs.VisibilityAttributes;
using EPiServer;
using EPiServer.Cms.Shell.UI;
using EPiServer.Cms.Shell.UI.UIDescriptors.ViewConfigurations.Internal;
using EPiServer.Core;
using EPiServer.Framework;
using EPiServer.Framework.Initialization;
using EPiServer.Security;
using EPiServer.ServiceLocation;
using EPiServer.Shell;
using EPiServer.Shell.ObjectEditing;
using EPiServer.Shell.ObjectEditing.EditorDescriptors;
using EPiServer.Web;

namespace AlloyTemplates.ExtendedSettings
{
    /// <summary>
    /// This hooks into the container configuration of Episerver and replaces
    /// the default form editing view with a custom one
    /// </summary>
    [ModuleDependency(typeof(EPiServer.Web.InitializationModule))]
    public class CustomOnPageEditInitializer : IConfigurableModule, IInitializableModule
    {
        public void ConfigureContainer(ServiceConfigurationContext context)
        {
            // Only FormEditing instances are replaced; any other view configuration is returned
            // unchanged.
            context.Services.Intercept<ViewConfiguration>((locator, defaultView) => defaultView is FormEditing ? new CustomFormEditing() : defaultView);
        }

        public void Initialize(InitializationEngine context)
        {
            
        }

        public void Uninitialize(InitializationEngine context)
        {
        }
    }

    public class CustomFormEditing : FormEditing
    {
        public CustomFormEditing()
        {
            // nameof yields "CustomFormEditing" and Replace strips "Custom", so ViewType becomes
            // "alloy-hideTabs/FormEditing".
            ViewType = "alloy-hideTabs/" + nameof(CustomFormEditing).Replace("Custom", "");
        }
    }
}
