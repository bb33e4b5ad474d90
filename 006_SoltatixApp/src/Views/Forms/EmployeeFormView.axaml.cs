/*
 * Code-behind for an Avalonia user control whose layout comes from its paired XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Soltatix.App.ViewModels.Forms;
using Avalonia.Platform.Storage;

namespace Soltatix.App.Views.Forms
{
    public partial class EmployeeFormView : UserControl
    {
        public EmployeeFormView()
        {
            // Builds the controls from the markup, so named controls exist only after this call.
            InitializeComponent();
        }
    }
}
