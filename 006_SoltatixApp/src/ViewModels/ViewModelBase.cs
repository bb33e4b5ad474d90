/*
 * Abstract base for page view models. It holds a title and a WindowNotificationManager created on
 * first initialization, and provides four Notify helpers that each write to the Serilog log at a
 * matching level and then show a toast. InitializeAsync must be called before any helper, because
 * each one throws while the manager is null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using CommunityToolkit.Mvvm.ComponentModel;
using Serilog;

namespace Soltatix.App.ViewModels;

public abstract class ViewModelBase : ObservableObject
{
    /// <summary>
    /// Protected so subclasses can show custom notifications directly. It is bound to the top-level
    /// window of the first owner passed to InitializeAsync.
    /// </summary>
    protected WindowNotificationManager? WindowNotificationManager;

    protected ViewModelBase(string title)
    {
        Title = title;
    }
    
    public string Title { get; set; }

    /// <summary>
    /// MemberNotNull tells the compiler the manager is set on return, so overrides that await the
    /// base call can use it without null checks.
    /// </summary>
    [MemberNotNull(nameof(WindowNotificationManager))]
    public virtual ValueTask InitializeAsync(Control owner)
    {
        // ??= keeps the first manager, so a later call with a different owner does not rebind
        // notifications to that owner's window.
        WindowNotificationManager ??= new WindowNotificationManager(TopLevel.GetTopLevel(owner));
        return ValueTask.CompletedTask;
    }

    protected void NotifyError(string message)
    {
        if (WindowNotificationManager is null)
        {
            throw new Exception("WindowNotificationManager is null.");
        }
        Log.Error(message);

        WindowNotificationManager.Show(new Notification("Error!", message, NotificationType.Error));
    }

    /// <summary>
    /// The optional action becomes the notification's click handler. With null, clicking does
    /// nothing extra.
    /// </summary>
    protected void NotifyInfo(string message, Action? action = null)
    {
        if (WindowNotificationManager is null)
        {
            throw new Exception("WindowNotificationManager is null.");
        }
        Log.Information(message);

        WindowNotificationManager.Show(new Notification("Info", message, NotificationType.Information)
        {
            OnClick = action
        });
    }

    protected void NotifySuccess(string message)
    {
        if (WindowNotificationManager is null)
        {
            throw new Exception("WindowNotificationManager is null.");
        }
        // Success messages are logged at Information level with a prefix, which sets them apart
        // from NotifyInfo entries in the log.
        Log.Information("Success: " + message);

        WindowNotificationManager.Show(new Notification("Success", message, NotificationType.Success));
    }

    protected void NotifyWarning(string message)
    {
        if (WindowNotificationManager is null)
        {
            throw new Exception("WindowNotificationManager is null.");
        }
        Log.Warning(message);

        WindowNotificationManager.Show(new Notification("Warning", message, NotificationType.Warning));
    }
}
