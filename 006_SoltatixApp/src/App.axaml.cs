using System;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Microsoft.Extensions.DependencyInjection;
using Soltatix.ApiClients.Declarations;
using Soltatix.App.Extensions;
using Soltatix.App.Services;

namespace Soltatix.App;

public partial class App : Application
{
    public IServiceProvider Services { get; private set; } = null!;

    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        var services = new ServiceCollection();
        services.AddApiClients();
        services.AddViewModels();
        services.AddServices();
        // The login window asks for these lazily, so the API client is built with the backend
        // address typed on the form and the window manager only once it is needed.
        services.AddTransient(sp => new Lazy<IAuthApiClient>(sp.GetRequiredService<IAuthApiClient>));
        services.AddTransient(sp => new Lazy<AppWindowManager>(sp.GetRequiredService<AppWindowManager>));
        Services = services.BuildServiceProvider();

        Program.ConfigureLogging(Services.GetRequiredService<LogLevelService>());

        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            desktop.MainWindow = Services.GetRequiredService<AppWindowManager>().OpenLoginWindow();
        }

        base.OnFrameworkInitializationCompleted();
    }
}
