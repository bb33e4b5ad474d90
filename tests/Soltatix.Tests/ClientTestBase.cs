using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using Soltatix.App.Config;
using Soltatix.App.Services;
using Soltatix.App.ViewModels;
using Soltatix.App.Views;
using NP.Ava.UniDock;

namespace Soltatix.Tests;

/// <summary>
/// Helpers for driving the desktop client's windows in the headless app.
/// </summary>
public abstract class ClientTestBase(ServerFixture server)
{
    protected ServerFixture Server => server;

    protected static IServiceProvider Services => ((Soltatix.App.App)Application.Current!).Services;

    /// <summary>
    /// Signs in against the real server and opens the main window, as the login window does once
    /// the licence check passes.
    /// </summary>
    protected async Task<MainWindow> OpenMainWindow()
    {
        AppConfig.Instance.BackendUrl = server.Address.ToString().TrimEnd('/');
        AppConfig.Instance.AccessToken = await server.Login();
        var window = Services.GetRequiredService<AppWindowManager>().OpenMainWindow();
        await TestEnvironment.WaitUntil(() => Messages(window).Any(m => m.Contains("logged in successfully")));
        return window;
    }

    /// <summary>
    /// Opens a page from the toolbar and waits until its view model shows in the Pages tab group.
    /// </summary>
    protected static async Task<T> OpenPage<T>(MainWindow window, string name) where T : class
    {
        await ((MainWindowViewModel)window.DataContext!).OpenPageCommand.ExecuteAsync(name);
        var pages = Find<TabbedDockGroup>(window, g => g.DockId == "Pages");
        await TestEnvironment.WaitUntil(() => pages.SelectedItem?.Content is T);
        return (T)pages.SelectedItem!.Content!;
    }

    /// <summary>
    /// Waits for a page command that a form dialog holds open, failing if it never finishes.
    /// </summary>
    protected static Task Finished(Task command) => command.WaitAsync(TimeSpan.FromSeconds(30));

    protected static List<string> Messages(Visual root) =>
        root.GetVisualDescendants().OfType<NotificationCard>().Select(c => c.Content).OfType<Notification>().Select(n => n.Message ?? "").ToList();

    protected static T Find<T>(Visual root, Func<T, bool>? predicate = null) where T : Visual =>
        root.GetVisualDescendants().OfType<T>().First(predicate ?? (_ => true));

    /// <summary>
    /// Waits for the form dialog that the owner opens next.
    /// </summary>
    protected static async Task<FormWindow> NextForm(Window owner)
    {
        await TestEnvironment.WaitUntil(() => owner.OwnedWindows.OfType<FormWindow>().Any());
        var form = owner.OwnedWindows.OfType<FormWindow>().First();
        await TestEnvironment.WaitUntil(() => form.IsLoaded);
        return form;
    }

    /// <summary>
    /// Clicks the button with the given content with the mouse, as a user does.
    /// </summary>
    protected static void Click(Window window, string content)
    {
        window.UpdateLayout();
        Click(window, Find<Button>(window, b => Equals(b.Content, content)));
    }

    protected static void Click(Window window, Button button)
    {
        var point = button.TranslatePoint(new Point(button.Bounds.Width / 2, button.Bounds.Height / 2), window)!.Value;
        window.MouseDown(point, MouseButton.Left);
        window.MouseUp(point, MouseButton.Left);
    }

    protected static void Type(Window window, string text, int textBoxIndex = 0) =>
        window.GetVisualDescendants().OfType<TextBox>().ElementAt(textBoxIndex).Text = text;
}
