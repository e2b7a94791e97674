/*
 * Verifies a payment one-time code inside a modal page. The typed code and the challenge's otpId
 * are posted together, and the reply picks the next screen. A reply with a url opens a recharge
 * page in a new modal, a reply without one opens PayWithSmega for its paymentRequestId, and no
 * reply shows an alert. Tapping resend asks for a new code under the same otpId. The verify button
 * is enabled by the text length as the user types.
 */
using System;
using VELVERO.Features.SMEGA;
using VELVERO.Service;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using VELVERO.ExtensionModels;
using VELVERO.Models;

namespace VELVERO.Features.Shop.Prepaid.Mobile.Modals;

public partial class PurchaseOTP : ContentPage , IModalPage
{
    private ServiceApi _apiServices = new ServiceApi();
    /// <summary>
    /// Set by the constructor; both handlers read otpId from it, so it must not be null before the
    /// user acts.
    /// </summary>
    public Challenge CurrentChallege;
    public PurchaseOTP(Challenge wasSuccess)
    {
        InitializeComponent();
        CurrentChallege = wasSuccess;
    }

    public void Dismiss()
    {
        Navigation.PopModalAsync();
    }

    private async void PaymentOTPButton_OnClicked(object? sender, EventArgs e)
    {
        var otp = PaymentotpText.Text;
        var otpId = CurrentChallege.otpId.ToString();

        var postObj = new PostOTPClass() { otpId = otpId, answer = otp };


        var r = await _apiServices.PaymentOtpTask(postObj);
        
        var otpResult = r;

        if (otpResult != null)
        {
            if (otpResult.url != null)
            {
                // The pop and push are queued together on the main thread; the pop is not awaited,
                // so the new modal is requested right after it.
                Device.BeginInvokeOnMainThread(()  =>
                {
                    this.Navigation.PopModalAsync();

                    this.Navigation.PushModalAsync(
                        new NavigationPage(new QuikRechargePage(otpResult.url))
                    );
                });
            }
            else
            {
                var manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
                var osVersion = DeviceInfo.Version;

                // Only HUAWEI devices with an OS major version below 7 replace the whole MainPage
                // with a new NavigationPage; all others push onto the current stack.
                if (manufacturer == "HUAWEI")
                {
                    if (osVersion.Major < 7)
                    {
                        Application.Current.MainPage =
                            new NavigationPage(new PayWithSmega(otpResult.paymentRequestId));
                    }
                    else
                    {
                        await this.Navigation.PushAsync(
                            new PayWithSmega(otpResult.paymentRequestId)
                        );
                    }
                }
                else
                {
                    await this.Navigation.PushAsync(
                        new PayWithSmega(otpResult.paymentRequestId)
                    );
                }

            }

            
            
        }
        else
        {
            await Application.Current.MainPage.DisplayAlert("Verification failed, try again", "Failure", "Ok");
        }
        
    }

    async void ResendLinkTapped(System.Object sender, System.EventArgs e)
    {
        var otpId = CurrentChallege.otpId.ToString();
        await _apiServices.ResendOTPTask(otpId);
    }
    private void OtpText_OnTextChanged(object sender, TextChangedEventArgs e)
    {
        // The button starts disabled. A non-empty new text decides: 4 or more characters enables
        // it. An empty new text leaves it disabled.
        VerifyOTPBtn.IsEnabled = false;

        // The old-text check sets a state first, but the new-text block below overrides it
        // whenever the new text is non-empty, so in effect only the new text's length matters.
        if (!string.IsNullOrEmpty(e.OldTextValue))
        {
            if (e.OldTextValue.Length >= 1)
            {
                if (e.OldTextValue.Length >= 4 && !string.IsNullOrEmpty(e.NewTextValue))
                {
                    VerifyOTPBtn.IsEnabled = true;
                }
                else
                {
                    VerifyOTPBtn.IsEnabled = false;
                }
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
}
