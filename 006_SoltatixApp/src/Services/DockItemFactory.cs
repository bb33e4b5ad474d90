/*
 * Opens a view model as a tab in the dock, or selects its tab if one with the same dock id already
 * exists. The view model is taken from the service provider only when a new tab is made.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using NP.Ava.UniDockService;
using Soltatix.App.ViewModels;

namespace Soltatix.App.Services;

public class DockItemFactory
{
    private readonly IUniDockService _dockService;
    private readonly IServiceProvider _serviceProvider;

    public DockItemFactory(IUniDockService dockService, IServiceProvider serviceProvider)
    {
        _dockService = dockService;
        _serviceProvider = serviceProvider;
    }

    public Task Open<TViewModel>(string dockGroup, string? idSuffix = null) where TViewModel : ViewModelBase
    {
        // The id is the view model's full type name with the suffix appended after a colon. For
        // example, type A.B with suffix 7 gives A.B:7, so one type can have several tabs.
        var dockId = typeof(TViewModel).FullName!;

        if (idSuffix is not null)
            dockId = $"{dockId}:{idSuffix}";

        var tab = _dockService.DockItemsViewModels.FirstOrDefault(vm => vm.DockId == dockId);
        if (tab is not null)
        {
            tab.IsSelected = true;
            return Task.CompletedTask;
        }
        
        var newVm = _serviceProvider.GetRequiredService<TViewModel>();

        var newTab = new DockItemViewModel<TViewModel>()
        {
            DockId = dockId,
            Header = newVm.Title,
            HeaderContentTemplateResourceKey =  "PageHeaderTemplate",
            DefaultDockGroupId = dockGroup,
            IsSelected = true,
            IsActive = true,
            IsDockVisible = true,
            TheVM = newVm,
        };

        _dockService.DockItemsViewModels.Add(newTab);
        
        return Task.CompletedTask;
    }
}
