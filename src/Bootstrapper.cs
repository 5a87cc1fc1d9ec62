/*
 * Builds the application's service provider through a service builder that is loaded from an
 * external DLL when the class is first used. Initialize sets up Dapper mappings, builds the
 * provider and stores it, then hooks assembly resolution. Services and GetRequiredService read
 * that stored provider, so Initialize must run before either is used. The resolver loads three
 * named runtime libraries from the application base directory.
 */
namespace lanviNix;

using System;
using System.IO;
using System.Reflection;
using cspRefInterface.Interfaces;
using Microsoft.Extensions.DependencyInjection;

public class Bootstrapper
{
    /// <summary>
    /// Null until Initialize assigns the provider built by the service builder.
    /// </summary>
    private static IServiceProvider _services;

    /// <summary>
    /// Loaded from pelnodexDI.dll when the class is first used, so a missing DLL fails on first
    /// access to Bootstrapper.
    /// </summary>
    private static IServiceBuilder _serviceBuilder = 
        (IServiceBuilder)modCommon.DllRef("pelnodexDI.dll", "ServiceBuilder");
    /// <summary>
    ///     Creates the service collection.
    /// </summary>
    /// <returns><see cref="IServiceCollection" />.</returns>
    public static IServiceCollection CreateServiceCollection()
    {
        return _serviceBuilder.CreateServiceCollection();
    }
    
    public static IServiceProvider Services => _services;
    
    public static T GetRequiredService<T>() where T : notnull
    {
        return _services.GetRequiredService<T>();
    }

    public static void Initialize()
    {        
        DapperMapper.Initialize();
        _services = _serviceBuilder.ConfigureServices();
        // The handler is attached only after ConfigureServices, so assembly loads that happen
        // while services are built do not reach it.
        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
    }

    /// <summary>
    /// The name is matched by prefix, so any version or culture of these three assemblies maps to
    /// the single copy in the base directory. Any other name, or any exception while loading,
    /// yields null and leaves the runtime's normal failure in place.
    /// </summary>
    private static Assembly? CurrentDomain_AssemblyResolve(object? sender, ResolveEventArgs args)
    {
        try
        {
            if (args.Name.StartsWith("System.Text.Json"))
            {
                return Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.Text.Json.dll"));
            }
            if (args.Name.StartsWith("System.ValueTuple"))
            {
                return Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.ValueTuple.dll"));
            }
            if (args.Name.StartsWith("System.Runtime.CompilerServices.Unsafe"))
            {
                return Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.Runtime.CompilerServices.Unsafe.dll"));
            }
        }
        catch (Exception)
        {
        }
        return null;
    }
}
