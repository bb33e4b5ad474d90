using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using Soltatix.App.Config;
using Soltatix.App.Services;
using Soltatix.App.Views;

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

    protected static void Click(Window window, string content) =>
        Find<Button>(window, b => Equals(b.Content, content)).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

    protected static void Type(Window window, string text, int textBoxIndex = 0) =>
        window.GetVisualDescendants().OfType<TextBox>().ElementAt(textBoxIndex).Text = text;
}
