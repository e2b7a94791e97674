/*
 * A page whose button replaces the app's root page with a home page, choosing the layout by device
 * manufacturer and OS major version.
 */
namespace VELVERO.Features.KYC.SubscriberReg;

using VELVERO.Features.Design2;
using Microsoft.Maui.Controls;
using Application = Microsoft.Maui.Controls.Application;

public partial class SuccessPage : ContentPage
{
    public SuccessPage() {
        InitializeComponent();
    }

    /// <summary>
    /// Setting MainPage discards the current page stack rather than pushing onto it.
    /// </summary>
    private async void Button_OnClicked(object sender, EventArgs e)
    {
        string manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        Version currentOsVersion = Microsoft.Maui.Devices.DeviceInfo.Version;

        if (manufacturer == "HUAWEI")
        {
            // For example, OS version 6.0 gets the flyout layout, while 7.0 or later gets the
            // navigation layout that other devices use.
            if (currentOsVersion.Major < 7)
                App.Current.MainPage = new FlyoutPage() { Flyout = new HomePage2Master() { Title = " VELVERO" }, Detail = new HomePage2() };
            else
                Application.Current.MainPage = new NavigationPage(new HomePage2());
        }
        else
        {
            Application.Current.MainPage = new NavigationPage(new HomePage2());
        }
    }
}
