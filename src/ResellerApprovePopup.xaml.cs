/*
 * Popup that collects reseller credentials, pairs them with the stored subscriber number and saves
 * them to the local database; the close button instead resets the main page to the shell.
 */
namespace VELVERO;
 
public partial class ResellerApprovePopup : CommunityToolkit.Maui.Views.Popup
{ 
	public ResellerApprovePopup ()
	{
		InitializeComponent ();
    }

    private void OnCloseButtonClicked(object sender, EventArgs e)
    {
        Close(null); // Close the popup without returning a value

        // Replaces the whole navigation stack with a fresh shell inside a NavigationPage.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }

    private async void OnSubmitClicked(object sender, EventArgs e)
    {
        // Both fields need non-whitespace text; otherwise an alert is shown and nothing is saved.
        if (string.IsNullOrWhiteSpace(username.Text) || string.IsNullOrWhiteSpace(password.Text))
        {
            await Application.Current.MainPage.DisplayAlert("Error", "Username and Password cannot be empty or whitespace.", "OK");
            return;
        }

        var Msisdn = VELVERO.Helpers.Settings.subscriberId;

        // Only a leading 267 is stripped, e.g. 26771234567 becomes 71234567; other values are
        // kept.
        if (Msisdn.StartsWith("267"))
        {
            Msisdn = Msisdn.Substring(3);
        }

        var user = new Models.ResellerUser
        {
            Username = username.Text,
            Password = password.Text,
            Msisdn = Msisdn
        };

         await App.Database.SaveUserAsync(user);

        await Application.Current.MainPage.DisplayAlert("Success", "User saved successfully", "OK");

        Close(null); // Close the popup without returning a value
    }

    private async void OnViewDataClicked(object sender, EventArgs e)
    {
    }
}
