/*
 * Once the window has loaded, its view model receives the dock service from the window's resources
 * and is initialized asynchronously on the UI thread, with any failure logged.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using Avalonia.Interactivity;
using NP.Ava.UniDockService;
using Serilog;
using Soltatix.App.Services;
using Soltatix.App.ViewModels;

namespace Soltatix.App.Views
{
    /// <summary>
    /// Main application window with docking support
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly IUniDockService _uniDockService;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // Get dock service from resources - same instance used in XAML
            _uniDockService = (IUniDockService)this.FindResource("TheDockManager")!;
            // Gives the service an empty item collection before any view model uses it.
            _uniDockService.DockItemsViewModels = new ObservableCollection<DockItemViewModelBase>();
        }

        private void Control_OnLoaded(object? sender, RoutedEventArgs e)
        {
            if (Avalonia.Controls.Design.IsDesignMode) return;

            // With no MainWindowViewModel as data context, nothing is initialized.
            if(DataContext is not MainWindowViewModel vm)
                return;
            
            // Posting runs the work after this handler returns, and errors from the awaited call
            // are logged rather than rethrown.
            Avalonia.Threading.Dispatcher.UIThread.Post(async () =>
            {
                try
                {
                    // The service is set first so that it is available during InitializeAsync.
                    vm.UniDockService = _uniDockService;
                    await vm.InitializeAsync(this);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error initializing MainWindow");
                }
            });
        }
    }
}
