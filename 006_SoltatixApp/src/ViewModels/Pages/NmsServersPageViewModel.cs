/*
 * Backs a page that lists NMS servers and their cameras, loading them through an API client into
 * two observable collections and letting the user edit or add servers through form dialogs. Both
 * form commands fetch branches first, open a dialog through the dialog service, validate the
 * returned request, and call the update or create endpoint. On success they call ReloadData, which
 * rebuilds both collections from a fresh server list. Adding a server also checks the loaded
 * license's server limit against the current count. A value converter turns a server id into the
 * loaded server object through a page view model that must be assigned first.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using Avalonia.Controls;
using Soltatix.ApiClients.Declarations;
using Soltatix.ApiProtocol.Branch;
using Soltatix.ApiProtocol.NmsServer;
using Soltatix.App.Models;
using Soltatix.App.Services;
using Soltatix.App.ViewModels.Forms;
using Refit;
using Avalonia.Data.Converters;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Serilog;
using NP.Utilities;

namespace Soltatix.App.ViewModels.Pages;



public partial class NmsServersPageViewModel : ViewModelBase
{
    private readonly INmsServersApiClient _nmsServersApiClient;
    private readonly IBranchesApiClient _branchesApiClient;
    private readonly DialogService _dialogService;
    private readonly LicenseAccessor _licenseAccessor;


    [ObservableProperty]
    private ObservableCollection<NmsServerTableDto> _nmsServers;

    [ObservableProperty]
    private ObservableCollection<NmsCameraTableDto> _nmsCameras;



    /// <summary>
    /// Set false at the start of ReloadData and true only at its end, so it stays false if the
    /// server fetch fails.
    /// </summary>
    [ObservableProperty]
    private bool _initialized;

    public NmsServerTableDto GetServer(int id)
    {
        // First throws InvalidOperationException when no loaded server has this id, for example
        // after a reload dropped it.
        return NmsServers.First(s => s.Id == id);
    }





    public NmsServersPageViewModel(
        INmsServersApiClient nmsServersApiClient,
        IBranchesApiClient branchesApiClient,
        DialogService dialogService,
        LicenseAccessor licenseAccessor
    ) : base("NMS Servers")
    {
        _nmsServersApiClient = nmsServersApiClient;
        _branchesApiClient = branchesApiClient;
        _dialogService = dialogService;
        _licenseAccessor = licenseAccessor;

        // These instances are created once, then cleared and refilled in place by ReloadData, so
        // bindings keep pointing at the same collections.
        _nmsServers = new ObservableCollection<NmsServerTableDto>();
        _nmsCameras = new ObservableCollection<NmsCameraTableDto>();
    }



    [RelayCommand]
    private async Task OpenServerEditForm(int id)
    {
        // Branches are fetched each time the form opens, and a failed fetch stops before any
        // dialog is shown.
        var branchesResponse = await _branchesApiClient.GetAll();

        if (!branchesResponse.IsSuccessful)
        {
            NotifyError("Could not get branches: " + branchesResponse.ReasonPhrase);
            return;
        }

        var server = GetServer(id);

        // The form is prefilled from the table row's values, including its password, and the row
        // id is passed separately to Update.
        var (closingStrategy, requestDto) = await _dialogService.OpenFormAsync(new NmsServerFormViewModel
        {
            Branches = branchesResponse.Content!,
            FormType = FormType.Edit,
            FormModel = new NmsServerRequestDto
            {
                Ip = server.Ip,
                Password = server.Password,
                Username = server.Username,
                BranchId = server.BranchId,
                RtspPort = server.RtspPort,
                Port = server.Port
            }
        });

        if (closingStrategy == FormDialogClosingStrategy.Submit)
        {
            // Validation runs after the dialog has closed, so invalid data ends the command with
            // an error instead of reopening the form.
            if (!requestDto.IsValid())
            {
                NotifyError("Invalid form data");
                return;
            }


            var response = await _nmsServersApiClient.Update(id, requestDto);

            if (!response.IsSuccessful)
            {
                NotifyError("Could not update NMS server: " + response.ReasonPhrase);
                return;
            }

            await this.ReloadData();

            NotifyInfo("Server updated successfully");
        }
        else
        {
            NotifyInfo("Operation cancelled");
        }
    }


    [RelayCommand]
    private async Task OpenNewServerForm(Control? root)
    {
        if (_licenseAccessor.License == null)
        {
            NotifyError("License has not been loaded");
            return;
        }

        // With MaxServerCount 5 and 5 servers loaded, 5 < 6 refuses the add; with 4 loaded, 5 < 5
        // is false and the form opens. The count is taken from the locally loaded list.
        if (_licenseAccessor.License!.Details.MaxServerCount < this.NmsServers.Count + 1)
        {
            NotifyError("Maximum number of servers reached");
            return;
        }


        var branchesResponse = await _branchesApiClient.GetAll();

        if (!branchesResponse.IsSuccessful)
        {
            NotifyError("Could not get branches: " + branchesResponse.ReasonPhrase);
            return;
        }


        // Unlike the edit form, this one passes root to the dialog service and leaves FormType at
        // its default.
        var (closingStrategy, requestDto) =
            await _dialogService.OpenFormAsync(
                new NmsServerFormViewModel()
                {
                    Branches = branchesResponse.Content!,
                    FormModel = new NmsServerRequestDto
                    {
                        Ip = "",
                        Username = "",
                        Password = "",
                        Port = 0,
                        RtspPort = 0,
                        BranchId = 0
                    }
                },
                root
            );

        if (closingStrategy == FormDialogClosingStrategy.Submit)
        {
            if (!requestDto.IsValid())
            {
                NotifyError("Invalid form data");
                return;
            }

            var response = await _nmsServersApiClient.Create(requestDto);

            if (!response.IsSuccessful)
            {
                NotifyError("Could not create NMS server: " + response.ReasonPhrase);
                return;
            }

            await this.ReloadData();
        }
        else
        {
            NotifyInfo("Server creation cancelled");
        }
    }


    public override async ValueTask InitializeAsync(Control owner)
    {
        // Base initialization finishes before the first data load.
        await base.InitializeAsync(owner);

        await this.ReloadData();
    }

    private async Task ReloadData()
    {
        this.Initialized = false;

        var nmsServersResponse = await _nmsServersApiClient.GetAll();

        if (!nmsServersResponse.IsSuccessful)
        {
            NotifyError("Could not get NMS servers: " + nmsServersResponse.ReasonPhrase);
            return;
        }

        // Clearing happens only after a successful fetch, so a failed reload leaves the previous
        // rows in place.
        this.NmsServers.Clear();
        this.NmsCameras.Clear();

        foreach (var server in nmsServersResponse.Content!)
        {
            var dto = NmsServerTableDto.FromResponse(server);

            this.NmsServers.Add(dto);

            // A server without cameras gets a placeholder row with Id 0 and its own server id.
            // This keeps it visible in the flat camera list, and the placeholder is also added to
            // the server's own Cameras.
            if (dto.Cameras.Count == 0)
            {
                dto.Cameras.Add(new NmsCameraTableDto
                {
                    Id = 0,
                    Name = "[not synced]",
                    NmsMainStreamPath = "",
                    NmsSubStreamPath = "",
                    NmsServerId = dto.Id,
                    UniqueIdentifier = ""
                });
            }

            // NmsCameras is one flat list holding the cameras of every server in load order.
            this.NmsCameras.AddAll(dto.Cameras);
        }

        NotifyInfo($"Loaded {this.NmsServers.Count} NMS servers.");


        this.Initialized = true;
    }
}


public class IdToNmsServerConverter : IValueConverter
{
    public NmsServersPageViewModel? PageVm { get; set; }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // PageVm has to be assigned, for example where the converter is declared, before any
        // binding uses it.
        if (PageVm == null)
        {
            throw new InvalidOperationException("PageVm is not set");
        }

        
        // Non-int values, null included, convert to null, while an int with no matching server
        // throws from GetServer.
        if (value is int id)
        {
            return PageVm.GetServer(id);
        }
        return null;
    }
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // The converter is one-way, so any binding that writes back through it fails here.
        throw new NotSupportedException("Server to ID conversion is not supported");
    }
}
