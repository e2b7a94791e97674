namespace VELVERO.ExtensionModels;

/// <summary>
/// Marks the pages that are shown modally.
/// </summary>
public interface IModalPage
{
}

/// <summary>
/// Platform helper, got through DependencyService: closes the app.
/// </summary>
public interface INativeHelper
{
    void CloseApp();
}

/// <summary>
/// Platform helper, got through DependencyService: opens the operator's other app.
/// </summary>
public interface IAppHandler
{
    void OpenExternalApp();
}

/// <summary>
/// An image that raises ItemTapped when tapped.
/// </summary>
public class ImageButton : Image
{
    public event EventHandler ItemTapped;

    public ImageButton()
    {
        var tap = new TapGestureRecognizer();
        tap.Tapped += (sender, e) => ItemTapped?.Invoke(this, EventArgs.Empty);
        GestureRecognizers.Add(tap);
    }
}

/// <summary>
/// A WebView that hands its page a function for running JavaScript in it (EvaluateJavascript,
/// bound one way to the source).
/// </summary>
public class WebViewer : WebView
{
    public static readonly BindableProperty EvaluateJavascriptProperty = BindableProperty.Create(
        nameof(EvaluateJavascript), typeof(Func<string, Task<string>>), typeof(WebViewer), null, BindingMode.OneWayToSource);

    public Func<string, Task<string>> EvaluateJavascript
    {
        get => (Func<string, Task<string>>)GetValue(EvaluateJavascriptProperty);
        set => SetValue(EvaluateJavascriptProperty, value);
    }

    public WebViewer()
    {
        EvaluateJavascript = EvaluateJavaScriptAsync;
    }
}

public static class StreamExtensions
{
    /// <summary>
    /// Reads the stream from where it stands to its end.
    /// </summary>
    public static byte[] ReadAllBytes(this Stream stream)
    {
        using var memory = new MemoryStream();
        stream.CopyTo(memory);
        return memory.ToArray();
    }
}
