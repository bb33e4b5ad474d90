/*
 * Page view model that loads branches and departments from the API into two observable collections
 * and lets the user create either one through a form dialog. InitializeAsync first lets the base
 * class set up notifications and then calls ReloadData. Each create command opens a dialog and
 * posts the submitted model, and on success it reloads both lists. A failed request shows an error
 * notification and stops, leaving any collections it has not reached unchanged.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Refit;
using Soltatix.App.Models;
using Soltatix.App.Services;
using Soltatix.ApiClients.Declarations;
using Soltatix.ApiProtocol.Branch;
using Soltatix.ApiProtocol.Department;
using Soltatix.App.ViewModels.Forms;

namespace Soltatix.App.ViewModels.Pages;

public partial class BranchesPageViewModel : ViewModelBase
{
    /// <summary>
    /// Used both to list all branches in ReloadData and to create a branch from the form.
    /// </summary>
    private readonly IBranchesApiClient _branchesApiClient;
    private readonly IDepartmentsApiClient _departmentsApiClient;
    private readonly DialogService _dialogService;

    public BranchesPageViewModel(
        IBranchesApiClient branchesApiClient, 
        IDepartmentsApiClient departmentsApiClient, 
        DialogService dialogService
        ) : base("Branches")
    {
        _branchesApiClient = branchesApiClient;
        _departmentsApiClient = departmentsApiClient;
        _dialogService = dialogService;
        // The collections start empty so the bound tables have a source before the first load.
        // ReloadData clears and refills these same instances rather than replacing them.
        _branches = [];
        _departments = [];
    }

    /// <summary>
    /// The toolkit generator turns this field into a public Branches property that raises change
    /// notifications.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<BranchTableDto> _branches;

    [ObservableProperty]
    private ObservableCollection<DepartmentTableDto> _departments;

    public override async ValueTask InitializeAsync(Control owner)
    {
        // The base call must come first because it creates the notification manager. Without it,
        // the Notify calls in ReloadData throw.
        await base.InitializeAsync(owner);

        // Load data.
        await ReloadData();
    }

    private async Task ReloadData()
    {
        var branchesResponse = await _branchesApiClient.GetAll();

        // On failure the departments are never requested, and the Branches already on screen stay
        // as they were.
        if (!branchesResponse.IsSuccessful)
        {
            NotifyError("Failed to get branches: " + branchesResponse.ReasonPhrase);
            return;
        }

        // The list is cleared only after a successful response, so a failed reload keeps the
        // previous rows. Refilling the same collection keeps the existing binding.
        Branches.Clear();
        foreach (var branchResponse in branchesResponse.Content!)
        {
            Branches.Add(BranchTableDto.FromResponse(branchResponse));
        }

        NotifyInfo($"Loaded {Branches.Count} branches.");

        // Departments are fetched only after branches succeed. If this call fails, the new
        // branches are shown next to the old departments.
        var departmentsResponse = await _departmentsApiClient.GetAll();
        if (!departmentsResponse.IsSuccessful)
        {
            NotifyError("Failed to get departments: " + departmentsResponse.ReasonPhrase);
            return;
        }

        Departments.Clear();
        foreach (var departmentResponse in departmentsResponse.Content!)
        {
            Departments.Add(DepartmentTableDto.FromResponse(departmentResponse));
        }

        NotifyInfo($"Loaded {Departments.Count} departments.");
    }

    [RelayCommand]
    private async Task OpenNewBranchForm()
    {
        // The dialog returns how it was closed together with the edited form model, which starts
        // with an empty Name.
        var (closingStrategy, data) = await _dialogService.OpenFormAsync<BranchRequestDto>(
            formViewModel: new BranchFormViewModel
            {
                FormModel = new BranchRequestDto { Name = "" }
            }
        );

        // Any closing strategy other than Submit is reported as a cancellation.
        if (closingStrategy == FormDialogClosingStrategy.Submit)
        {
            var response = await _branchesApiClient.Create(data);
            if (!response.IsSuccessful)
            {
                NotifyError("Failed to create branch: " + response.ReasonPhrase);
                return;
            }

            NotifySuccess($"Created new branch \"{data.Name}\" successfully");
            // Both lists are reloaded so the new branch shows up, which adds two more Info
            // notifications after the success one.
            await ReloadData();
        }
        else NotifyInfo("Operation cancelled");
    }

    [RelayCommand]
    private async Task OpenNewDepartmentForm()
    {
        var (closingStrategy, data) = await _dialogService.OpenFormAsync<DepartmentRequestDto>(
            formViewModel: new DepartmentFormViewModel
            {
                FormModel = new DepartmentRequestDto { Name = "" }
            }
        );

        if (closingStrategy == FormDialogClosingStrategy.Submit)
        {
            // Same flow as branch creation, but posted to the departments client.
            var response = await _departmentsApiClient.Create(data);
            if (!response.IsSuccessful)
            {
                NotifyError("Failed to create department: " + response.ReasonPhrase);
                return;
            }

            NotifySuccess($"Created new department \"{data.Name}\" successfully");
            await ReloadData();
        }
        else NotifyInfo("Operation cancelled");
    }
}
