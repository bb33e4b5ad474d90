/*
 * Page view model for employees: it loads employees, branches and departments, joins the branch
 * and department names into table rows, and drives the create and edit dialogs, photo upload and
 * photo deletion. ReloadData fetches the three lists in order and stops at the first failure. It
 * caches the branch and department lists so the form dialogs can offer them as choices. After a
 * create or edit, photos are uploaded as a separate multipart request, then the table is reloaded
 * and LoadEmployeePhotos fetches the employee again to fill SelectedEmployee, which
 * DeleteEmployeePhoto relies on. InitializeAsync must run before any command, because every
 * notification needs the base manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Refit;
using Soltatix.App.Models;
using Soltatix.App.Services;
using Soltatix.App.ViewModels.Forms;
using Soltatix.ApiClients.Declarations;
using Soltatix.ApiProtocol.Branch;
using Soltatix.ApiProtocol.Department;
using Soltatix.ApiProtocol.Employee;

namespace Soltatix.App.ViewModels.Pages;

public partial class EmployeesPageViewModel : ViewModelBase
{
    private readonly IEmployeesApiClient _employeesApiClient;
    private readonly IBranchesApiClient _branchesApiClient;
    private readonly IDepartmentsApiClient _departmentsApiClient;
    private readonly DialogService _dialogService;



    public EmployeesPageViewModel(
        IEmployeesApiClient employeesApiClient,
        IBranchesApiClient branchesApiClient,
        IDepartmentsApiClient departmentsApiClient,
        DialogService dialogService
        ) : base("Employees")
    {
        _employeesApiClient = employeesApiClient;
        _branchesApiClient = branchesApiClient;
        _departmentsApiClient = departmentsApiClient;
        _dialogService = dialogService;
        // All three start empty. _branches and _departments are plain lists that ReloadData later
        // replaces wholesale.
        _employees = [];
        _branches = [];
        _departments = [];
    }

    public override async ValueTask InitializeAsync(Control owner)
    {
        await base.InitializeAsync(owner);

        // Load data.
        await ReloadData();
    }
    
    private async Task ReloadData()
    {
        // Employees are requested first, but the rows are built only after branches and
        // departments also succeed, because each row needs their names.
        var employeesResponse = await _employeesApiClient.GetAll();
        if (!employeesResponse.IsSuccessful)
        {
            NotifyError("Failed to get employees: " + employeesResponse.ReasonPhrase);
            return;
        }
        
        var branchesResponse = await _branchesApiClient.GetAll();
        if (!branchesResponse.IsSuccessful)
        {
            NotifyError("Failed to get branches: " + branchesResponse.ReasonPhrase);
            return;
        }
        // The cached list is replaced by the response list itself, and the form dialogs opened
        // later receive this instance.
        _branches = branchesResponse.Content!;
        
        var departmentsResponse = await _departmentsApiClient.GetAll();
        if (!departmentsResponse.IsSuccessful)
        {
            NotifyError("Failed to get departments: " + departmentsResponse.ReasonPhrase);
            return;
        }
        _departments = departmentsResponse.Content!;

        Employees.Clear();
        foreach (var employee in employeesResponse.Content!)
        {
            // Each row looks up names by id. For example, an employee with BranchId 3 gets the
            // Name of the branch whose Id equals 3. First throws InvalidOperationException if no
            // branch or department has the employee's id.
            Employees.Add(new EmployeeTableDto
            {
                Id = employee.Id,
                FullName = employee.FullName,
                BranchId = employee.BranchId,
                BranchName = branchesResponse.Content!.First(b => b.Id == employee.BranchId).Name,
                DepartmentId = employee.DepartmentId,
                DepartmentName = departmentsResponse.Content!.First(d => d.Id == employee.DepartmentId).Name,
            });
        }

        NotifyInfo($"Loaded {Employees.Count} employees.");
    }
    
    [ObservableProperty]
    private ObservableCollection<EmployeeTableDto> _employees;

    /// <summary>
    /// Set only by LoadEmployeePhotos, and DeleteEmployeePhoto throws while it is null.
    /// </summary>
    [ObservableProperty] 
    private EmployeeTableDto? _selectedEmployee;

    private List<BranchResponseDto> _branches;
    private List<DepartmentResponseDto> _departments;

    [RelayCommand]
    private async Task OpenNewEmployeeForm(Control root)
    {
        // The form starts with an empty name and default branch and department ids. The dialog is
        // opened for the given root control.
        var (result, data) = await _dialogService.OpenFormAsync<CustomEmployeeRequestDto>(
            formViewModel: new EmployeeFormViewModel(_dialogService)
            {
                Branches = _branches,
                Departments = _departments,
                FormModel = new CustomEmployeeRequestDto
                {
                    FullName = "",
                    BranchId = default,
                    DepartmentId = default,
                },
            },
            owner: root);

        if (result == FormDialogClosingStrategy.Submit)
        {
            // Create employee
            var createEmployeeResponse = await _employeesApiClient.Create(data);
            if (!createEmployeeResponse.IsSuccessful)
            {
                NotifyError("Failed to create employee: " + createEmployeeResponse.ReasonPhrase);
                return;
            }
            
            // With no selected photos the upload request is skipped entirely.
            if (data.SelectedPhotos.Count > 0)
            {
                // Upload photos from the form.
                var uploadPhotosResponse =
                    await UploadEmployeePhotos(data, createEmployeeResponse.Content!.Id);

                // UploadPhotos returns a raw HttpResponseMessage, so the check uses
                // IsSuccessStatusCode instead of Refit's IsSuccessful.
                if (!uploadPhotosResponse.IsSuccessStatusCode)
                {
                    NotifyError("Failed to upload photos for employee: " + uploadPhotosResponse.ReasonPhrase);
                    // The employee was created all the same, so the table shows it.
                    await ReloadData();
                    return;
                }
            }

            NotifySuccess($"Employee \"{data.FullName}\" created successfully");
            await ReloadData();
            
            // Load photos for employee that was just created.
            await LoadEmployeePhotos(createEmployeeResponse.Content!.Id);
        }
        else
        {
            // Cancellation shows the notification through the manager directly, so, unlike
            // NotifyInfo, nothing is logged. The ! assumes InitializeAsync has already run.
            WindowNotificationManager!.Show(
                new Avalonia.Controls.Notifications.Notification(
                    "Info",
                    "Employee creation cancelled",
                    Avalonia.Controls.Notifications.NotificationType.Information
                )
            );
        }
    }

    [RelayCommand]
    private async Task LoadEmployeePhotos(int employeeId)
    {
        // Fetches the single employee because Photos comes from the GetById response, not from the
        // table rows.
        var employeeResponse = await _employeesApiClient.GetById(employeeId);
        if (!employeeResponse.IsSuccessful)
        {
            NotifyError("Failed to get employee: " + employeeResponse.ReasonPhrase);
            return;
        }

        var employee = employeeResponse.Content!;
        // Builds a new object instead of reusing the table row. The branch and department names
        // are the literal text "skip", not looked up from the cached lists.
        SelectedEmployee = new EmployeeTableDto
        {
            Id = employee.Id,
            FullName = employee.FullName,
            BranchId = employee.BranchId,
            DepartmentId = employee.DepartmentId,
            BranchName = "skip",
            DepartmentName = "skip",
            Photos = employee.Photos,
        };
    }
    
    [RelayCommand]
    private async Task DeleteEmployeePhoto(int photoId)
    {
        // Throws instead of notifying when no employee has been loaded, since the delete request
        // needs that employee's Id.
        if (SelectedEmployee is null)
            throw new InvalidOperationException("Selected employee is not set");
        
        // The photo is addressed by the selected employee's Id together with photoId. The raw
        // HttpResponseMessage is checked by its status code.
        var response = await _employeesApiClient.DeletePhoto(SelectedEmployee.Id, photoId);
        if (!response.IsSuccessStatusCode)
        {
            NotifyError("Failed to delete photo: " + response.ReasonPhrase);
            return;
        }
        
        // After a successful delete the employee is fetched again so Photos no longer lists the
        // removed photo.
        NotifySuccess("Photo deleted successfully");
        
        // Load photos for same employee
        await LoadEmployeePhotos(SelectedEmployee.Id);
    }

    
    [RelayCommand]
    private async Task OpenEditEmployeeForm(int employeeId)
    {
        // The form is pre-filled from the current table row. First throws if the table no longer
        // holds a row with this id.
        var employee = Employees.First(e => e.Id == employeeId);
    
        // Unlike creation, no owner control is passed to this dialog.
        var (result, data) = await _dialogService.OpenFormAsync<CustomEmployeeRequestDto>(
            formViewModel: new EmployeeFormViewModel(_dialogService)
            {
                Branches = _branches,
                Departments = _departments,
                FormType = FormType.Edit, // Set Edit mode
                FormModel = new CustomEmployeeRequestDto
                {
                    FullName = employee.FullName,
                    BranchId = employee.BranchId,
                    DepartmentId = employee.DepartmentId,
                },
            });

        if (result == FormDialogClosingStrategy.Submit)
        {
            // Update employee
            var updateEmployeeResponse = await _employeesApiClient.Update(employeeId, data);
            if (!updateEmployeeResponse.IsSuccessful)
            {
                NotifyError("Failed to update employee: " + updateEmployeeResponse.ReasonPhrase);
                return;
            }

            if (data.SelectedPhotos.Count > 0)
            {
                // Upload photos from the form.
                var uploadPhotosResponse = await UploadEmployeePhotos(data, employeeId);

                if (!uploadPhotosResponse.IsSuccessStatusCode)
                {
                    NotifyError("Failed to upload photos for employee: " + uploadPhotosResponse.ReasonPhrase);
                    return;
                }
            }

            NotifySuccess($"Employee \"{data.FullName}\" updated successfully");
            await ReloadData();
            
            // Refresh photos for edited employee
            await LoadEmployeePhotos(employeeId);
        }
        else
        {
            NotifyInfo("Operation cancelled");
        }
    }

    /// <summary>
    /// Turns the picked storage files into multipart file parts. A file whose TryGetLocalPath
    /// returns null is dropped, so picking two files where one has no local path uploads one. Every
    /// part is labeled image/jpeg, whatever the file's type.
    /// </summary>
    private async Task<HttpResponseMessage> UploadEmployeePhotos(CustomEmployeeRequestDto data, int employeeId)
    {
        var photoParts = data.SelectedPhotos
            .Select(p =>
            {
                var path = p.TryGetLocalPath();
                if (path is null) return null;
            
                return new FileInfoPart(
                    new FileInfo(path),
                    p.Name,
                    "image/jpeg" // For now, assume JPEG
                );
            })
            .Where(p => p is not null)
            .ToList()!;

        // The request is still sent when every file was dropped and the list is empty.
        return await _employeesApiClient.UploadPhotos(employeeId, photoParts);
    }
}
