using System;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Soltatix.App.ViewModels;

namespace Soltatix.App;

/// <summary>
/// Shows a view model through the view of the matching name: Soltatix.App.ViewModels.X.FooViewModel
/// through Soltatix.App.Views.X.FooView.
/// </summary>
public class ViewLocator : IDataTemplate
{
    public Control? Build(object? param)
    {
        var name = param!.GetType().FullName!.Replace(".ViewModels.", ".Views.").Replace("ViewModel", "View");
        var type = Type.GetType(name);

        return type is null
            ? new TextBlock { Text = "View not found: " + name }
            : (Control)Activator.CreateInstance(type)!;
    }

    public bool Match(object? data) => data is ViewModelBase;
}
