/*
 * Lets the user pick how to pay for a Showmax package. Each payment handler opens a
 * ConfirmationPage with the same package and a method tag: "SMEGA", "CARD", "AIRTIME" or "BILLED".
 * On devices whose manufacturer is "HUAWEI" and whose OS major version is below 7, the handler
 * replaces the app's main page with a new NavigationPage. Every other device pushes the page onto
 * the current stack. The airtime option is hidden when a stored setting says the user has no
 * mobile number.
 */
using VELVERO.Models;

namespace VELVERO.Features.Apps.Showmax;

public partial class SelectPaymentPage : ContentPage
{
    /// <summary>
    /// Set once in the constructor and handed unchanged to every ConfirmationPage this page
    /// creates.
    /// </summary>
    public ShowmaxPackage SelectedPackages;

    public SelectPaymentPage(VELVERO.Models.ShowmaxPackage showmaxPackage)
    {
        InitializeComponent();
        SelectedPackages = showmaxPackage;
        // Runs after InitializeComponent because it needs the MobileAirtime control to already
        // exist.
        CheckIfMobile();
    }
    private void CheckIfMobile()
    {
        // This is an exact string match, so null, "false" or any other value leaves the airtime
        // option visible.
        if (VELVERO.Helpers.Settings.IsMobileNumber == "False") 
        {
            MobileAirtime.IsVisible = false;
        }
    }
    async void OpenSmegaPage(object sender, EventArgs e)
    {
        var Brand = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var Version = Microsoft.Maui.Devices.DeviceInfo.Version;
        // The match is case-sensitive. For example, a Huawei device reporting version 6.0 takes
        // the reset branch, while 9.0 pushes normally.
        if (Brand == "HUAWEI")
        {
            if (Version.Major < 7)
            {
                // Replacing MainPage discards the existing stack, so Back cannot return to this
                // page.
                Application.Current.MainPage = new NavigationPage(new ConfirmationPage(SelectedPackages, "SMEGA"));
            }
            else
            {
                await Navigation.PushAsync(new ConfirmationPage(SelectedPackages, "SMEGA"));
            }
        }
        else
        {
            await Navigation.PushAsync(new ConfirmationPage(SelectedPackages, "SMEGA"));
        }
    }

    /// <summary>
    /// Routes the same way as OpenSmegaPage, tagging the confirmation with "CARD".
    /// </summary>
    async void OpenCardPage(object sender, EventArgs e)
    {
        var Brand = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var Version = Microsoft.Maui.Devices.DeviceInfo.Version;
        if (Brand == "HUAWEI")
        {
            if (Version.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new ConfirmationPage(SelectedPackages, "CARD"));
            }
            else
            {
                await Navigation.PushAsync(new ConfirmationPage(SelectedPackages, "CARD"));
            }
        }
        else
        {
            await Navigation.PushAsync(new ConfirmationPage(SelectedPackages, "CARD"));
        }
    }

    /// <summary>
    /// Only reachable when the airtime control is visible, that is, when the stored setting is not
    /// "False".
    /// </summary>
    async void OpenAirtimePage(object sender, EventArgs e)
    {
        var Brand = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var Version = Microsoft.Maui.Devices.DeviceInfo.Version;
        if (Brand == "HUAWEI")
        {
            if (Version.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new ConfirmationPage(SelectedPackages, "AIRTIME"));
            }
            else
            {
                await Navigation.PushAsync(new ConfirmationPage(SelectedPackages, "AIRTIME"));
            }
        }
        else
        {
            await Navigation.PushAsync(new ConfirmationPage(SelectedPackages, "AIRTIME"));
        }
    }
    /// <summary>
    /// Tags the confirmation "BILLED" and uses the same device-based choice between resetting and
    /// pushing.
    /// </summary>
    async void OpenBillPage(object sender, EventArgs e)
    {
        var Brand = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var Version = Microsoft.Maui.Devices.DeviceInfo.Version;
        if (Brand == "HUAWEI")
        {
            if (Version.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new ConfirmationPage(SelectedPackages, "BILLED"));
            }
            else
            {
                await Navigation.PushAsync(new ConfirmationPage(SelectedPackages, "BILLED"));
            }
        }
        else
        {
            await Navigation.PushAsync(new ConfirmationPage(SelectedPackages, "BILLED"));
        }
    }
}
