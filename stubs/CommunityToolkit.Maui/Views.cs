// Stand-in for CommunityToolkit.Maui's Popup and MediaElement (not served here): the members the app uses.
using System.ComponentModel;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui.Views;

/// <summary>A view shown over a page; Close ends it.</summary>
public class Popup : ContentView
{
    public event EventHandler<object> Closed;

    public void Close(object result = null) => Closed?.Invoke(this, result);
}

public static class PopupExtensions
{
    /// <summary>Shows the popup over the page (a modal page holding it) until it closes.</summary>
    public static async void ShowPopup(this Page page, Popup popup)
    {
        popup.Closed += async (s, result) => await page.Navigation.PopModalAsync();
        await page.Navigation.PushModalAsync(new ContentPage { Content = popup });
    }
}

/// <summary>
/// Plays nothing (there is no screen or sound): with ShouldAutoPlay it reports the end of the media
/// once, right after its page first appears.
/// </summary>
public class MediaElement : View
{
    public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(MediaElement));
    public static readonly BindableProperty ShouldAutoPlayProperty = BindableProperty.Create(nameof(ShouldAutoPlay), typeof(bool), typeof(MediaElement), false);
    public static readonly BindableProperty ShouldShowPlaybackControlsProperty = BindableProperty.Create(nameof(ShouldShowPlaybackControls), typeof(bool), typeof(MediaElement), true);
    public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(MediaElement), Aspect.AspectFit);

    public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    public bool ShouldAutoPlay { get => (bool)GetValue(ShouldAutoPlayProperty); set => SetValue(ShouldAutoPlayProperty, value); }
    public bool ShouldShowPlaybackControls { get => (bool)GetValue(ShouldShowPlaybackControlsProperty); set => SetValue(ShouldShowPlaybackControlsProperty, value); }
    public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }

    public event EventHandler MediaEnded;

    Page page;
    bool played;

    protected override void OnParentSet()
    {
        base.OnParentSet();
        Watch(this);
    }

    // The page is found once the whole chain of parents is set, which happens after this view's own parent.
    void Watch(Element element)
    {
        for (; element != null; element = element.Parent)
        {
            if (element is Page p)
            {
                if (page == null) { page = p; page.Appearing += OnPageAppearing; }
                return;
            }
            if (element.Parent == null)
            {
                element.ParentChanged += (s, e) => Watch(element);
                return;
            }
        }
    }

    void OnPageAppearing(object sender, EventArgs e)
    {
        if (played || !ShouldAutoPlay) return;
        played = true;
        Dispatcher.Dispatch(() => MediaEnded?.Invoke(this, EventArgs.Empty));
    }
}
