namespace Soltatix.App.Views.Pages;

public partial class BranchesPageView : SoltatixPageView
{
    public BranchesPageView()
    {
        InitializeComponent();
    }
}
