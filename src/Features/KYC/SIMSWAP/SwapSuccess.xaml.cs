/*
 * Once a SIM swap has succeeded, the button replaces the application's root page with the home
 * page. Huawei devices whose OS major version is below 7 get a flyout root; all other devices get
 * a navigation page.
 */
using VELVERO.Features.Design2;

namespace VELVERO.Features.KYC.SIMSWAP;

public partial class SwapSuccess : ContentPage
{
    public SwapSuccess()
    {
        InitializeComponent();
    }

    private void Button_OnClicked(object sender, EventArgs e)
    {
        var manufacturer = DeviceInfo.Manufacturer;
        var deviceVersion = DeviceInfo.Version;
        // The manufacturer is compared case-sensitively with exactly "HUAWEI".
        if (manufacturer == "HUAWEI")
        {
            if (deviceVersion.Major < 7)
            {
                Application.Current.MainPage = new FlyoutPage()
                {
                    Flyout = new HomePage2Master() { Title = " VELVERO" },
                    Detail = new HomePage2()

                };

                return;
            }

            // Huawei devices at major version 7 or later get the same navigation root as every
            // other device.
            Application.Current.MainPage = new NavigationPage(new HomePage2());
            return;
        }

        Application.Current.MainPage = new NavigationPage(new HomePage2());
    }
}
