/*
 * Takes a number and PIN from two entry fields, writes them onto the bundle given to the
 * constructor, and submits that bundle through ServiceApi. On success it replaces the app's root
 * page with the home page; on failure it shows the service's message.
 */
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.FastConnect;

public partial class SmegaPaymentPage : ContentPage
{
    /// <summary>
    /// The click handler writes the entered values onto this same object, so the caller's instance
    /// is changed too.
    /// </summary>
    public BuyBundle MyShowmaxVoucher;
    ServiceApi _apiServices = new ServiceApi();

    public SmegaPaymentPage(BuyBundle buyBundle)
    {
        InitializeComponent();
        MyShowmaxVoucher = buyBundle;
    }

    private void smegaNumber_OnTextChanged(object sender, TextChangedEventArgs e)
    {
    }

    private async void Button_OnClicked(object sender, EventArgs e)
    {
        var smegNumber = SmegaNumber.Text;
        var smegPin = SmegaPin.Text;

        MyShowmaxVoucher.smegaNumber = smegNumber;
        MyShowmaxVoucher.smegaPin = smegPin;

        var result = await _apiServices.BuyPrepaidBundleSmega(MyShowmaxVoucher);
        if (result.success)
        {
            var manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
            var version = Microsoft.Maui.Devices.DeviceInfo.Version;
            // A HUAWEI device with OS major version below 7 (for example 6.0) gets a flyout menu
            // around the home page; every other device gets a plain NavigationPage.
            if (manufacturer == "HUAWEI")
            {
                if (version.Major < 7)
                {
                    // Replacing MainPage drops the current navigation stack, so the user cannot go
                    // back to this page.
                    Application.Current.MainPage = new FlyoutPage
                    {
                        Flyout = new Design2.HomePage2Master { Title = " VELVERO" },
                        Detail = new Design2.HomePage2()
                    };
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage((new Design2.HomePage2()));
                }
            }
            else
            {
                Application.Current.MainPage = new NavigationPage((new Design2.HomePage2()));
            }
        }
        else
        {
            // The entered number and PIN stay on the bundle after a failure.
            await Application.Current.MainPage.DisplayAlert("Failed To Purchase", result.cvmMessage, "ok");
        }
    }

    private void smegaPin_OnTextChanged(object sender, TextChangedEventArgs e)
    {
       
    }
}
