/*
 * Shows one subscriber's KYC record and lets the user either continue to a SIM swap or cancel back
 * to the home screen. The constructor copies every text field and image source into the page's
 * controls once. Both handlers branch on device maker and OS major version. The swap page gets the
 * number stored in Settings, not the displayed record's number.
 */
using VELVERO.Features.Design2;
using VELVERO.Helpers;
using VELVERO.Models;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.KYC.SIMSWAP;

public partial class DisplayKYCPage : ContentPage
{
    /// <summary>
    /// Stored here but read only in the constructor.
    /// </summary>
    private KYCSubscriberObject checkKyc;

    public DisplayKYCPage(KYCSubscriberObject kyc)
    {
        InitializeComponent();
        checkKyc = kyc;
        fullnames.Text = checkKyc.fullnames;
        postalAddress.Text = checkKyc.postalAddress;
        physicalAddress.Text = checkKyc.physicalAddress;
        dateOfBirth.Text = checkKyc.dateOfBirth;
        gender.Text = checkKyc.gender;
        nationalIdentityNumber.Text = checkKyc.nationalIdentityNumber;
        subscriberNumber.Text = checkKyc.subscriberNumber;
        expiryDate.Text = checkKyc.expiryDate;
        nationality.Text = checkKyc.nationality;
        identityImageUrl.Source = checkKyc.identityImageUrl;
        identityImageUrlBack.Source = checkKyc.identityImageUrlBack;
        image.Source = checkKyc.image;
        signature.Source = checkKyc.signature;
    }

    private async void Button_OnClicked(object sender, EventArgs e)
    {
        var deviceType = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        if (deviceType == "HUAWEI")
        {
            // For example, a Huawei device on version 6.x makes the swap page a new navigation
            // root and drops the back stack, while 7.0 or above pushes it.
            if (version.Major < 7)
                Application.Current.MainPage =
                    new NavigationPage(new SwapSimPage(Settings.kycSubscriberNumber));
            else
                await Navigation.PushAsync(new SwapSimPage(Settings.kycSubscriberNumber));
        }
        else
        {
            await Navigation.PushAsync(new SwapSimPage(Settings.kycSubscriberNumber));
        }
    }

    private void cancel_OnClicked(object sender, EventArgs e)
    {
        var deviceType = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        if (deviceType == "HUAWEI")
        {
            // Below major version 7 the home screen is rebuilt with its flyout menu; otherwise it
            // opens without the flyout.
            if (version.Major < 7)
                Application.Current.MainPage = new FlyoutPage
                {
                    Flyout = new HomePage2Master
                    {
                        Title = " VELVERO"
                    },
                    Detail = new HomePage2()
                };
            else
                Application.Current.MainPage = new NavigationPage(new HomePage2());
        }
        else
        {
            Application.Current.MainPage = new NavigationPage(new HomePage2());
        }
    }
}
