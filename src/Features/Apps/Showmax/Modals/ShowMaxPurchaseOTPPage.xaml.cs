/*
 * Collects a one-time code for a purchase challenge and sends it with the challenge's otpId to the
 * payment API. The verify button is enabled once the code has four or more characters. A non-null
 * result with a url closes this modal and opens a card payment page for that url, while a null
 * result shows a failure alert. Tapping resend asks the API to resend the code for the same otpId.
 */
using VELVERO.ExtensionModels;
using VELVERO.Models;
using VELVERO.Service;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace VELVERO.Features.Apps.Showmax.Modals;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShowMaxPurchaseOTPPage : ContentPage, IModalPage
{
    private ServiceApi _apiServices = new ServiceApi();
    /// <summary>
    /// Set by the constructor and read by both the verify and resend handlers, which take its
    /// otpId.
    /// </summary>
    public Challenge CurrentChallege;
    
    public ShowMaxPurchaseOTPPage(Challenge wasSuccess)
    {
        InitializeComponent();
        CurrentChallege = wasSuccess;
    }

    public new void Dismiss()
    {
        Navigation.PopModalAsync();
    }

   
    /// <summary>
    /// The second check runs last and decides the button state from the new text alone. For
    /// example, going from "1234" to "123" first enables the button, then disables it because the
    /// new length is 3.
    /// </summary>
    void OtpText_OnTextChanged(System.Object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
    {
        this.VerifyOTPBtn.IsEnabled = false;

        if (!string.IsNullOrEmpty(e.OldTextValue) && e.OldTextValue.Length >= 1)
        {
            if (e.OldTextValue.Length >= 4 && !string.IsNullOrEmpty(e.NewTextValue))
            {
                this.VerifyOTPBtn.IsEnabled = true;
               
            }
            else
            {
                VerifyOTPBtn.IsEnabled = false;
               
            }
        }
        if (!string.IsNullOrEmpty(e.NewTextValue))
        {
            if (e.NewTextValue.Length >= 1)
            {
                if (e.NewTextValue.Length >= 4)
                {
                    VerifyOTPBtn.IsEnabled = true;
                }
                else
                {
                    VerifyOTPBtn.IsEnabled = false;
                }
            }
        }
    }
    
    async void PaymentOTPButton_OnClicked(System.Object sender, System.EventArgs e)
    {
        var otp = PaymentotpText.Text;
        var otpid = CurrentChallege.otpId.ToString();
        
        PostOTPClass postOtp = new PostOTPClass
        {
            otpId = otpid,
            answer = otp
        };
       
        var authresult = await _apiServices.PaymentOtpTask(postOtp);
        {
            
            var otpResult = authresult;
            
            if (otpResult != null)
            {
                // A non-null result without a url leaves the page open and shows nothing.
                if (otpResult.url != null)
                {
                    // The navigation calls run on the main thread because they change the UI after
                    // the awaited API call.
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        Navigation.PopModalAsync();
                        Navigation.PushModalAsync(new NavigationPage(new CardPaymentPage(otpResult.url)));
                    });
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Verification failed, try again", "Failure", "Ok");
            }
        }
    } 
    
    async void ResendLinkTapped(System.Object sender, System.EventArgs e)
    {
        var otpid = CurrentChallege.otpId.ToString();
    
        // The call's result is not checked, so the page gives no feedback after resending.
        await _apiServices.ResendOTPTask(otpid);
    }
}
