// Stand-in for Mopups (not served here): the popup page, its scale animation and the popup
// navigation the app calls. Each PopupNavigation keeps its own stack; MopupService.Instance is the
// one the app and the screen share, and the page on top of its stack is what the screen shows.
// Animations are kept as set: nothing is drawn here.
using Microsoft.Maui.Controls;
using Mopups.Animations;
using Mopups.Interfaces;
using Mopups.Pages;

namespace Mopups
{
    /// <summary>Marker: two pages import this namespace and use nothing from it.</summary>
    public static class MopupsMarker { }
}

namespace Mopups.Interfaces
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }
}

namespace Mopups.Services
{
    public class PopupNavigation : IPopupNavigation
    {
        readonly List<PopupPage> stack = new();

        /// <summary>The popups shown, the top one last.</summary>
        public IReadOnlyList<PopupPage> PopupStack => stack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            stack.Add(page);
            return Task.CompletedTask;
        }

        /// <summary>Removes the top popup; with none shown the returned task fails.</summary>
        public Task PopAsync(bool animate = true)
        {
            if (stack.Count == 0)
                return Task.FromException(new IndexOutOfRangeException("No Page in PopupStack"));
            stack.RemoveAt(stack.Count - 1);
            return Task.CompletedTask;
        }
    }

    public static class MopupService
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigation();
    }
}

namespace Mopups.Pages
{
    public class PopupPage : ContentPage
    {
        public IPopupAnimation Animation { get; set; }
        public bool CloseWhenBackgroundIsClicked { get; set; }
    }
}

namespace Mopups.Animations
{
    public interface IPopupAnimation { }

    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }

    /// <summary>Written in XAML as a markup extension: {animations:ScaleAnimation PositionIn=Center, …}.</summary>
    public class ScaleAnimation : IPopupAnimation, IMarkupExtension<ScaleAnimation>
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }

        public ScaleAnimation ProvideValue(IServiceProvider serviceProvider) => this;
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
