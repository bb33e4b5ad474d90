using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Soltatix.ApiProtocol.Branch;
using Soltatix.ApiProtocol.Department;
using Soltatix.App.Models;
using Soltatix.App.Services;

namespace Soltatix.App.ViewModels.Forms;

public partial class EmployeeFormViewModel(DialogService dialogService) : FormViewModelBase<CustomEmployeeRequestDto>("Employee")
{
    /// <summary>
    /// These option lists stay empty until the caller fills them.
    /// </summary>
    public List<BranchResponseDto> Branches { get; set; } = [];
    public List<DepartmentResponseDto> Departments { get; set; } = [];

    /// <summary>
    /// Adds the picked files to the photos already selected; a cancelled picker adds nothing.
    /// </summary>
    [RelayCommand]
    private async Task SelectPhotos()
    {
        foreach (var file in await dialogService.OpenFileSelectionDialogAsync())
        {
            FormModel.SelectedPhotos.Add(file);
        }
    }

    [RelayCommand]
    private void ClearPhotos()
    {
        // Clears only the selection list.
        FormModel.SelectedPhotos.Clear();
    }
}
