/*
 * Avalonia user control whose constructor loads its paired XAML layout.
 */
using Avalonia.Controls;

namespace Soltatix.App.Views.Forms;

public partial class NmsServerFormView : UserControl
{
    public NmsServerFormView()
    {
        // Named controls from the XAML exist only after this call.
        InitializeComponent();
    }
}
