/*
 * Once the button is tapped, the app's root page is replaced with the home page: HUAWEI devices on
 * an OS major version below 7 get a flyout menu around it, and all others get it inside a
 * navigation page.
 */
namespace VELVERO.Features.Apps.CVM;

public partial class RedeemSuccessPage
{
    public RedeemSuccessPage()
    {
        InitializeComponent();
    }

    private async void Button_OnClicked(object sender, EventArgs e)
    {
        
        // The string comparison is exact and case-sensitive, so any other spelling takes the
        // navigation-page branch.
        if (DeviceInfo.Current.Manufacturer == "HUAWEI")
        {
            if (DeviceInfo.Version.Major<7)
            {
                // Replacing MainPage swaps out the whole root, so this success page is no longer
                // under the new root.
                Application.Current!.MainPage = new FlyoutPage()
                {
                    Flyout = new Design2.HomePage2Master{Title = " VELVERO"}, // Your menu Page,
                    Detail = new Design2.HomePage2(),            // Your home Page
                };
            }
            else
            {
                Application.Current!.MainPage = new NavigationPage(new Design2.HomePage2());
                
            }
        }
        else
        {
            Application.Current!.MainPage = new NavigationPage(new Design2.HomePage2());
            
        }
    }
}
