using Avalonia.Controls;

namespace Soltatix.App.Views.Forms;

public partial class LicenseCodeFormView : UserControl
{
    public LicenseCodeFormView()
    {
        InitializeComponent();
    }
}
