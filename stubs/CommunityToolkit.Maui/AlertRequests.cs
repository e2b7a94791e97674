// Not part of the toolkit: the Phone stand-in's alert manager for a window. With no platform, MAUI's own
// never shows an alert, so DisplayAlert / DisplayActionSheet / DisplayPromptAsync would wait forever; this
// keeps each request (AlertArguments, ActionSheetArguments or PromptArguments) until the user answers it.
using System.Reflection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Platform;

namespace CommunityToolkit.Maui.Headless;

public class AlertRequests : IAlertManager
{
    /// <summary>The requests not yet answered, oldest first.</summary>
    public List<object> Pending { get; } = [];

    public AlertRequests(Window window) =>
        typeof(Window).GetProperty(nameof(Window.AlertManager), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, this);

    public void Subscribe() { }
    public void Unsubscribe() { }
    public void RequestAlert(Page page, AlertArguments arguments) => Pending.Add(arguments);
    public void RequestActionSheet(Page page, ActionSheetArguments arguments) => Pending.Add(arguments);
    public void RequestPrompt(Page page, PromptArguments arguments) => Pending.Add(arguments);
    public void RequestPageBusy(Page page, bool isBusy) { }
}
