using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Soltatix.App.ViewModels.Pages;

namespace Soltatix.App.Views.Pages;

public partial class NmsServersPageView : SoltatixPageView
{
    private NmsServersPageViewModel? _subscribedVm;

    public NmsServersPageView()
    {
        InitializeComponent();
    }

    protected override void OnPageViewLoaded(object? sender, RoutedEventArgs e)
    {
        base.OnPageViewLoaded(sender, e);
        
        // When the ViewModel is ready, build the grouped collection
        if (DataContext is NmsServersPageViewModel vm)
        {
            // Wire up the converter to the VM so it can resolve the servers from their ids
            if (Resources["IdToNmsServerConverter"] is IdToNmsServerConverter converter)
            {
                // The group header template binds its DataContext through this converter, so it
                // needs the page view model before grouped rows render.
                converter.PageVm = vm;
            }

            // Subscribed once per view model, so loading the page again adds no second handler.
            if (ReferenceEquals(_subscribedVm, vm)) return;
            _subscribedVm = vm;

            // Listen for when the ViewModel finishes loading the list of servers and cameras
            vm.PropertyChanged += (_, args) =>
            {
                // Other property changes must not rebuild the grouped view.
                if (args.PropertyName != nameof(NmsServersPageViewModel.Initialized)) return;
                
                // Setting ItemsSource here replaces the XAML binding to NmsCameras; while
                // Initialized is false the grid keeps the ungrouped list.
                if (vm.Initialized)
                {
                    // Wrap the NmsCameras list in a DataGridCollectionView
                    var view = new DataGridCollectionView(vm.NmsCameras);
                    
                    // Tell the view to group the cameras by their NmsServerId
                    view.GroupDescriptions.Add(new DataGridPathGroupDescription("NmsServerId"));
                    
                    // Push the grouped view into the DataGrid
                    CamerasGrid.ItemsSource = view;
                }
            };
        }
    }
}
