// The program's service registrations (pelnodexDI.dll): every service that the code takes from
// Bootstrapper, and IRef, which reaches the modules that the program loads by file name.
using System;
using cspRefInterface;
using cspRefInterface.Interfaces;
using cspRepositories.MySql;
using lanviNix;
using lanviNix.Hubs;
using Microsoft.Extensions.DependencyInjection;

namespace pelnodexDI
{
    public class ServiceBuilder : IServiceBuilder
    {
        public IServiceCollection CreateServiceCollection()
        {
            var services = new ServiceCollection();
            services.AddSingleton<IRef, Ref>();
            services.AddSingleton<IEventHub, EventHub>();
            services.AddSingleton<IActiveUser, ActiveUser>();
            services.AddSingleton<ITClickCallerHubService, TClickCallerHubService>();
            services.AddTransient<IInfoSchemaRepository>(_ => new InfoSchemaRepository(HospitalConnectionString()));
            services.AddTransient<ILogService, LogService>();
            services.AddTransient<IFixedFormAuthRepository, FixedFormAuthRepository>();
            services.AddTransient<IFixedFormAuthService, FixedFormAuthService>();
            return services;
        }

        public IServiceProvider ConfigureServices() => CreateServiceCollection().BuildServiceProvider();

        /// <summary>The connection string of the program's open connection, password included.</summary>
        static string HospitalConnectionString() => modCommon.myCon.ConnectionString;
    }

    /// <summary>The modules behind IRef, each created from its file in the program's folder.</summary>
    public class Ref : IRef
    {
        public IChsMain ChsMain => (IChsMain)modCommon.DllRef("chsMain.exe", "ChsMain");
        public ICspEMRWardRecord CspEMRWardRecord => (ICspEMRWardRecord)modCommon.DllRef("cspEMRWardRecord.dll", "clsEMRWardRecode");
        public ICspLogs CspLogs => (ICspLogs)modCommon.DllRef("cspLogs.dll", "CspLogs");
        public ICspSeek CspSeek => (ICspSeek)modCommon.DllRef("cspSeek.dll", "clsSeek");
    }
}
