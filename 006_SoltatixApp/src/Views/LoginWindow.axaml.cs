/*
 * When the window loads with a LoginWindowViewModel as DataContext, it queues the view model's
 * async initialization on the UI dispatcher, passing the window itself, and logs any failure; the
 * close handler closes the window.
 */
using System;
using Avalonia.Controls;
using Avalonia.Threading;
using Serilog;
using Soltatix.App.ViewModels;

namespace Soltatix.App.Views;

public partial class LoginWindow : Window
{
    public LoginWindow()
    {
        InitializeComponent();
    }

    private void LoginWindowLoaded(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        // Defer initialization to the next UI cycle
        if (DataContext is not LoginWindowViewModel vm)
            return;

        // Any other DataContext skips initialization silently; exceptions from InitializeAsync are
        // caught and logged here rather than escaping the posted callback.
        Dispatcher.UIThread.Post(
            async () =>
            {
                try
                {
                    await vm.InitializeAsync(this);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error initializing LoginWindow");
                }
            }
        );
    }

    private void CloseClicked(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        Close();
    }
}
