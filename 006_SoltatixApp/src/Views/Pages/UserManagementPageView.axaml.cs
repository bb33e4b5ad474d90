/*
 * Forwards a user grid selection to the page view model's select-user command on the UI thread,
 * logging failures.
 */
using System;
using Avalonia.Controls;
using Avalonia.Threading;
using Serilog;
using Soltatix.App.Models;
using Soltatix.App.ViewModels.Pages;

namespace Soltatix.App.Views.Pages;

public partial class UserManagementPageView : SoltatixPageView
{
    public UserManagementPageView()
    {
        InitializeComponent();
    }

    private void UsersGrid_OnSelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        // Fire-and-forget to VM
        if (DataContext is not UserManagementPageViewModel vm) return;
        // Posted work is not awaited, so the catch below is the only place its exceptions are
        // handled.
        Dispatcher.UIThread.Post(async () =>
        {
            try
            {
                // A cleared selection gives a null item, which fails this pattern and is skipped.
                if (sender is DataGrid dg && dg.SelectedItem is UserTableDto row)
                    await vm.SelectUserCommand.ExecuteAsync(row);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error selecting user");
            }
        });
    }
}
