/*
 * Stand-in for the CMS's initialization, with only the members this project calls. The engine
 * registers services, then runs the modules in the order given.
 */
using EPiServer.Cms.Shell.UI.UIDescriptors.ViewConfigurations.Internal;
using EPiServer.Framework.Initialization;
using EPiServer.ServiceLocation;
using EPiServer.Shell;
using EPiServer.Shell.ObjectEditing;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Reflection;

namespace EPiServer.Framework
{
    public class InitializableModuleAttribute : Attribute { }

    public class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(Type dependency) { }
    }

    public interface IInitializableModule
    {
        void Initialize(InitializationEngine context);
    }
}

namespace EPiServer.Framework.Initialization
{
    public class InitializationEngine
    {
        private readonly IInitializableModule[] _modules;

        public InitializationEngine(params IInitializableModule[] modules) => _modules = modules;

        public event EventHandler InitComplete;

        /// <summary>
        /// Modules run in the order passed and ModuleDependency is ignored, unlike the CMS, which
        /// orders modules by their dependencies.
        /// </summary>
        public void Initialize()
        {
            var services = new ServiceCollection();
            foreach (var type in _modules.Select(x => x.GetType().Assembly).Distinct().SelectMany(x => x.GetTypes()))
            {
                foreach (var attribute in type.GetCustomAttributes<ServiceConfigurationAttribute>())
                {
                    services.AddTransient(attribute.ServiceType, type);
                }
            }
            services.AddSingleton<MetadataHandlerRegistry>().AddTransient<ViewConfiguration, FormEditing>();

            foreach (var module in _modules.OfType<IConfigurableModule>())
            {
                module.ConfigureContainer(new ServiceConfigurationContext(services));
            }
            ServiceLocator.Current = services.BuildServiceProvider();
            foreach (var module in _modules)
            {
                module.Initialize(this);
            }
            InitComplete?.Invoke(this, EventArgs.Empty);
        }
    }
}

// Named only in module dependencies and using directives.
namespace EPiServer.Cms.Shell { public class InitializableModule { } }
namespace EPiServer.Web { public class InitializationModule { } }
namespace EPiServer.Logging { internal class Placeholder { } }
namespace EPiServer.Security { internal class Placeholder { } }
