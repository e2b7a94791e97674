// Stand-in for Acr.UserDialogs (not served here): the members the app calls. Each dialog is one
// printed line (the Phone stand-in shows it); an AlertConfig's action runs when the alert is dismissed.
namespace Acr.UserDialogs;

public enum MaskType { Black, Clear, Gradient, None }

public interface IUserDialogs
{
    IDisposable ShowLoading(string title = null, MaskType? maskType = null);
    void HideLoading();
    IDisposable Alert(string message, string title = null, string okText = null);
    IDisposable Alert(AlertConfig config);
    IDisposable Toast(ToastConfig cfg);
}

public static class UserDialogs
{
    public static IUserDialogs Instance { get; set; } = new PrintedDialogs();

    public static void Init(object activity) { }
}

/// <summary>Prints each dialog as one line through <see cref="Output"/>.</summary>
public class PrintedDialogs : IUserDialogs
{
    public static Action<string> Output { get; set; } = Console.WriteLine;

    /// <summary>The text of the loading indicator while it shows, else null.</summary>
    public string Loading { get; private set; }

    /// <summary>The alert waiting to be dismissed, else null.</summary>
    public AlertConfig PendingAlert { get; private set; }

    public IDisposable ShowLoading(string title = null, MaskType? maskType = null)
    {
        Loading = title ?? "";
        Output($"[loading] {title}");
        return new Closer(HideLoading);
    }

    public void HideLoading() => Loading = null;

    public IDisposable Alert(string message, string title = null, string okText = null) =>
        Alert(new AlertConfig().SetMessage(message).SetTitle(title).SetOkText(okText));

    public IDisposable Alert(AlertConfig config)
    {
        PendingAlert = config;
        Output($"[alert] {config.Title}: {config.Message} [{config.OkText ?? "OK"}]");
        return new Closer(Dismiss);
    }

    /// <summary>The user presses the alert's button: it closes and its action runs.</summary>
    public void Dismiss()
    {
        var alert = PendingAlert;
        PendingAlert = null;
        alert?.Action?.Invoke();
    }

    public IDisposable Toast(ToastConfig cfg)
    {
        Output($"[toast] {cfg.Message}");
        return new Closer(() => { });
    }

    class Closer(Action close) : IDisposable
    {
        public void Dispose() => close();
    }
}

public class AlertConfig
{
    public string Message { get; set; }
    public string Title { get; set; }
    public string OkText { get; set; }
    public Action Action { get; set; }

    public AlertConfig SetMessage(string message) { Message = message; return this; }
    public AlertConfig SetTitle(string title) { Title = title; return this; }
    public AlertConfig SetOkText(string okText) { OkText = okText; return this; }
    public AlertConfig SetAction(Action action) { Action = action; return this; }
}

public class ToastConfig(string message)
{
    public string Message { get; } = message;
    public int Duration { get; private set; }

    public ToastConfig SetDuration(int millis) { Duration = millis; return this; }
    public ToastConfig SetMessageTextColor(System.Drawing.Color color) => this;
    public ToastConfig SetBackgroundColor(System.Drawing.Color color) => this;
}
