// Stand-in for SkiaSharp.Extended.UI.Maui (not served here): the Lottie animation view with the
// settings the app gives it, its file source, and SkiaSharp.Views.Maui's namespace. Nothing is
// drawn without a screen.
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace SkiaSharp.Extended.UI.Controls
{
    public enum SKLottieRepeatMode { Restart, Reverse }

    public class SKLottieView : View
    {
        public SKLottieImageSource Source { get; set; }
        public int RepeatCount { get; set; }
        public SKLottieRepeatMode RepeatMode { get; set; }
        public bool IsAnimationEnabled { get; set; } = true;
    }

    /// <summary>A XAML string names the animation's file.</summary>
    [TypeConverter(typeof(SKLottieImageSourceConverter))]
    public abstract class SKLottieImageSource { }

    public class SKFileLottieImageSource : SKLottieImageSource
    {
        public string File { get; set; }
    }

    public class SKLottieImageSourceConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            new SKFileLottieImageSource { File = (string)value };
    }
}

namespace SkiaSharp.Views.Maui
{
    /// <summary>Marker: one page imports this namespace and uses nothing from it.</summary>
    public static class ViewsMauiMarker { }
}
