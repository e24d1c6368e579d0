/*
 * Stand-in for the CMS's service container, with only the members this project calls.
 */
using EPiServer.Framework;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace EPiServer.ServiceLocation
{
    /// <summary>
    /// Only the service type is taken here; the CMS attribute also takes a Lifecycle, and the stub
    /// engine registers each marked type as transient.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ServiceConfigurationAttribute : Attribute
    {
        public ServiceConfigurationAttribute(Type serviceType) => ServiceType = serviceType;

        public Type ServiceType { get; }
    }

    public static class ServiceLocator
    {
        public static IServiceProvider Current { get; set; }

        public static T GetInstance<T>(this IServiceProvider locator) => locator.GetRequiredService<T>();

        public static void Intercept<T>(this IServiceCollection services, Func<IServiceProvider, T, T> interceptor) where T : class
        {
            for (var i = 0; i < services.Count; i++)
            {
                var inner = services[i];
                if (inner.ServiceType == typeof(T))
                {
                    services[i] = new ServiceDescriptor(typeof(T), locator => interceptor(locator, (T)(inner.ImplementationInstance
                        ?? ActivatorUtilities.CreateInstance(locator, inner.ImplementationType))), inner.Lifetime);
                }
            }
        }
    }

    public class ServiceConfigurationContext
    {
        public ServiceConfigurationContext(IServiceCollection services) => Services = services;

        public IServiceCollection Services { get; }
    }

    public interface IConfigurableModule : IInitializableModule
    {
        void ConfigureContainer(ServiceConfigurationContext context);
    }
}
