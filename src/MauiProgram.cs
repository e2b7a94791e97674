/*
 * Builds the MAUI app with App as its root and registers the Community Toolkit media element.
 */
using CommunityToolkit.Maui;

namespace VELVERO;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkitMediaElement();
        return builder.Build();
    }
}
