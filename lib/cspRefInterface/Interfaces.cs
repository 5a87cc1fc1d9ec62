// cspRefInterface: service interfaces loaded by file name (DI builder, slow-query reporting).
using System;
using Microsoft.Extensions.DependencyInjection;

namespace cspRefInterface.Interfaces
{
    /// <summary>Builds the program's service container.</summary>
    public interface IServiceBuilder
    {
        IServiceCollection CreateServiceCollection();
        IServiceProvider ConfigureServices();
    }

    /// <summary>Runs a query and reports it when it runs long.</summary>
    public interface ISlowQueryService
    {
        T UploadSlowQuery<T>(string sql, Func<T> query);
        void UploadSlowQuery(string sql, Action query);
    }
}
