/*
 * Collects the device's coordinates, model, platform and first connection profile, then loads a
 * web view whose query string carries them with the stored subscriber id. GetLocation awaits
 * GetDeviceLocation first, so the coordinate fields are set before the address is built. The
 * navigation handlers swap the progress bar and the web view, and the back button replaces the
 * page stack with a fresh shell.
 */
using Acr.UserDialogs;
using VELVERO.ExtensionModels;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Application = Microsoft.Maui.Controls.Application;
using Microsoft.Maui.Devices.Sensors;

namespace VELVERO.Features.Apps.SpeedTest;



public partial class OklarPage : ContentPage
{
    /// <summary>
    /// GetLocation and GetDeviceLocation fill these in. Any used one still null adds an empty value
    /// to the query string, because string concatenation treats null as empty.
    /// </summary>
    string device, manufacturer, subscriberId, platform, deviceType, ipAddress, deviceLat, deviceLon;
    public string networkType;
    public Func<string, Task<string>> EvaluateJavascript
    {
        get => _evaluateJavascript;
        set => _evaluateJavascript = value;
    }
    private Func<string, Task<string>> _evaluateJavascript;
    public OklarPage()
    {
        InitializeComponent();
        // GetLocation is async void, so this call is fire-and-forget and the constructor returns
        // before the web view source is set.
        GetLocation();

    }

    public async Task GetDeviceLocation()
    {
        UserDialogs.Instance.ShowLoading("Getting location…");
        try
        {
            // The cached fix is tried first because it returns without waiting for the hardware. A
            // fresh fix, with a 30-second timeout, is requested only when no cached fix exists or
            // it is too old.
            var location = await Geolocation.GetLastKnownLocationAsync();

            if (location == null)
            {
                 location = await Geolocation.GetLocationAsync(new GeolocationRequest
                {
                    DesiredAccuracy = GeolocationAccuracy.Medium,
                    Timeout = TimeSpan.FromSeconds(30)
                });

                // The round-trip format keeps every digit of the double, so the text parses back
                // to the same coordinate.
                deviceLat =location.Latitude.ToString("R");
                deviceLon = location.Longitude.ToString("R");
                
            }
            else
            {
                var lastLocationTime = location.Timestamp;
                // This is the age of the cached fix. A fix taken 20 minutes ago gives 20
                // TotalMinutes, which exceeds 15 and triggers a new request. A fix 10 minutes old
                // is used as is.
                var time = DateTime.UtcNow.Subtract(lastLocationTime.UtcDateTime);
                if (time.TotalMinutes > 15)
                {
                    //New location
                    location = await Geolocation.GetLocationAsync(new GeolocationRequest
                    (GeolocationAccuracy.Medium,
                   TimeSpan.FromSeconds(30)));

                    deviceLat = location.Latitude.ToString("R");
                    deviceLon = location.Longitude.ToString("R");

                }
                else
                {
                    deviceLat = location.Latitude.ToString("R");
                    deviceLon = location.Longitude.ToString("R");

                }
            }
        }
        catch (FeatureNotSupportedException fnsEx)
        {
        }
        catch (FeatureNotEnabledException fneEx)
        {
        }
        catch (PermissionException pEx)
        {
        }
        catch (Exception ex)
        {
        }
        // Every exception is caught above, so the loading dialog is closed even when the lookup
        // fails.
        UserDialogs.Instance.HideLoading();
    }

    public async void GetLocation()
    {
        await GetDeviceLocation();
        UserDialogs.Instance.ShowLoading("Getting your location details...");

        subscriberId = Settings.subscriberId;

        var access = Connectivity.Current.NetworkAccess;

        var profiles = Connectivity.Current.ConnectionProfiles;

        device = DeviceInfo.Current.Model;
        manufacturer = DeviceInfo.Current.Manufacturer;

       
        // Only the first connection profile is reported. With no profiles, FirstOrDefault yields
        // the enum's default value.
        var netType = profiles.FirstOrDefault();
        string? connectionProfile = netType.ToString();
        networkType = connectionProfile;
        platform = DeviceInfo.Current.Platform.ToString();
        deviceType = DeviceInfo.Current.DeviceType.ToString();
        UserDialogs.Instance.HideLoading();

        speedtestView.Source = "https://speedtest.example/?subscriberId=" + subscriberId + "&lat=" + deviceLat + "&long=" + deviceLon + "&deviceOs=" + platform + "&deviceMake=" + manufacturer + "&networkType=" + networkType;
        // The view stays hidden until OnNavigated shows it after the page loads.
        speedtestView.IsVisible = false;

    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Animates the bar to 90% over 900 ms. OnNavigated hides it.
        await activity_indicator.ProgressTo(0.9, 900, Easing.SpringIn);
    }

    public void OnNavigating(object sender, WebNavigatingEventArgs e)
    {
        activity_indicator.IsVisible = true;
        speedtestView.IsVisible = false;
    }

    public void OnNavigated(object sender, WebNavigatedEventArgs e)
    {
        activity_indicator.IsVisible = false;
        speedtestView.IsVisible = true;

    }
    protected override bool OnBackButtonPressed()
    {
        var make = DeviceInfo.Current.Manufacturer;
        var version = DeviceInfo.Version;
        var check = version.Major;
        if (make == "HUAWEI")
        {
            // Returning true cancels the default back navigation once the page stack has been
            // replaced.
            Application.Current!.MainPage = new NavigationPage(new AppShell());
            return true;
        }
        else
        {
            Application.Current!.MainPage = new NavigationPage(new AppShell());
            return true;
        }

    }
}
