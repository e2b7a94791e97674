// Stand-in for FFImageLoading.Maui (not served here): the cached image view, its circle
// transformation and the image service's cache. Nothing is downloaded or decoded without a
// screen, so the cache never holds an image and invalidating it has nothing to drop.
using FFImageLoading.Cache;
using FFImageLoading.Work;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new();

        public Task InvalidateCacheAsync(CacheType cacheType) => Task.CompletedTask;
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType { Memory, Disk, All }
}

namespace FFImageLoading.Work
{
    public interface ITransformation { }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation { }
}

namespace FFImageLoading.Maui
{
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Aspect Aspect { get; set; }
        public CacheType? CacheType { get; set; }
        public TimeSpan? CacheDuration { get; set; }
        public ImageSource ErrorPlaceholder { get; set; }
        public ImageSource LoadingPlaceholder { get; set; }
        public bool DownsampleToViewSize { get; set; }
        public List<ITransformation> Transformations { get; set; } = new();
    }
}
