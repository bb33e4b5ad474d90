using Avalonia.Controls;

namespace Soltatix.App.Views.Forms;

/// <summary>
/// User credentials form view.
/// </summary>
public partial class UserFormView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UserFormView"/> class.
    /// </summary>
    public UserFormView()
    {
        // Loads the markup; its Model bindings resolve against the inherited DataContext.
        InitializeComponent();
    }
}
