/*
 * The start: does the CMS's part through the stand-in, then prints the form-editing view and the
 * edit form of an article page with the stored values given as Name=value arguments.
 */
using Alloy.HideTabs;
using Alloy.HideTabs.VisibilityAttributes;
using AlloyTemplates.ExtendedSettings;
using EPiServer.Core;
using EPiServer.Framework.Initialization;
using EPiServer.ServiceLocation;
using EPiServer.Shell;
using EPiServer.Shell.ObjectEditing;
using System;
using System.ComponentModel.DataAnnotations;

namespace Example
{
    public class ArticlePage : ContentData, IContent
    {
        /// <summary>
        /// The tests expect Layout "Simple" to hide the SEO and Settings tabs and the Summary
        /// property, and a null Layout to hide Settings as well.
        /// </summary>
        [Display(GroupName = "Content")]
        [HideTabWhenPropertyEquals("SEO", "Simple")]
        [HideTabWhenPropertyEquals("Settings", "Simple")]
        [HideTabWhenPropertyEquals("Settings", null)]
        [HidePropertyWhenValueEquals(nameof(Summary), "Simple")]
        [RequiresLayoutRefresh]
        public string Layout { get; set; }

        [Display(GroupName = "Content")]
        public string Summary { get; set; }

        /// <summary>
        /// Quote stays hidden unless HasQuote is true, as the tests expect.
        /// </summary>
        [Display(GroupName = "Content")]
        [ShowPropertyWhenValueEquals(nameof(Quote), true)]
        [RequiresLayoutRefresh]
        public bool HasQuote { get; set; }

        [Display(GroupName = "Content")]
        public string Quote { get; set; }

        /// <summary>
        /// Unless ShowSeo is true, the SEO tab, and with it MetaTitle, is hidden.
        /// </summary>
        [Display(GroupName = "Settings")]
        [ShowTabWhenPropertyEquals("SEO", true)]
        [RequiresLayoutRefresh]
        public bool ShowSeo { get; set; }

        [Display(GroupName = "SEO")]
        public string MetaTitle { get; set; }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            // Services must be registered and ServiceLocator.Current set before either GetInstance
            // call below.
            new InitializationEngine(new CustomOnPageEditInitializer(), new PropertyDefaultValueInitialization()).Initialize();
            Console.WriteLine("Form editing view: " + ServiceLocator.Current.GetInstance<ViewConfiguration>().ViewType);

            var page = new ArticlePage();
            foreach (var pair in args)
            {
                // For "Layout=Simple" the name is "Layout" and the value, Substring(7), is
                // "Simple", so a value keeps any further '='; an unknown name gives a null
                // property and throws on the next line.
                var property = typeof(ArticlePage).GetProperty(pair.Split('=')[0]);
                // Convert.ChangeType turns "true" into true for the bool properties, and a value
                // it can't parse throws.
                property.SetValue(page, Convert.ChangeType(pair.Substring(property.Name.Length + 1), property.PropertyType));
            }
            // Properties come in reflection order; the hiding and refresh flags come from the
            // handlers registered during initialization.
            foreach (var property in ServiceLocator.Current.GetInstance<MetadataHandlerRegistry>().CreateMetadata(page).Properties)
            {
                // Prints lines such as "Quote (Content): hidden".
                Console.WriteLine($"{property.PropertyName} ({property.GroupName}): {(property.ShowForEdit ? "shown" : "hidden")}"
                    + (property.EditorConfiguration.ContainsKey("requiresLayoutRefresh") ? ", refreshes layout" : ""));
            }
        }
    }
}
