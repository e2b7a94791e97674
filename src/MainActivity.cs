/*
 * Android entry activity for the MAUI app; after the base MAUI setup it initialises the dialog
 * library with this activity and tints the status bar from a hex string.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Microsoft.Maui;
 

namespace VELVERO
{
    [Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
    public class MainActivity : MauiAppCompatActivity 
    {
        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Init receives the running activity, so it comes after base.OnCreate.
            Acr.UserDialogs.UserDialogs.Init(this);
            var hexColor = Android.Graphics.Color.ParseColor("#00723B");
            this.Window.SetStatusBarColor(hexColor);
        }
    }
}
