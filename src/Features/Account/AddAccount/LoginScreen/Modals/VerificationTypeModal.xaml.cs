/*
 * A modal page that lets the user pick a verification mode ("SIM" or "ACCOUNT") for the subscriber
 * id it was created with. The button then closes the modal and passes the id and mode to
 * ServiceApi.SignUpTask. A non-null result opens an OTPModal built from it on the app's main page,
 * and a null result shows an error alert there.
 */
using VELVERO;
using VELVERO.ExtensionModels;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Account.AddAccount.LoginScreen.Modals;

public partial class VerificationTypeModal : ContentPage,IModalPage
{
    ServiceApi _apiServices = null;
    public LoginPageViewModel ViewModel = null;
    public string CurrentSubscriberId = null;

    public VerificationTypeModal(string subscriberId)
	{
		_apiServices = new ServiceApi();
        InitializeComponent();
        this.BindingContext = this.ViewModel = new LoginPageViewModel();
        CurrentSubscriberId = subscriberId;
        sim.CheckedChanged += verificationMode_StateChanged;
        account.CheckedChanged += verificationMode_StateChanged;
    }

	private void verificationMode_StateChanged(object sender, EventArgs e)
	{
        // Any change to either choice enables the button, including unchecking; nothing here
        // disables it again.
        buttn.IsEnabled = true;
    }

    private async void Buttn_Clicked(object sender, EventArgs e)
    {
        // The modal is popped before the service call, so later navigation and alerts go through
        // Application.Current.MainPage instead of this page.
        await this.Navigation.PopModalAsync();
        if (sim.IsChecked)
        {
            var verify = await _apiServices.SignUpTask(CurrentSubscriberId, "SIM");
            if (verify != null)
            {
                await Application.Current.MainPage.Navigation.PushModalAsync(new OTPModal(verify));
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", "This number is not recognized as a VELVERO subscriber", "ok");
            }
        }
        // This is checked on its own, not as an else branch, so each checked choice makes its own
        // SignUpTask call.
        if (account.IsChecked)
        {
            var verify = await _apiServices.SignUpTask(CurrentSubscriberId, "ACCOUNT");
            if (verify != null)
            {
                await Application.Current.MainPage.Navigation.PushModalAsync(new OTPModal(verify));
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", "This number is not recognized as a VELVERO subscriber", "ok");
            }
        }
    }

    public void Dismiss()
    {
        // The pop is not awaited, so Dismiss returns before the modal has finished closing.
        this.Navigation.PopModalAsync();
    }
}
