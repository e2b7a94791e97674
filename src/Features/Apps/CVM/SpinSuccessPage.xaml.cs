/*
 * Shows the description from an assign-rewards reply and, when the button is tapped, replaces the
 * app's main page with HomePage2, which leaves the reward pages out of navigation. The shape of
 * the new root depends on manufacturer and version.
 */
using VELVERO.Models;

namespace VELVERO.Features.Apps.CVM;

public partial class SpinSuccessPage : ContentPage
{
    public CVMAssignRewardsResponse ClaimResponse;
	public SpinSuccessPage(CVMAssignRewardsResponse rewardsResponse)
	{
        InitializeComponent();
        ClaimResponse = rewardsResponse;
        spinDescription.Text = ClaimResponse.description;
	}
    private void Button_OnClicked(object sender, EventArgs e)
    {
        var man = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var ver = Microsoft.Maui.Devices.DeviceInfo.Version;
        // HUAWEI below major version 7 gets a FlyoutPage with HomePage2Master as the menu and
        // HomePage2 as the detail; every other case wraps HomePage2 in a NavigationPage.
        if (man == "HUAWEI")
        {
            if (ver.Major < 7)
            {
                Application.Current.MainPage = new FlyoutPage()
                {
                    Flyout = new VELVERO.Features.Design2.HomePage2Master()
                    { Title = " VELVERO" },
                    Detail = new VELVERO.Features.Design2.HomePage2()
                };
            }
            else
            {
                Application.Current.MainPage = new NavigationPage(new VELVERO.Features.Design2.HomePage2());
            }
        }
        else
        {
            Application.Current.MainPage = new NavigationPage(new VELVERO.Features.Design2.HomePage2());
        }

    }
}
