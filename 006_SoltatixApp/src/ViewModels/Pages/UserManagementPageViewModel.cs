using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Soltatix.ApiClients.Declarations;
using Soltatix.ApiProtocol.Permission;
using Soltatix.ApiProtocol.UserDtos;
using Soltatix.App.Models;
using Soltatix.App.Services;
using Soltatix.App.ViewModels.Forms;
using Soltatix.Utils.Dtos;

namespace Soltatix.App.ViewModels.Pages;

public partial class UserManagementPageViewModel : ViewModelBase
{
    private readonly IUsersApiClient _usersApiClient;
    private readonly DialogService _dialogService;
    /// <summary>
    /// Replaced only when both the users and the keys load.
    /// </summary>
    private List<PermissionKeyResponseDto> _permissionKeys = [];

    public UserManagementPageViewModel(IUsersApiClient usersApiClient, DialogService dialogService) : base("User Management")
    {
        _usersApiClient = usersApiClient;
        _dialogService = dialogService;
    }

    [ObservableProperty]
    private ObservableCollection<UserTableDto> _users = [];

    [ObservableProperty]
    private UserTableDto? _selectedUser;

    [ObservableProperty]
    private ObservableCollection<LabelledPermissionsContext> _permissionGroups = [];

    public override async ValueTask InitializeAsync(Control owner)
    {
        await base.InitializeAsync(owner);

        await ReloadData();
    }

    /// <summary>
    /// Users and the permission keys there are to give are fetched together; a failure of either
    /// keeps the previous lists.
    /// </summary>
    private async Task ReloadData()
    {
        var usersResponse = await _usersApiClient.AllUsers();
        if (!usersResponse.IsSuccessful)
        {
            NotifyError("Failed to get users: " + usersResponse.ReasonPhrase);
            return;
        }

        // Fetched only after users succeed. Both lists are assigned together below, so either
        // failure leaves both as they were.
        var permissionsResponse = await _usersApiClient.Permissions();
        if (!permissionsResponse.IsSuccessful)
        {
            NotifyError("Failed to get permissions: " + permissionsResponse.ReasonPhrase);
            return;
        }

        // Content is taken as present on any successful response.
        _permissionKeys = permissionsResponse.Content!;
        Users = new ObservableCollection<UserTableDto>(usersResponse.Content!.Select(UserTableDto.FromResponse));
        NotifyInfo($"Loaded {Users.Count} users.");
    }

    /// <summary>
    /// Shows the user's permissions grouped by resource: one row per resource with its Read and
    /// Write keys, ticked where the user holds them.
    /// </summary>
    [RelayCommand]
    private Task SelectUser(UserTableDto user)
    {
        SelectedUser = user;
        // The keys the user holds, used for the ticks below.
        var held = user.Permissions.Select(p => p.Key).ToHashSet();

        PermissionGroups = new ObservableCollection<LabelledPermissionsContext>(_permissionKeys
            .Where(k => PermissionKey.TryParse(k.Key, out _))
            .GroupBy(k => PermissionKey.Parse(k.Key).ResourceName)
            .Select(resourceGroup => new LabelledPermissionsContext(resourceGroup.Key, resourceGroup
                .GroupBy(k => PermissionKey.Parse(k.Key).ResourceId)
                .Select(entity =>
                {
                    // A row missing its Read or Write key gets the empty string in its place.
                    var readKey = entity.Select(k => k.Key).FirstOrDefault(k => PermissionKey.Parse(k).AccessType == AccessType.Read) ?? "";
                    var writeKey = entity.Select(k => k.Key).FirstOrDefault(k => PermissionKey.Parse(k).AccessType == AccessType.Write) ?? "";
                    // The row label comes from the first key in the group.
                    return new PermissionUiContext(entity.First().Label, readKey, writeKey, held.Contains(readKey), held.Contains(writeKey));
                })
                .ToList())));

        return Task.CompletedTask;
    }

    /// <summary>
    /// Gives the keys ticked since the user was selected and removes the ones unticked.
    /// </summary>
    [RelayCommand]
    private async Task Save()
    {
        if (SelectedUser is null)
        {
            NotifyWarning("Select a user first");
            return;
        }

        // Can* is the tick now and Had* the state at selection. A read tick removed and a write
        // tick added gives one key to remove and one to give.
        var rows = PermissionGroups.SelectMany(g => g.Permissions).ToList();
        var toGive = rows.Where(r => r.CanRead && !r.HadRead).Select(r => r.ReadKey)
            .Concat(rows.Where(r => r.CanWrite && !r.HadWrite).Select(r => r.WriteKey)).ToList();
        var toRemove = rows.Where(r => !r.CanRead && r.HadRead).Select(r => r.ReadKey)
            .Concat(rows.Where(r => !r.CanWrite && r.HadWrite).Select(r => r.WriteKey)).ToList();

        // Calls are skipped when there is nothing to change. Giving runs first, so a failed give
        // stops before any removal.
        if (toGive.Count > 0)
        {
            var giveResponse = await _usersApiClient.GivePermissions(new UserPermissionDto(SelectedUser.Id, toGive));
            if (!giveResponse.IsSuccessful)
            {
                NotifyError("Failed to give permissions: " + giveResponse.ReasonPhrase);
                return;
            }
        }

        if (toRemove.Count > 0)
        {
            // The response is disposed after its status is checked.
            using var removeResponse = await _usersApiClient.RemovePermissions(new UserPermissionDto(SelectedUser.Id, toRemove));
            if (!removeResponse.IsSuccessStatusCode)
            {
                NotifyError("Failed to remove permissions: " + removeResponse.ReasonPhrase);
                return;
            }
        }

        NotifySuccess($"Saved permissions of \"{SelectedUser.Username}\"");
        // ReloadData replaces Users with new objects, so the user is found again by id. If it is
        // no longer listed, nothing is reselected.
        var userId = SelectedUser.Id;
        await ReloadData();
        if (Users.FirstOrDefault(u => u.Id == userId) is { } user)
        {
            await SelectUser(user);
        }
    }

    [RelayCommand]
    private async Task NewUser()
    {
        var (closingStrategy, data) = await _dialogService.OpenFormAsync(new UserFormViewModel
        {
            FormModel = new UserRequestDto()
        });

        // Any result other than Submit counts as a cancel.
        if (closingStrategy != FormDialogClosingStrategy.Submit)
        {
            NotifyInfo("Operation cancelled");
            return;
        }

        // Checked before sending; the messages are shown one per line.
        var validationMessages = data.Validate().ToList();
        if (validationMessages.Count > 0)
        {
            NotifyError(string.Join("\n", validationMessages));
            return;
        }

        var response = await _usersApiClient.CreateUser(data);
        if (!response.IsSuccessful)
        {
            NotifyError("Failed to create user: " + response.ReasonPhrase);
            return;
        }

        NotifySuccess($"Created user \"{data.Username}\"");
        // Reloads so the new user appears in the table.
        await ReloadData();
    }
}
