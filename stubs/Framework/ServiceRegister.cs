// Stand-in for the maker's ServiceRegister package (not served): the module marker, the
// [SingletonService] attribute and the one call a host makes to register a module's services.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace ServiceRegister;

/// <summary>Marker a host's module scan picks up.</summary>
public interface IModule
{
}

/// <summary>Registers the class as a singleton for each service interface it implements.</summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class SingletonServiceAttribute : Attribute
{
    /// <param name="allow_registered">Every use passes false: a registration the host already made for the same interface is kept.</param>
    public SingletonServiceAttribute(bool allow_registered)
    {
    }
}

public static class ServiceCollectionExtensions
{
    /// <summary>Scans the module's assembly and registers every [SingletonService] class.</summary>
    public static IServiceCollection AddModule<TModule>(this IServiceCollection services) where TModule : IModule
    {
        foreach (var type in typeof(TModule).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
        {
            if (type.GetCustomAttribute<SingletonServiceAttribute>() == null)
            {
                continue;
            }
            services.TryAddSingleton(type);
            foreach (var serviceType in type.GetInterfaces())
            {
                services.TryAdd(ServiceDescriptor.Singleton(serviceType, sp => sp.GetRequiredService(type)));
            }
        }
        return services;
    }
}
