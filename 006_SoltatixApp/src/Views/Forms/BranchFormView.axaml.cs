/*
 * Avalonia user control whose whole content comes from its paired markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Soltatix.App.ViewModels;

namespace Soltatix.App.Views.Forms;

public partial class BranchFormView : UserControl
{
    public BranchFormView()
    {
        this.InitializeComponent();
    }
} 
