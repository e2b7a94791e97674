/*
 * Replaces the app's root page with HomePage2 when the button is tapped. HUAWEI devices whose OS
 * major version is below 7 get a flyout layout with the HomePage2Master menu, and all other
 * devices get a navigation stack.
 */
namespace VELVERO.Features.Apps.CVM;

public partial class RedeemCampaignSuccessPage : ContentPage
{
    public RedeemCampaignSuccessPage()
    {
        InitializeComponent();
    }

    private void Button_OnClicked(object sender, EventArgs e)
    {
        var manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var versionVal = Microsoft.Maui.Devices.DeviceInfo.Version;
        // This comparison is exact and case-sensitive, so any other spelling of the manufacturer
        // falls through to the navigation branch.
        if (manufacturer == "HUAWEI")
        {
            if (versionVal.Major < 7)
            {
                Application.Current.MainPage = new FlyoutPage
                {
                    Flyout = new Design2.HomePage2Master { Title = " VELVERO" },
                    Detail = new Design2.HomePage2()
                };
            }
            else
            {
                Application.Current.MainPage = new NavigationPage(new Design2.HomePage2());
            }
        }
        else
        {
            Application.Current.MainPage = new NavigationPage(new Design2.HomePage2());
        }
    }
}
