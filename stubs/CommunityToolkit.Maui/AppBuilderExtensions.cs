// Stand-in for CommunityToolkit.Maui's builder extension: registering the toolkit loads this assembly,
// so that XAML finds the toolkit's xmlns.
namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    public static MauiAppBuilder UseMauiCommunityToolkitMediaElement(this MauiAppBuilder builder) => builder;
}
