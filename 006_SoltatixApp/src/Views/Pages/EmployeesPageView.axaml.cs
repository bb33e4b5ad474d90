/*
 * Code-behind for the employees page view, built from its paired Avalonia markup on construction.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Soltatix.App.Models;
using Soltatix.App.Services;
using Soltatix.App.ViewModels.Pages;
using Soltatix.Utils;

namespace Soltatix.App.Views.Pages
{
    public partial class EmployeesPageView : SoltatixPageView
    {
        public EmployeesPageView()
        {
            // Loads the paired .axaml markup, so named controls exist only after this call.
            InitializeComponent();
        }
    }
}
