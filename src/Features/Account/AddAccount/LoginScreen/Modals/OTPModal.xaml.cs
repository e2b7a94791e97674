/*
 * Checks a one-time code and, on success, stores the resulting session as the selected account.
 * The verify button sends the typed code and the stored challenge's otpId to VerifyOtpTask. A
 * result with an id has its fields copied into Settings and is merged into the JSON account list
 * in Settings.AccountsCollection. The app then switches to a SelectAccountPage. A text-changed
 * handler gates the verify button, and OnAppearing clears the navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVERO.Models;
using VELVERO.Service;
using Acr.UserDialogs;
using VELVERO.Features.AppPreferences;
using VELVERO.Helpers;
using VELVERO.Features.Login.LoginScreen;
using Newtonsoft.Json;
using VELVERO.ExtensionModels;

namespace VELVERO.Features.Account.AddAccount.LoginScreen.Modals;

public partial class OTPModal : IModalPage
{
    private ServiceApi _apiServices;
    /// <summary>
    /// Holds the challenge passed to the constructor; its otpId is sent with each verification
    /// attempt.
    /// </summary>
    public Challenge CurrentChallege;
    public LoginPageViewModel ViewModel;
    public OTPModal(Challenge wasSuccess)
    {
        _apiServices = new ServiceApi();
        // The view model is created before InitializeComponent so XAML bindings resolve against
        // it.
        BindingContext = ViewModel = new LoginPageViewModel();
        InitializeComponent();
        CurrentChallege=wasSuccess;
       

    }
    
    public void Dismiss()
    {
        Navigation.PopModalAsync();
    }

    async void Button_OnClicked(object sender, EventArgs e)
    {
        var otpResponse = otpText.Text;
        // otpId is converted to a string because PostOTPClass carries it as text.
        var otpIdResult = CurrentChallege.otpId.ToString();
        PostOTPClass postOtp= new PostOTPClass()
        {
            otpId = otpIdResult,
            answer = otpResponse
        };
      SubscriberSessionData otpResult =await  _apiServices.VerifyOtpTask(postOtp);
     
      // A null response or one without a session id counts as a failed verification and shows the
      // alert below.
      if (otpResult?.id!=null)
       {
           UserDialogs.Instance.ShowLoading("Initializing…");
           Settings.subscriberId = otpResult.subscriberId;
           Settings.sessionId = otpResult.id;
           Settings.active = otpResult.active;
           Settings.MFSactive = otpResult.mfsEnabled;
           Settings.imageUrl = otpResult.imageUrl;
           Settings.disableRecharge = otpResult.isPrepaid;
           
           var json = Settings.AccountsCollection;
           
           List<AccountSession> accountBalances = new List<AccountSession>();
           AccountSession AccSession;
           
           if (!string.IsNullOrEmpty(json))
           {
               accountBalances = JsonConvert.DeserializeObject<List<AccountSession>>(json);
               // Entries are matched on PhoneNumber against subscriberId; SingleOrDefault throws
               // if more than one stored entry matches.
               var existingAccount= accountBalances.SingleOrDefault(r => r.PhoneNumber == otpResult.subscriberId);
               //Remove the account from the collection and replace with new record.
               if (existingAccount!=null)
               {
                   accountBalances.Remove(existingAccount);
               }

               // The existing-account test keeps a re-login working when that account was the only
               // entry. Example: one stored entry with the same number is removed, Count becomes
               // 0, but existingAccount is non-null, so a fresh session is added. Only a non-empty
               // stored value with no entries and no match reaches the error toast.
               if (accountBalances.Count>=1 || existingAccount!=null)
               {
                   foreach (var a in accountBalances)
                   {
                       // Clears the selection image on every remaining account so only the new
                       // session shows "Selected.png".
                       a.IsDefault="NotSelected.png";
                   }
                   
                   AccSession = new AccountSession
                   {
                       SessionId = otpResult.id,
                       PhoneNumber = otpResult.subscriberId,
                       creationDate = otpResult.creationDate,
                       lastActive = otpResult.lastActive,
                       IsPrepaid = otpResult.isPrepaid,
                       IsDefault = "Selected.png"
                       
                   };
               
                   //Add new account
                   await _apiServices.AddNewAccountTask(AccSession);

                   accountBalances.Add(AccSession);
                   var toast = new ToastConfig("Updated session for: " + otpResult.subscriberId);
                   toast.SetDuration(3000);
                   toast.SetMessageTextColor(System.Drawing.Color.White);
                   toast.SetBackgroundColor(System.Drawing.Color.FromArgb(0, 114, 59));
                   UserDialogs.Instance.Toast(toast);
               }
               else
               {
                   var toast = new ToastConfig("Error");
                   toast.SetDuration(3000);
                   toast.SetMessageTextColor(System.Drawing.Color.White);
                   toast.SetBackgroundColor(System.Drawing.Color.Red);
                   UserDialogs.Instance.Toast(toast);
               }
      
           }
           else
           {
               // With nothing stored yet, the new session becomes the first and selected entry.
               AccSession = new AccountSession
               {
                   SessionId = otpResult.id,
                   PhoneNumber = otpResult.subscriberId,
                   creationDate = otpResult.creationDate,
                   lastActive = otpResult.lastActive,
                   IsPrepaid = otpResult.isPrepaid,
                   IsDefault = "Selected.png"
                   
               };
               
               //Add new account
               await _apiServices.AddNewAccountTask(AccSession);

               accountBalances.Add(AccSession);

           }
                
           // Saves the list in every success path, including the error-toast case, where it is
           // saved without a new entry.
           Settings.AccountsCollection = JsonConvert.SerializeObject(accountBalances);
          
           UserDialogs.Instance.HideLoading();
           // The modal is popped before MainPage is replaced, so the account selection page
           // becomes the new root.
           Device.BeginInvokeOnMainThread(async () =>
           {
               await Navigation.PopModalAsync();

               Application.Current.MainPage = new NavigationPage(new SelectAccountPage());
           });

           return;

       }
       else 
       {
           UserDialogs.Instance.HideLoading();
           await Application.Current.MainPage.DisplayAlert("Verification Error","OTP verification failed, check if you have selected the right verification method for your account and try again","Ok");
       }
           
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        //Set clean stack for navigation for this page
        var existingPages = Navigation.NavigationStack.ToList();
        // Iterates a copy made by ToList so removing pages does not change the collection being
        // looped over.
        foreach (var page in existingPages)
        {
            Navigation.RemovePage(page);
        }
    }

    /// <summary>
    /// The net effect is that the button is enabled only when the new text has at least four
    /// characters. Example: going from "123" to "1234" enables it, and deleting back to "123"
    /// disables it.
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

        // When the new text is non-empty, this block decides the final state and overrides the
        // result of the old-text check above.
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
}
