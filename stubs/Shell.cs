/*
 * Stand-in for the CMS's editing shell, with only the members this project calls.
 */
using EPiServer.Core;
using EPiServer.Shell.ObjectEditing.EditorDescriptors;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace EPiServer.Shell
{
    public class ViewConfiguration
    {
        public string ViewType { get; set; }
    }
}

namespace EPiServer.Cms.Shell.UI.UIDescriptors.ViewConfigurations.Internal
{
    public class FormEditing : EPiServer.Shell.ViewConfiguration
    {
        public FormEditing() => ViewType = "epi-cms/contentediting/FormEditing";
    }
}

namespace EPiServer.Shell.ObjectEditing.EditorDescriptors
{
    public enum EditorDescriptorBehavior { PlaceLast }
}

namespace EPiServer.Shell.ObjectEditing
{
    public interface IMetadataExtender
    {
        void ModifyMetadata(ExtendedMetadata metadata, IEnumerable<Attribute> attributes);
    }

    public class ExtendedMetadata
    {
        public object Model { get; set; }
        public string PropertyName { get; set; }
        public string GroupName { get; set; }
        public bool ShowForEdit { get; set; } = true;
        public IList<ExtendedMetadata> Properties { get; } = new List<ExtendedMetadata>();
        public IDictionary<string, object> EditorConfiguration { get; } = new Dictionary<string, object>();
    }

    public class MetadataHandlerRegistry
    {
        private readonly List<(Type Type, IMetadataExtender Handler)> _handlers = new();

        /// <summary>
        /// editorDescriptorBehavior is ignored and handlers run in the order registered, while in
        /// the CMS PlaceLast runs a handler after the editor descriptors.
        /// </summary>
        public void RegisterMetadataHandler(Type type, IMetadataExtender handler, EditorDescriptorBehavior editorDescriptorBehavior)
        {
            _handlers.Add((type, handler));
        }

        public ExtendedMetadata CreateMetadata(ContentData content)
        {
            var type = content.GetOriginalType();
            var metadata = new ExtendedMetadata { Model = content };
            foreach (var property in type.GetProperties().Where(x => x.DeclaringType != typeof(ContentData)))
            {
                metadata.Properties.Add(new ExtendedMetadata { PropertyName = property.Name, GroupName = property.GetCustomAttribute<DisplayAttribute>()?.GroupName });
            }
            foreach (var handler in _handlers.Where(x => x.Type.IsAssignableFrom(type)))
            {
                handler.Handler.ModifyMetadata(metadata, type.GetCustomAttributes());
            }
            return metadata;
        }
    }
}
