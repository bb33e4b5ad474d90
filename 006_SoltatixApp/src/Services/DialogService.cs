/*
 * Opens modal form windows and image file pickers relative to a control. When no control is
 * passed, it uses the owner stored with SetDialogOwner. OpenFormAsync wraps the form view model in
 * a FormWindowViewModel and shows a FormWindow over the owner's window. Once the window closes, it
 * hands back the closing strategy and the form model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Platform.Storage;
using Soltatix.App.Models;
using Soltatix.App.ViewModels;
using Soltatix.App.ViewModels.Forms;
using Soltatix.App.Views;

namespace Soltatix.App.Services;

public class DialogService
{
    private Control? BackupDialogOwner { get; set; }
    
    public void SetDialogOwner(Control owner)
    {
        BackupDialogOwner = owner;
    }

    public async Task<(FormDialogClosingStrategy, TResult)> OpenFormAsync<TResult>(FormViewModelBase<TResult> formViewModel, Control? owner = null) 
        where TResult : class
    {
        var dialogOwner = owner ?? BackupDialogOwner;
        if (dialogOwner == null)
        {
            throw new InvalidOperationException("Dialog owner is not set and no backup owner is available.");
        }
        
        var formWindowVm = new FormWindowViewModel
        {
            Title = formViewModel.Title,
            FormViewModel = formViewModel,
        };
        var formWindow = new FormWindow
        {
            DataContext = formWindowVm,
        };

        var topLevel = TopLevel.GetTopLevel(dialogOwner);
        
        // Only a MainWindow or a LoginWindow can own the dialog. For any other top level,
        // including none, the error is logged, no window opens, and the call returns at once with
        // the current strategy and model.
        if (topLevel is MainWindow || topLevel is LoginWindow)
            await formWindow.ShowDialog((Window)topLevel);
        else
            Serilog.Log.Error("TopLevel of {Owner} is neither MainWindow nor LoginWindow.", dialogOwner.Name);
        return (formWindowVm.DialogClosingStrategy, formViewModel.FormModel);
    }

    public async Task<List<IStorageFile>> OpenFileSelectionDialogAsync(Control? owner = null)
    {
        // If no control is available or the control is not in a window, topLevel is null and the
        // call throws.
        var topLevel = TopLevel.GetTopLevel(owner ?? BackupDialogOwner);
        if (topLevel == null)
        {
            throw new InvalidOperationException("Dialog owner is not set and no backup owner is available.");
        }
        
        var storageProvider = topLevel.StorageProvider;
        var options = new FilePickerOpenOptions
        {
            Title = "Select employee photos",
            AllowMultiple = true,
            FileTypeFilter = [FilePickerFileTypes.ImageAll],
        };
        var results = await storageProvider.OpenFilePickerAsync(options);
        return results.ToList();
    }
}
