/*
 * When the splash media ends, a loader page is shown while the session is checked, then a valid
 * session goes to the main shell and an invalid one to the walkthrough.
 */
using VELVERO.Features.Design2;
using VELVERO.Features.WalkThrough;
using VELVERO.Service;
using CommunityToolkit.Maui.Views;
namespace VELVERO;
 
public partial class SplashPage : ContentPage
{
	public SplashPage()
	{
        InitializeComponent();
    }

    ServiceApi _apiServices = new ServiceApi();

    private async void OnMediaEnded(object sender, EventArgs e)
    {
        Application.Current.MainPage = new NavigationPage(new LoaderPage());

        // Both service calls are awaited in turn before routing, so the loader stays up until both
        // finish.
        var IsSessionValid = await _apiServices.CheckSessionValidity();

        var checkZero = await _apiServices.CheckZeroRating();

        if (IsSessionValid)
        {
            var Brand = DeviceInfo.Manufacturer;
            var deviceVersion = DeviceInfo.Version;

            // Manufacturer must equal "HUAWEI" exactly; only these devices below major version 7
            // get the flyout home page, e.g. 6.0 takes the flyout, 7.0 the shell.
            if (Brand == "HUAWEI")
            {
                if (deviceVersion.Major < 7)
                {
                    Application.Current.MainPage = new FlyoutPage
                    {
                        Flyout = new HomePage2Master() { Title = " VELVERO" },
                        Detail = new HomePage2()
                    };
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(new AppShell());
                }
            }
            else
            {
                Application.Current.MainPage = new NavigationPage(new AppShell());
            }
        }
        else
        {
           Application.Current.MainPage = new NavigationPage (new WalkPage ());
        }
    }
}
