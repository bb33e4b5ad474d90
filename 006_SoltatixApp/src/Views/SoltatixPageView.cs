using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Serilog;
using Soltatix.App.ViewModels;

namespace Soltatix.App.Views;

/// <summary>
/// Base of the page views: once loaded, the page's view model initializes against this view.
/// </summary>
public class SoltatixPageView : UserControl
{
    public SoltatixPageView()
    {
        Loaded += OnPageViewLoaded;
    }

    protected virtual async void OnPageViewLoaded(object? sender, RoutedEventArgs e)
    {
        if (DataContext is not ViewModelBase vm)
            return;

        // Nothing awaits this handler, so errors are only logged here.
        try
        {
            await vm.InitializeAsync(this);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error initializing {View}", GetType().Name);
        }
    }
}
