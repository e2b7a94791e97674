/*
 * Shows a subscribe screen that first asks ServiceApi whether the user's profile check succeeds;
 * on success it opens ShowProfilePage, otherwise it reveals the referral code field and the button
 * row. Cancel goes to the home page and Subscribe goes to the profile page. On devices whose
 * manufacturer string is "HUAWEI" and whose OS major version is below 7, the page swaps
 * Application.Current.MainPage instead of pushing onto the navigation stack.
 */
using VELVERO.Features.Design2;
using VELVERO.Service;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Apps.CVM;

public partial class SubscribeToZennodorPage : ContentPage
{
    #region Field (members)

    ServiceApi _apiServices = new();

    #endregion
    
    public SubscribeToZennodorPage()
    {
        InitializeComponent();
        CheckIfUserHasAccount();

        // Keeps the referral field and buttons hidden until the profile check fails.
        ReferralCode.IsVisible = false;
        StackLayoutButton.IsVisible = false;
    }
    
    private async void CheckIfUserHasAccount()
    {
        if ((await _apiServices.GetCheckProfileTask()).success)
        {
            var manfac = DeviceInfo.Manufacturer;
            Version version = DeviceInfo.Version;
            
            if (manfac == "HUAWEI")
            {
                // An OS version of 6.x gives Major 6, so this sets a new NavigationPage root in
                // place of a push.
                if (version.Major < 7)
                    Application.Current.MainPage = new NavigationPage(new ShowProfilePage());
                else
                    await Navigation.PushAsync(new ShowProfilePage());
            }
            else
            {
                await Navigation.PushAsync(new ShowProfilePage());
            }
            return;
        }
        
        // Reached only when the check reports no success, so the user can enter a referral code
        // and choose an action.
        ReferralCode.IsVisible = true;
        StackLayoutButton.IsVisible = true;

    }
    
    private void CancelButton_OnClicked(object sender, EventArgs e)
    {
        var manfac = DeviceInfo.Manufacturer;
        Version version = DeviceInfo.Version;
        
        if (manfac == "HUAWEI")
        {
            if (version.Major < 7)
            {
                // HomePage2Master becomes the side menu and HomePage2 the content.
                Application.Current.MainPage = new FlyoutPage // new master to make "hamburger" menu for Huawei
                {
                    Flyout = new HomePage2Master
                    {
                        Title = " VELVERO",
                    },
                    Detail = new HomePage2(),
                };
            }
            else
            {
                Application.Current.MainPage = new NavigationPage(new HomePage2());
            }
            return;
        }
        
        // Replacing MainPage drops the current navigation stack, so back does not return here.
        Application.Current.MainPage = new NavigationPage(new HomePage2());

    }

    private async void SubscribeButton_OnClicked(object sender, EventArgs e)
    {
        var manfac = DeviceInfo.Manufacturer;
        Version version = DeviceInfo.Version;
        
        if (manfac == "HUAWEI")
        {
            if (version.Major < 7)
                Application.Current.MainPage = new NavigationPage(new ShowProfilePage());
            else
                await Navigation.PushAsync(new ShowProfilePage());
        }
        else
        {
            await Navigation.PushAsync(new ShowProfilePage());
        }
    }
}
