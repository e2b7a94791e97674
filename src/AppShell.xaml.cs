/*
 * Serves as the app's shell and handles flyout taps, logout and opening an external web page. It
 * also screens navigation to any route containing "btcelectricityreseller". For those routes it
 * fetches the reseller profile and lets navigation proceed only for an active or approved status.
 * For any other outcome it cancels navigation and shows an alert.
 */
using VELVERO.Features.Apps.Investor;
using VELVERO.Features.Shop;
using VELVERO.Pages;
using VELVERO.Service;

namespace VELVERO;

public partial class AppShell : Shell
{
	ServiceApi _serviceApi = new ServiceApi();
	public AppShell()
	{
		InitializeComponent();

		Navigating += AppShellNavigating;

	}

	void OnCloseImageTapped(object sender, TappedEventArgs e)
	{
		// Replacing the main page with a new shell inside a navigation page rebuilds the shell
		// from scratch before the flyout is closed.
		Application.Current.MainPage = new NavigationPage(new AppShell());
		FlyoutIsPresented = false;
	}

	async void onNotificationTapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new Pages.Notifications());
	}

	private void OnLogout_Clicked(object sender, EventArgs e)
	{
		// Clearing the stored session id before showing the login screen means the user must sign
		// in again.
		Helpers.Settings.sessionId = null;
		Application.Current.MainPage = new NavigationPage(new Features.Login.LoginScreen.LoginScreen());
	}

	void OnVisitVelveroBwTapped(object sender, TappedEventArgs e)
	{ 
		Browser.OpenAsync("https://www.utility-portal.example/", BrowserLaunchMode.SystemPreferred);
	}

	void OnWebLinkClicked(object sender, EventArgs e)
	{            
		Browser.OpenAsync("https://www.utility-portal.example/", BrowserLaunchMode.SystemPreferred);
    }

	async void AppShellNavigating(object? sender, ShellNavigatingEventArgs e)
	{
		if (e.Target.Location
			   .OriginalString.Contains("btcelectricityreseller"))
		{
            // The deferral holds the pending navigation until the profile lookup and any alert
            // finish, and it is completed at the end whichever branch runs.
            var deferral = e.GetDeferral();

            string[] validStatuses = { "ACTIVE", "APPROVED" };
            string[] suspendedStatuses = { "SUSPENDED", "MAINTENANCE", "DEACTIVATED", "REJECTED" };
            string[] pendingStatuses = { "PENDING", "PENDING_VERIFICATION", "NEW_REGISTRATION" };


            var resellerProfile = await _serviceApi.GetResellerProfileDetails();

			// Checks run in this order: missing profile, pending, suspended, then active. Statuses
			// are compared exactly and case-sensitively, so a status such as "active" falls
			// through to the unknown-profile alert.
			if (resellerProfile?.ResellerProfile == null) {
				await Application.Current.MainPage.DisplayAlert("Error", "Dear customer, Please note that you do not have a reseller profile. Please apply before you can access this.", "Ok");

                e.Cancel();        
            }else if (Array.Exists(pendingStatuses, status => status == resellerProfile.ResellerProfile.Status))
			{
				e.Cancel();

                await Application.Current.MainPage.DisplayAlert("Error", "Dear customer, Please note that your reseller application is still pending. Please wait or contact VELVERO contact center.", "Ok");
            
            }else if (Array.Exists(suspendedStatuses, status => status == resellerProfile.ResellerProfile.Status))
			{
                e.Cancel();

                await Application.Current.MainPage.DisplayAlert("Error", "Dear customer, Please note that your reseller profile does not allow you to proceed. Please contact VELVERO contact center.", "Ok");
            
            }else if (Array.Exists(validStatuses, status => status == resellerProfile.ResellerProfile.Status))
			{
                // Only this branch leaves the navigation uncancelled, and it also pushes the
                // reseller page.
                await Navigation.PushAsync(new VELVEROElectricityReseller());

                
            }
            else
            {
                e.Cancel();

                await Application.Current.MainPage.DisplayAlert("Error", "Dear customer, Please note that your reseller profile is unknown. Please contact VELVERO contact center.", "Ok");

            }

            deferral.Complete();
        }
    }
}
