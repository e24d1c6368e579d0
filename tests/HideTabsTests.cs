/*
 * Tests of the jobs, on the example's content model.
 */
using Alloy.HideTabs;
using Alloy.HideTabs.LayoutVisibilityResolver;
using AlloyTemplates.ExtendedSettings;
using EPiServer.Cms.Shell.UI.UIDescriptors.ViewConfigurations.Internal;
using EPiServer.Framework.Initialization;
using EPiServer.ServiceLocation;
using EPiServer.Shell;
using EPiServer.Shell.ObjectEditing;
using Example;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;
using Xunit;

namespace Tests
{
    public class HideTabsTests
    {
        /// <summary>
        /// Built directly, without the container, to test the attribute rules on their own.
        /// </summary>
        private readonly AttributeBasedLayoutVisibilityResolver _resolver = new();

        [Fact]
        public void HiddenTabsFollowShowAndHideRulesWithEachTabOnce()
        {
            // SEO is hidden both by Layout "Simple" and by ShowSeo false, yet it appears once,
            // before Settings.
            Assert.Equal(new[] { "SEO", "Settings" }, _resolver.GetHiddenTabs(new ArticlePage { Layout = "Simple", ShowSeo = false }));
            Assert.Empty(_resolver.GetHiddenTabs(new ArticlePage { Layout = "Full", ShowSeo = true }));
            // A null Layout matches the null rule for Settings, while ShowSeo true keeps SEO
            // shown.
            Assert.Equal(new[] { "Settings" }, _resolver.GetHiddenTabs(new ArticlePage { ShowSeo = true }));
        }

        [Fact]
        public void HiddenPropertiesFollowShowAndHideRules()
        {
            // Summary is hidden by Layout "Simple", and Quote because HasQuote is false.
            Assert.Equal(new[] { "Summary", "Quote" }, _resolver.GetHiddenProperties(new ArticlePage { Layout = "Simple", HasQuote = false }));
            Assert.Empty(_resolver.GetHiddenProperties(new ArticlePage { Layout = "Full", HasQuote = true }));
        }

        [Fact]
        public void EditMetadataHidesPropertiesByNameAndTabAndFlagsLayoutRefresh()
        {
            // Sets the static ServiceLocator.Current, which stays shared with any code that runs
            // later.
            new InitializationEngine(new PropertyDefaultValueInitialization()).Initialize();
            var registry = ServiceLocator.Current.GetInstance<MetadataHandlerRegistry>();

            // Summary is hidden by name, and ShowSeo and MetaTitle by their Settings and SEO tabs;
            // Quote shows because HasQuote is true.
            var simple = registry.CreateMetadata(new ArticlePage { Layout = "Simple", HasQuote = true }).Properties;
            Assert.Equal(new[] { "Layout", "HasQuote", "Quote" }, simple.Where(x => x.ShowForEdit).Select(x => x.PropertyName));
            var full = registry.CreateMetadata(new ArticlePage { Layout = "Full", ShowSeo = true }).Properties;
            // With Layout "Full" and ShowSeo true, only the HasQuote rule hides anything.
            Assert.Equal(new[] { "Quote" }, full.Where(x => !x.ShowForEdit).Select(x => x.PropertyName));
            Assert.Equal(new[] { "Layout", "HasQuote", "ShowSeo" }, full.Where(x => x.EditorConfiguration.ContainsKey("requiresLayoutRefresh")).Select(x => x.PropertyName));
        }

        [Fact]
        public void FormEditingViewIsSwappedAndOtherViewsAreNot()
        {
            var otherView = new ViewConfiguration { ViewType = "epi-cms/contentediting/OnPageEditing" };
            // FormEditing is registered before the other view, so GetServices returns the swapped
            // view at index 0.
            var services = new ServiceCollection().AddTransient<ViewConfiguration, FormEditing>().AddSingleton(otherView);
            new CustomOnPageEditInitializer().ConfigureContainer(new ServiceConfigurationContext(services));

            var views = services.BuildServiceProvider().GetServices<ViewConfiguration>().ToList();
            // IsType checks the exact type, so a subclass of CustomFormEditing would fail.
            Assert.Equal("alloy-hideTabs/FormEditing", Assert.IsType<CustomFormEditing>(views[0]).ViewType);
            // The singleton registered for another view must come back as the same instance.
            Assert.Same(otherView, views[1]);
        }
    }
}
