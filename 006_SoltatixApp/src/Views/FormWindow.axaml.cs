/*
 * Code-behind for a form dialog whose two buttons record a submit or cancel choice on the
 * FormWindowViewModel data context, then close the window.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Soltatix.App.Models;
using Soltatix.App.ViewModels;

namespace Soltatix.App.Views;

public partial class FormWindow : Window {
    public FormWindow() {
        InitializeComponent();
    }

    private void FormSubmitButton_Click(object sender, RoutedEventArgs e) {
        // If the data context is not that view model, the window still closes but no choice is
        // recorded.
        if(DataContext is FormWindowViewModel vm) {
            vm.DialogClosingStrategy = FormDialogClosingStrategy.Submit;
        }

        Close();
    }

    private void FormCancelButton_OnClick(object sender, RoutedEventArgs e) {
        if(DataContext is FormWindowViewModel vm) {
            vm.DialogClosingStrategy = FormDialogClosingStrategy.Cancel;
        }

        Close();
    }
}
