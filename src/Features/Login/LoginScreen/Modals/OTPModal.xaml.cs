/*
 * Shows the screen where a one-time code is entered and checked for the challenge passed in. A
 * successful check writes the returned session fields into Settings and then updates the saved
 * JSON list of accounts. That list keeps one entry per phone number, and the account that just
 * logged in is marked as selected. The modal is then closed and the app's root page is replaced
 * with the shell. On appearing, the page empties the navigation stack under it, and the resend
 * link asks for a new code for the same otpId.
 */
using VELVERO.ExtensionModels;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Interfaces;
using Mopups.Pages;
using Mopups.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVERO.Features.Login.LoginScreen.Modals;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OTPModal : ContentPage, IModalPage
{
    /// <summary>
    /// Its otpId is used both when checking the code and when asking for a resend.
    /// </summary>
    public Challenge CurrentChallege;
    ServiceApi _apiServices;
    public LoginPageViewModel ViewModel;

    public OTPModal(Challenge wasSuccess)
    {
        _apiServices = new ServiceApi();
        // The same view model instance is the binding context and is also exposed through the
        // ViewModel field.
        BindingContext = ViewModel = new LoginPageViewModel();
        InitializeComponent();
        CurrentChallege = wasSuccess;
    }

    /// <summary>
    /// Pops the top modal page without awaiting the navigation.
    /// </summary>
    public void Dismiss()
    {
        Navigation.PopModalAsync();
    }

    async void Button_OnClicked(object sender, EventArgs e)
    {
        string answer = otpText.Text;
        string otpId = CurrentChallege.otpId.ToString();
        PostOTPClass request = new PostOTPClass()
        {
            otpId = otpId,
            answer = answer
        };

        SubscriberSessionData otpResult = await _apiServices.VerifyOtpTask(request);

        // A null result or a result without an id is treated as a failed check and shows the alert
        // below.
        if (otpResult?.id != null)
        {
            // Reads the fourth character of subscriberId, and only the character "7" sets
            // IsMobileNumber to "True".
            string st = otpResult.subscriberId[3].ToString() ?? "";
            if (st == "7")
            {
                Settings.IsMobileNumber = "True";
            }
            else
            {
                Settings.IsMobileNumber = "False";
            }

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Initializing…");
            Settings.subscriberId = otpResult.subscriberId;
            Settings.sessionId = otpResult.id;
            Settings.active = otpResult.active;
            Settings.MFSactive = otpResult.mfsEnabled;
            Settings.imageUrl = otpResult.imageUrl;
            Settings.disableRecharge = otpResult.isPrepaid;
            Settings.isPrepaid = otpResult.isPrepaid;

            string accountsSt = Settings.AccountsCollection;
            List<AccountSession> accountSessions = new List<AccountSession>();
            if (!string.IsNullOrEmpty(accountsSt))
            {
                accountSessions = JsonConvert.DeserializeObject<List<AccountSession>>(accountsSt);

                // An existing entry for this phone number is removed so that re-adding it cannot
                // create a second entry for that number.
                var duplicatePhoneNumber =
                    accountSessions.SingleOrDefault(r => r.PhoneNumber == otpResult.subscriberId);
                if (duplicatePhoneNumber != null)
                {
                    accountSessions.Remove(duplicatePhoneNumber);
                }

                foreach (var accountSession in accountSessions)
                {
                    // IsDefault holds an image file name, so clearing it to "NotSelected.png"
                    // leaves only the appended account showing "Selected.png".
                    accountSession.IsDefault = "NotSelected.png";
                }
                AccountSession ass = new AccountSession
                {
                    SessionId = otpResult.id,
                    PhoneNumber = otpResult.subscriberId,
                    creationDate = otpResult.creationDate,
                    lastActive = otpResult.lastActive,
                    IsPrepaid = otpResult.isPrepaid,
                    IsDefault = "Selected.png"
                };
                accountSessions.Add(ass);
            }
            else
            {
                AccountSession ass = new AccountSession
                {
                    SessionId = otpResult.id,
                    PhoneNumber = otpResult.subscriberId,
                    creationDate = otpResult.creationDate,
                    lastActive = otpResult.lastActive,
                    IsPrepaid = otpResult.isPrepaid,
                    IsDefault = "Selected.png"
                };
                accountSessions.Add(ass);
              
            } 

            // For example, a stored list [A, B] with B logging in again becomes [A (not selected),
            // new B (selected)] and is saved back as JSON.
            Settings.AccountsCollection = JsonConvert.SerializeObject(accountSessions);
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();

            // The modal is popped first, and only then is the root page replaced with a
            // NavigationPage that wraps AppShell.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PopModalAsync();
                Application.Current.MainPage = new NavigationPage(new AppShell());
          
            });
        }

        else
        {
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            await Application.Current.MainPage.DisplayAlert("Verification Error",
                "OTP verification failed, check if you have selected the right verification method for your account and try again",
                "Ok");
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // ToList takes a copy of the stack first, so pages are removed from the live stack while
        // the loop runs over the copy.
        var pgs = Navigation.NavigationStack.ToList();
        foreach (var page in pgs)
        {
            Navigation.RemovePage(page);
        }
    }

    /// <summary>
    /// The button is enabled only while the text has at least 4 characters; deleting "1234" down
    /// to "" leaves it disabled.
    /// </summary>
    private void OtpText_OnTextChanged(object sender, TextChangedEventArgs e)
    {
        VerifyOTPBtn.IsEnabled = false;
        if (!string.IsNullOrEmpty(e.OldTextValue) && e.OldTextValue.Length >= 1)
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

        if (!string.IsNullOrEmpty(e.NewTextValue) && e.NewTextValue.Length >= 1)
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

    async void ResendLinkTapped(object sender, EventArgs e)
    {
        string otpId = CurrentChallege.otpId.ToString();

        // Sends the same otpId again, and the returned result is not read.
        await _apiServices.ResendOTPTask(otpId);
    }

    void ButtonOnclick(object sender, EventArgs e)
    {
        Navigation.PopModalAsync();
    }
}
