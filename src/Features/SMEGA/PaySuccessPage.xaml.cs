/*
 * Replaces the app's root page with HomePage2 when the button is tapped, choosing a flyout or
 * navigation shell from the device manufacturer and OS version.
 */
using VELVERO.Features.Design2;

namespace VELVERO.Features.SMEGA;

public partial class PaySuccessPage
{
    public PaySuccessPage()
    {
        InitializeComponent();
    }

    private void Button_OnClicked(object sender, EventArgs e)
    {
        var deviceManufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        if (deviceManufacturer == "HUAWEI")
        {
            // Only the matched manufacturer below major version 7 gets the flyout shell; for
            // example, 6.0 lands here and 7.0 does not.
            if (version.Major < 7)
            {
                Application.Current.MainPage = new FlyoutPage
                {
                    Flyout = new HomePage2Master { Title = " VELVERO" },
                    Detail = new HomePage2()
                };
            }
            else
            {
                Application.Current.MainPage = new NavigationPage(new HomePage2());
            }
        }
        else
        {
            // Other manufacturers get the same navigation-stack root as the newer-version branch
            // above.
            Application.Current.MainPage = new NavigationPage(new HomePage2());
        }
    }
}
