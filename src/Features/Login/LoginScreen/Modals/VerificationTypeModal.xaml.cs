/*
 * Modal page where the user picks SIM or account verification for a subscriber, then requests a
 * sign-up challenge and opens an OTP modal with it. The page closes itself before the request, and
 * a null challenge shows an error alert instead.
 */
using VELVERO.ExtensionModels;
using VELVERO.Models;
using VELVERO.Service;
using Microsoft.Maui.Controls;
using System;


namespace VELVERO.Features.Login.LoginScreen.Modals;
public partial class VerificationTypeModal : ContentPage, IModalPage
{


	ServiceApi _apiServices = new();
	
	public LoginPageViewModel ViewModel;

	/// <summary>
	/// Subscriber id given to the constructor and sent with each sign-up request.
	/// </summary>
	public string  CurrentSubscriberId;

    public VerificationTypeModal(string subscriberId)
    {
		BindingContext = ViewModel = new LoginPageViewModel();
		InitializeComponent();
		CurrentSubscriberId = subscriberId;

    }
    void verificationMode_StateChanged(object sender, EventArgs e)
	{
		buttn.IsEnabled = true;
    }
    async void Buttn_Clicked(object sender, EventArgs e)
    {
		// This modal is popped first, so the next steps navigate and alert through
		// Application.Current.MainPage rather than this page.
		await Navigation.PopModalAsync();
		if(sim.IsChecked == true)
		{
			Challenge  result = await _apiServices.SignUpTask(CurrentSubscriberId, "SIM");
			if(result is not null)
			{
                await Application.Current.MainPage.Navigation.PushModalAsync(new OTPModal(result));
            }
            else
            {
				await  Application.Current.MainPage.DisplayAlert("Error", "This number is not recognized as a VELVERO subscriber", "ok");
            }
          
        }
       
        // This check does not depend on the SIM branch, so if both options are checked, two
        // requests run one after the other.
        if (account.IsChecked == true)
        {
            Challenge result = await _apiServices.SignUpTask(CurrentSubscriberId, "ACCOUNT");
            if (result is not null)
            {
                await Application.Current.MainPage.Navigation.PushModalAsync(new OTPModal(result));
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", "This number is not recognized as a VELVERO subscriber", "ok");
            }
        }

    }

	/// <summary>
	/// The pop is started but not awaited, so this returns before the modal has closed.
	/// </summary>
	public void Dismiss()
	{
        Navigation.PopModalAsync();
    }
}
