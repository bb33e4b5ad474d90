/*
 * Registers the app's Refit API clients, view models and services with the dependency injection
 * container. Clients and view models are transient, so each resolution gives a new object. The
 * services are singletons, so their state, such as a dialog owner or a loaded licence, is shared
 * by every consumer. Each client is built at resolution time from the current AppConfig settings.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Refit;
using Soltatix.ApiClients.Declarations;
using Soltatix.App.Config;
using Soltatix.App.Services;
using Soltatix.App.ViewModels;
using Soltatix.App.ViewModels.Pages;

namespace Soltatix.App.Extensions;

public static class ServiceCollectionExtensions
{
    public static void AddApiClients(this IServiceCollection services)
    {
        // The token is read each time the getter runs, not at registration, so a token stored
        // after login is used by clients built earlier. A missing token gives an empty string.
        var restSettings = new RefitSettings
        {
            AuthorizationHeaderValueGetter = (_, _) => ValueTask.FromResult(AppConfig.Instance.AccessToken ?? string.Empty),
        };
        
        services.AddTransient<IAuthApiClient>(_ => ConstructApiClient<IAuthApiClient>());
        services.AddTransient<IBranchesApiClient>(_ => ConstructApiClient<IBranchesApiClient>());
        services.AddTransient<IEmployeesApiClient>(_ => ConstructApiClient<IEmployeesApiClient>());
        services.AddTransient<IDepartmentsApiClient>(_ => ConstructApiClient<IDepartmentsApiClient>());
        services.AddTransient<INmsServersApiClient>(_ => ConstructApiClient<INmsServersApiClient>());
        services.AddTransient<IUsersApiClient>(_ => ConstructApiClient<IUsersApiClient>());
        services.AddTransient<IUpdatesApiClient>(_ => ConstructApiClient<IUpdatesApiClient>());
        return;

        T ConstructApiClient<T>() where T : class
        {
            // This check runs when a client is resolved, not when it is registered, so a null
            // BackendUrl throws only on first use.
            if (AppConfig.Instance.BackendUrl is null)
            {
                throw new InvalidOperationException("Backend URL is not set");
            }
            
            return RestService.For<T>(AppConfig.Instance.BackendUrl, restSettings);
        }
    }

    public static void AddViewModels(this IServiceCollection services)
    {
        services.AddTransient<LoginWindowViewModel>();
        services.AddTransient<MainWindowViewModel>();
        services.AddTransient<BranchesPageViewModel>();
        services.AddTransient<EmployeesPageViewModel>();
        services.AddTransient<NmsServersPageViewModel>();
        services.AddTransient<UserManagementPageViewModel>();
    }

    public static void AddServices(this IServiceCollection services)
    {
        services.AddSingleton<LogLevelService>();
        services.AddSingleton<AppWindowManager>();
        services.AddSingleton<DialogService>();
        services.AddSingleton<LicenseAccessor>();
    }
}
