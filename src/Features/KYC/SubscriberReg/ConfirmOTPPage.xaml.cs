/*
 * Verifies a one-time password for a KYC challenge and then sends the user to the next
 * registration page. The constructor stores the challenge. The submit handler posts its id and the
 * typed answer to ServiceApi. On success it saves the returned id in Settings and branches on
 * Settings.KycType: the "SIM" path goes straight to SubscriberStartTabbedPage, while the "SMEGA"
 * path first makes three service calls and then chooses a page from their string results. The text
 * handler only enables the button when at least four characters are typed, and the tap handler
 * asks the service to resend the code for the same challenge.
 */
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;
using System;
using System.Net.Http.Json;
using CommunityToolkit.Maui.Extensions;

namespace VELVERO.Features.KYC.SubscriberReg;

public partial class ConfirmOTPPage : ContentPage
{
    /// <summary>
    /// Set once by the constructor. Its id is sent both when verifying and when resending, so both
    /// handlers need it non-null.
    /// </summary>
    public VerifyKYCResponse CurrentChallege;
    private ServiceApi _apiServices = new ServiceApi();
   
    public ConfirmOTPPage(VerifyKYCResponse VerifyOTPr)
    {
        InitializeComponent();
        CurrentChallege = VerifyOTPr;
    }

    /// <summary>
    /// Reads device info up front because every successful branch below chooses how to navigate
    /// from the manufacturer and the major OS version.
    /// </summary>
    private async void Button_OnClicked(object? sender, EventArgs e)
    {
        var manufacturer = DeviceInfo.Manufacturer;
        var deviceVersion = DeviceInfo.Version;

        var otp = EnterOTPNumber.Text;
        // The id is read and converted before the empty-answer check, so a missing challenge fails
        // here even when no OTP was typed.
        var externalOtpId = CurrentChallege.id;
        var stringOtpId = externalOtpId.ToString();

        // An empty answer shows an alert and returns without calling the service.
        if (string.IsNullOrEmpty(otp))
        {
            await Application.Current.MainPage.DisplayAlert("Validation Error", "Please enter OTP to continue", "Ok");
            return;
        }

        //Validate entered OTP
        var PostOtpEntities = new PostOTPClass
        {
            otpId =  stringOtpId,
            answer = otp
        };

        // A null result counts as a failed verification and goes to the else branch at the end;
        // any non-null result counts as success.
        var VerifyKYCResponse = await _apiServices.VerifyKYCOtpTask(PostOtpEntities);

        //Process Response

        if(VerifyKYCResponse != null)
        {
            var ExternalIdToCheckSmega = VerifyKYCResponse.id;
            var stringIdToCheckSmega = ExternalIdToCheckSmega.ToString();
            // Stored in Settings before the tenant branch, so it is set whichever KycType applies
            // and even when no navigation follows.
            VELVERO.Helpers.Settings.initiatorId = stringIdToCheckSmega;
            // ---------------- Check  which tenant is logged in
            var KycType = VELVERO.Helpers.Settings.KycType;

            // Both KycType checks are exact, case-sensitive string compares, so any other value,
            // including null, verifies the OTP but leaves the user on this page.
            if (KycType == "SIM")
            {
                Settings.IsSmegaKyCRequest = "false";

                // On HUAWEI devices with a major version below 7, MainPage is replaced with a new
                // NavigationPage, which drops this page from the back stack. Every other device
                // pushes the next page, so Back returns here.
                if (manufacturer == "HUAWEI")
                {

                if (deviceVersion.Major < 7)
                {
                    Microsoft.Maui.Controls.Application.Current.MainPage = new NavigationPage(new SubscriberStartTabbedPage());
                }
                else
                {
                    await Navigation.PushAsync(new SubscriberStartTabbedPage());
                }
                
                }
                else
                {
                    await Navigation.PushAsync(new SubscriberStartTabbedPage());
                }
            }

            // The three service calls run one after another in this order. Each result is a string
            // compared to "true" or "false".
            if (KycType == "SMEGA")
            {
                var Assessament = await _apiServices.CheckAgent();
                var UserIsAgent = Assessament;
                // The agent result is also kept in Settings, whatever its value.
                VELVERO.Helpers.Settings.UserIsAgent = Assessament;

                Settings.IsSmegaKyCRequest = "true";

                var CheckForKYCOfEventualSmega = await _apiServices.CheckForKyc();
                var UserKycStatus = CheckForKYCOfEventualSmega;

                var CheckForSmega = await _apiServices.CheckForSmega();
                var UserSmegaStatus = CheckForSmega;

                //------------- If He's Agent And Has Completed the Kyc form --------

                if (UserIsAgent == "true")
                {
                    // For an agent whose KYC check is "true", both smega outcomes open
                    // SMEGAFORMPage. A status other than "true" or "false" opens nothing.
                    if (UserKycStatus == "true")
                    {

                        if (UserSmegaStatus == "true")
                        {
                            if (manufacturer == "HUAWEI")
                            {
                                if (deviceVersion.Major < 7)
                                {
                                    Microsoft.Maui.Controls.Application.Current.MainPage = new NavigationPage(new SMEGA.SMEGAFORMPage());
                                }
                                else
                                {
                                    await Navigation.PushAsync(new SMEGA.SMEGAFORMPage());
                                }
                            }
                            else
                            {
                                await Navigation.PushAsync(new SMEGA.SMEGAFORMPage());
                            }

                        }

                        //------ If His Smega Process was not complete ----

                        if (UserSmegaStatus == "false")
                        {
                            if (manufacturer == "HUAWEI")
                            {
                                if (deviceVersion.Major < 7)
                                {
                                    Microsoft.Maui.Controls.Application.Current.MainPage = new NavigationPage(new SMEGA.SMEGAFORMPage());
                                }
                                else
                                {
                                    await Navigation.PushAsync(new SMEGA.SMEGAFORMPage());
                                }
                            }
                            else
                            {
                                await Navigation.PushAsync(new SMEGA.SMEGAFORMPage());
                            }

                        }
                    }




                    //Checking For Non - Complete Eventual Smega Process
                    //------------- If He Has Not Completed the eventual customer Kyc form Set --------

                    if (UserKycStatus == "false")
                    {

                        if (UserSmegaStatus == "true")
                        {
                            if (manufacturer == "HUAWEI")
                            {
                                if (deviceVersion.Major < 7)
                                {
                                    Microsoft.Maui.Controls.Application.Current.MainPage = new NavigationPage(new SubscriberStartTabbedPage());
                                }
                                else
                                {
                                    await Navigation.PushAsync(new SubscriberStartTabbedPage());
                                }
                            }
                            else
                            {
                                await Navigation.PushAsync(new SubscriberStartTabbedPage());
                            }

                        }

                        //------ If His Smega Process was not complete ----

                        if (UserSmegaStatus == "false")
                        {
                            if (manufacturer == "HUAWEI")
                            {
                                if (deviceVersion.Major < 7)
                                {
                                    Microsoft.Maui.Controls.Application.Current.MainPage = new NavigationPage(new SubscriberStartTabbedPage());
                                }
                                else
                                {
                                    await Navigation.PushAsync(new SubscriberStartTabbedPage());
                                }
                            }
                            else
                            {
                                await Navigation.PushAsync(new SubscriberStartTabbedPage());
                            }
                        }
                    }

                }
                ////-------------- If He's Not An Agent User set -------------


                if (UserIsAgent == "false")
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "This feature is only available to VELVERO registered Agents", "Ok");
                }

                // These are locals, so clearing them has no effect outside this handler.
                UserIsAgent = null;
                UserKycStatus = null;
                UserSmegaStatus = null;
                
            }

            KycType = null;


        }
        else
        {
            // The user stays on this page and can edit the OTP and submit again.
            await Application.Current.MainPage.DisplayAlert("Verification Error", "OTP verification failed, try again later", "Ok");
            return;
        }

    }

    /// <summary>
    /// The final state depends only on the new text: the second check overrides the first whenever
    /// the new text is non-empty, and an empty new text leaves the button disabled. For example,
    /// old "1234" and new "123" is first enabled, then disabled by the second block. Old "123" and
    /// new "1234" ends enabled.
    /// </summary>
    private void OtpText_OnTextChanged(object? sender, TextChangedEventArgs e)
    {

        submitIdividualDetailsBtn.IsEnabled = false;
        if (!string.IsNullOrEmpty(e.OldTextValue) && e.OldTextValue.Length >= 1)
        {
            if (e.OldTextValue.Length >= 4 && !string.IsNullOrEmpty(e.NewTextValue))
            {
                submitIdividualDetailsBtn.IsEnabled = true;
            }
            else
            {
                submitIdividualDetailsBtn.IsEnabled = false;
            }
        }
        if (!string.IsNullOrEmpty(e.NewTextValue) && e.NewTextValue.Length >= 1)
        {
            if (e.NewTextValue.Length >= 4)
            {
                submitIdividualDetailsBtn.IsEnabled = true;
            }
            else
            {
                submitIdividualDetailsBtn.IsEnabled = false;
            }
        }


    }

    /// <summary>
    /// Sends the same challenge id again and does not inspect the result or show any message.
    /// </summary>
    async void ResendLinkTapped(object? sender, EventArgs e)
    {

        var externalOtpId = CurrentChallege.id;
        var stringOtpId = externalOtpId.ToString();

        await _apiServices.ResendKYCOTPTask(stringOtpId);

    }
}
