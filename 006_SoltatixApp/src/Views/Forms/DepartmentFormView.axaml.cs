/*
 * Avalonia user control with no behaviour beyond loading its markup layout.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Soltatix.App.ViewModels;

namespace Soltatix.App.Views.Forms;

public partial class DepartmentFormView : UserControl
{
    public DepartmentFormView()
    {
        // Builds the child controls declared in markup.
        this.InitializeComponent();
    }
} 
