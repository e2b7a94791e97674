/*
 * Loads the stored user matching the current subscriber id into the username and password fields,
 * then on save writes those field values back under the remembered Id and pops to the root page.
 * Both handlers strip a leading "267" from the subscriber id before use.
 */
using VELVERO.Helpers;
using VELVERO.Models;

namespace VELVERO.Pages;

public partial class EditProfile : ContentPage
{
    /// <summary>
    /// Id of the user found at load time; stays 0 if no stored user matched, and the save reuses
    /// it.
    /// </summary>
    int _id;

    public EditProfile()
	{
        InitializeComponent();
        // Not awaited, so the fields fill in after the constructor returns.
        ExistingCredentials();
    }

    private async void ExistingCredentials()
    {
        string msisdn = Settings.subscriberId;

        if (msisdn.StartsWith("267"))
        {
            msisdn = msisdn.Substring(3);
        }

        var user = await App.Database.GetUserAsync(msisdn);

        if (user != null)
        {
            _id = user.Id;
            EnterUsernameSubmit.Text = user.Username;
            EnterPasswordSubmit.Text = user.Password;
        }
    }

    private void ButtonOnclick(System.Object sender, System.EventArgs e)
    {
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }

    private async void EditCredentialsBtnClicked(object sender, EventArgs e)
    {
        string msisdn = Settings.subscriberId;

        // Same trimming as in ExistingCredentials, so the saved Msisdn matches the value the
        // lookup used.
        if (msisdn.StartsWith("267"))
        {
            msisdn = msisdn.Substring(3);
        }


        var newUser = new ResellerUser
        {
            Id = _id,
            Msisdn = msisdn,
            Username = EnterUsernameSubmit.Text,
            Password = EnterPasswordSubmit.Text,
        };

        try
        {
            await App.Database.SaveUserAsync(newUser);
            await Application.Current.MainPage.DisplayAlert("Success", "Your credentials have been successfully edited!", "Ok");
            await Navigation.PopToRootAsync();

        }
        catch (Exception ex)
        {
            // On failure the page stays open with the entered values kept.
            await Application.Current.MainPage.DisplayAlert("Alert", "Sorry, we could not update your credentials, please try again!", "Ok");
            return;

        }
    }
}
