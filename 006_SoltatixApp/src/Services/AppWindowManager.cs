using System;
using Microsoft.Extensions.DependencyInjection;
using Soltatix.App.ViewModels;
using Soltatix.App.Views;

namespace Soltatix.App.Services;

/// <summary>
/// Opens the app's windows, each with its view model from the container.
/// </summary>
public class AppWindowManager(IServiceProvider serviceProvider)
{
    public LoginWindow OpenLoginWindow()
    {
        var loginWindow = new LoginWindow { DataContext = serviceProvider.GetRequiredService<LoginWindowViewModel>() };
        loginWindow.Show();
        return loginWindow;
    }

    public MainWindow OpenMainWindow()
    {
        var mainWindow = new MainWindow { DataContext = serviceProvider.GetRequiredService<MainWindowViewModel>() };
        mainWindow.Show();
        return mainWindow;
    }
}
