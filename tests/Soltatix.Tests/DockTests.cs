/*
 * Checks the main window's dock. Opening pages through OpenPageCommand adds tabs to the
 * TabbedDockGroup whose DockId is Pages, and reopening a page selects its existing tab instead of
 * adding one. It also checks that the tabbed group's visual tree holds only known named parts, and
 * that the ControlTemplates style gives LabeledControl and Button the visual children their
 * templates define.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using CompiledAvaloniaXaml;
using NP.Ava.UniDock;
using NP.Ava.Visuals.Controls;
using Soltatix.App.ViewModels;
using Soltatix.App.Views.Pages;
using Xunit;

namespace Soltatix.Tests;

/// <summary>
/// The main window's dock, drawn by the compiled templates of part 001, and part 002's templates.
/// </summary>
[Collection("server")]
public class DockTests(ServerFixture server) : ClientTestBase(server)
{
    [AvaloniaFact]
    public async Task Toolbar_OpensPagesAsTabs_AndReopeningSelectsTheOpenTab()
    {
        var window = await OpenMainWindow();
        var vm = (MainWindowViewModel)window.DataContext!;
        var pages = Find<TabbedDockGroup>(window, g => g.DockId == "Pages");
        // The window opens with a single page, Branches per the asserts below. The wait makes sure
        // that page is in before another is opened.
        await TestEnvironment.WaitUntil(() => pages.Items.Count == 1);

        await vm.OpenPageCommand.ExecuteAsync("EmployeesPage");
        // Waiting on the child of PART_SelectedContentHost, rather than on SelectedItem, shows the
        // page's view was actually put in the tab's content.
        await TestEnvironment.WaitUntil(() => Find<DockContentPresenter>(pages, p => p.Name == "PART_SelectedContentHost").Child is EmployeesPageView);
        Assert.Equal(["Branches", "Employees"], pages.Items.Select(i => i.Header));
        // One DockTabItem per page shows both tabs were drawn, not only added to Items.
        Assert.Equal(2, pages.GetVisualDescendants().OfType<DockTabItem>().Count());

        await vm.OpenPageCommand.ExecuteAsync("BranchesPage");
        await TestEnvironment.WaitUntil(() => Find<DockContentPresenter>(pages, p => p.Name == "PART_SelectedContentHost").Child is BranchesPageView);
        // Reopening Branches must select its tab and leave the item count at two.
        Assert.Equal(2, pages.Items.Count);
        Assert.Equal("Branches", pages.SelectedItem!.Header);
        window.Close();
    }

    [AvaloniaFact]
    public async Task TabbedGroup_IsDrawnByTheCompiledDockTemplates()
    {
        var window = await OpenMainWindow();
        var pages = Find<TabbedDockGroup>(window, g => g.DockId == "Pages");
        // Waits until a tab header has drawn its TextBlock, so the named parts below exist.
        await TestEnvironment.WaitUntil(() => pages.GetVisualDescendants().OfType<DockTabItem>().Any(t => t.GetVisualDescendants().OfType<TextBlock>().Any()));

        var parts = pages.GetVisualDescendants().OfType<Control>().Where(c => c.Name is not null).Select(c => c.Name).ToHashSet();
        // Superset means every named control found must be in this list. A new named part in the
        // templates fails the test, while a listed part that is absent does not.
        Assert.Superset(new HashSet<string?> { "Header", "Separator", "PART_DockTabsPresenter", "PART_TabSeparator", "PART_SelectedContentHost", "PART_OverlayWindowHolder", "PART_HeaderPanel", "ButtonsControl", "PART_ContentPresenter", "CloseButton" }, parts);
        // The header text is taken from the PART_ContentPresenter inside the first DockTabItem.
        var tabHeader = Find<DockContentPresenter>(Find<DockTabItem>(pages), p => p.Name == "PART_ContentPresenter");
        Assert.Equal("Branches", Find<TextBlock>(tabHeader).Text);
        window.Close();
    }

    [AvaloniaFact]
    public void ControlTemplates_GiveTheirControlsTheirNamedParts()
    {
        // The FuncControlTemplate supplies the contained TextBox, so the test can check that
        // LabeledControl places it exactly once.
        var labeled = new LabeledControl { Text = "Name", ContainedControlTemplate = new Avalonia.Controls.Templates.FuncControlTemplate((_, _) => new TextBox()) };
        var button = new Button { Content = "Press" };
        // The window's Styles hold ControlTemplates, so its templates are applied when Show lays
        // the controls out.
        var window = new Window { Styles = { new ControlTemplates() }, Content = new StackPanel { Children = { labeled, button } } };
        window.Show();

        Assert.IsType<AutoGrid>(labeled.GetVisualChildren().Single());
        Assert.Equal("Name", Find<TextBlock>(labeled).Text);
        Assert.Single(labeled.GetVisualDescendants().OfType<TextBox>());
        // The button's template must have one Panel as its root with exactly these three named
        // children, in this order.
        Assert.Equal(["BackgroundBorder", "PlaceHolder", "OpacityBorder"], ((Panel)button.GetVisualChildren().Single()).Children.Select(c => c.Name));
        Assert.Equal("Press", Find<TextBlock>(button).Text);
        window.Close();
    }
}
