/*
 * Carries the data for a form dialog window: a required title, an untyped form view model and a
 * closing strategy value.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Soltatix.App.Models;

namespace Soltatix.App.ViewModels;

public class FormWindowViewModel : ObservableObject {
    public required string Title { get; set; }

    public object FormViewModel { get; set; }

    public FormDialogClosingStrategy DialogClosingStrategy { get; set; }
}
