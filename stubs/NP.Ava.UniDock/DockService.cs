// Stand-in for the NP.Ava.UniDock dock library (not served): the dock service and dock item view
// models the app uses. DockManager puts each dock item view model into the tabbed group whose DockId
// is its DefaultDockGroupId, and selects the item whose IsSelected is set.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Avalonia.Controls.Templates;
using NP.Ava.UniDock;

namespace NP.Ava.UniDockService
{
    public interface IUniDockService
    {
        ObservableCollection<DockItemViewModelBase> DockItemsViewModels { get; set; }
    }

    public class DockItemViewModelBase : INotifyPropertyChanged
    {
        private bool _isSelected;

        public event PropertyChangedEventHandler? PropertyChanged;

        public string? DockId { get; set; }
        public object? Header { get; set; }
        public string? HeaderContentTemplateResourceKey { get; set; }
        public string? DefaultDockGroupId { get; set; }
        public bool IsActive { get; set; }
        public bool IsDockVisible { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The content shown in the item's tab.
        /// </summary>
        public virtual object? Content => null;

        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public class DockItemViewModel<TViewModel> : DockItemViewModelBase
    {
        public TViewModel? TheVM { get; set; }

        public override object? Content => TheVM;
    }
}

namespace NP.Ava.UniDock
{
    using NP.Ava.UniDockService;

    /// <summary>
    /// One tab of a tabbed group: its header and the content shown while it is selected.
    /// </summary>
    public class DockItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        public DockItem(DockItemViewModelBase viewModel)
        {
            ViewModel = viewModel;
        }

        public DockItemViewModelBase ViewModel { get; }
        public string? DockId => ViewModel.DockId;
        public object? Header => ViewModel.Header;
        public IDataTemplate? HeaderTemplate { get; set; }
        public object? Content => ViewModel.Content;
        public IDataTemplate? ContentTemplate => null;
        public object? DockDataContext => ViewModel;

        internal void Refresh() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
    }

    public class DockManager : IUniDockService
    {
        private readonly List<TabbedDockGroup> _groups = [];
        private ObservableCollection<DockItemViewModelBase> _dockItemsViewModels = [];

        public DockManager()
        {
            _dockItemsViewModels.CollectionChanged += OnViewModelsChanged;
        }

        public ObservableCollection<DockItemViewModelBase> DockItemsViewModels
        {
            get => _dockItemsViewModels;
            set
            {
                _dockItemsViewModels.CollectionChanged -= OnViewModelsChanged;
                foreach (var group in _groups)
                    group.Items.Clear();
                _dockItemsViewModels = value;
                _dockItemsViewModels.CollectionChanged += OnViewModelsChanged;
                foreach (var viewModel in value)
                    Place(viewModel);
            }
        }

        internal void Register(TabbedDockGroup group)
        {
            if (_groups.Contains(group))
                return;
            _groups.Add(group);
            foreach (var viewModel in _dockItemsViewModels.Where(vm => vm.DefaultDockGroupId == group.DockId))
                Place(viewModel);
        }

        private void OnViewModelsChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (DockItemViewModelBase viewModel in e.OldItems ?? Array.Empty<object>())
            {
                viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                foreach (var group in _groups)
                    group.Remove(viewModel);
            }

            foreach (DockItemViewModelBase viewModel in e.NewItems ?? Array.Empty<object>())
                Place(viewModel);
        }

        private void Place(DockItemViewModelBase viewModel)
        {
            var group = _groups.FirstOrDefault(g => g.DockId == viewModel.DefaultDockGroupId);
            if (group is null || group.Items.Any(i => i.ViewModel == viewModel))
                return;

            viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
            group.Add(viewModel);
        }

        private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(DockItemViewModelBase.IsSelected) || sender is not DockItemViewModelBase { IsSelected: true } viewModel)
                return;

            foreach (var group in _groups)
                group.Select(viewModel);
        }
    }
}
