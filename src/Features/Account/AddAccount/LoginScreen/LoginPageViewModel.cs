/*
 * Drives the add-account login screen. Bound properties hold the subscriber number, password and
 * email, and commands created in the constructor route taps to the login, registration,
 * password-reset and view-switching handlers. Registration and login each prepend "267" to
 * Username before calling ServiceApi. A successful login stores session fields in Settings, merges
 * the account into the JSON list in Settings.AccountsCollection, and opens HomePage2. Login work
 * runs on a background task, so the page changes and alerts it triggers are posted back to the
 * main thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using VELVERO.Annotations;
using VELVERO.Features.Account.AddAccount.LoginScreen.Commands;
using VELVERO.Features.Design2;
using VELVERO.Features.Login.LoginScreen;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;
using CommunityToolkit.Maui.Views;
using Acr.UserDialogs;
using VELVERO.Features.Account.AddAccount.LoginScreen.Modals;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;

namespace VELVERO.Features.Account.AddAccount.LoginScreen;

public class LoginPageViewModel : INotifyPropertyChanged
{
    private string username;
    private string email;
    private string password;
    /// <summary>
    /// Assigned by templateView's factory each time that template creates content, so it refers to
    /// the latest Entry made and is null before the first.
    /// </summary>
    public Entry OTPValue;
    /// <summary>
    /// Starts true, so OpenVerificationType takes the SMS sign-up path unless the switch is turned
    /// off.
    /// </summary>
    private bool _isSwitchToggled = true;
    private bool isFingerprintEnabled;

    /// <summary>
    /// Set by OTPTESTCommand to the last CanExecute result of the login command it builds.
    /// </summary>
    public bool canExecuteSave = false;
    private bool _isEnabledSaveBtn;
    Popup popupLayout;
    DataTemplate templateView;
    ServiceApi _apiServices = new ServiceApi();

    public LoginPageViewModel()
    {
        // Going through the property rather than the field raises PropertyChanged, so bound views
        // pick up the disabled state.
        IsEnabledSaveBtn = false; // Disable save button by default

        // Navigation Commands
        GoToViewCommand = new Command(LoadView);

        // Action Commands
        RegisterCommand = new Command(OpenVerificationType);
        // The command parameter must be a LoginType value, because ExecuteLogin casts it directly.
        LoginCommand = new Command(ExecuteLogin);
        ResetPasswordCommand = new Command(SubmitPasswordReset);

        popupLayout = new Popup();
        // Factory for the OTP input: each call makes a fresh centered black Entry and also stores
        // it in OTPValue.
        templateView = new DataTemplate(() => {
            OTPValue = new Entry();
            OTPValue.TextColor =Colors.Black;
            OTPValue.HorizontalTextAlignment = TextAlignment.Center;
            return OTPValue;
        });
    }

    /// <summary>
    /// Because this is async void, callers such as RunLoginTask.Execute cannot await it. With the
    /// switch on, it requests sign-up by "SMS" and shows AddAccLoaderPage with the response, and a
    /// null response is reported as an unrecognized number. With the switch off, the user picks the
    /// method in VerificationTypeModal.
    /// </summary>
    public async void OpenVerificationType()
    {

        if (IsSwitchedToggled)
        {
            // Example: Username "71234567" is sent as "26771234567".
            var response = await _apiServices.SignUpTask("267" + Username,"SMS");
            if (response != null)
            {
            await Application.Current.MainPage.Navigation.PushAsync(new AddAccLoaderPage(response));
            }
            else {
                await Application.Current.MainPage.DisplayAlert("Error", "This number is not recognized as a VELVERO subscriber", "ok");

            }
           
        }
        else
        {
           await Application.Current.MainPage.Navigation.PushModalAsync(new VerificationTypeModal("267" + Username));

        }
    }

    public bool IsEnabledSaveBtn
    {
        get { return _isEnabledSaveBtn; }
        set
        {
            _isEnabledSaveBtn = value;
            OnPropertyChanged("IsEnabledSaveBtn");
        }
    }

    public bool IsSwitchedToggled
    {
        get { return _isSwitchToggled; }
        set
        {
            _isSwitchToggled = value;
            OnPropertyChanged("IsSwitchedToggled");
        }
    }


    public string Username
    {
        get
        {
            return username;
        }

        set
        {
            // Equal values return early so no redundant PropertyChanged is raised; Email and
            // Password follow the same pattern.
            if (username == value)
            {
                return;
            }
            username = value;
            OnPropertyChanged("Username");
        }
    }

    public string Email
    {
        get
        {
            return email;
        }

        set
        {
            if (email == value)
            {
                return;
            }
            email = value;
            OnPropertyChanged("Email");
        }
    }

    public string Password
    {
        get
        {
            return password;
        }

        set
        {
            if (password == value)
            {
                return;
            }
            password = value;
            OnPropertyChanged("Password");
        }
    }

    public bool IsFingerprintEnabled
    {
        get
        {
            return isFingerprintEnabled;
        }

        set
        {
            if (isFingerprintEnabled == value)
            {
                return;
            }
            isFingerprintEnabled = value;
        }
    }

    /// <summary>
    /// Each read of this property creates a new Command and a new Commands.LoginCommand wrapping
    /// this view model; Execute runs only when CanExecute passes.
    /// </summary>
    public ICommand OTPTESTCommand => new Command(async () =>
    {
        var command = new Commands.LoginCommand(this);
        if (command != null)
        {
            if (command.CanExecute(this))
            {
                canExecuteSave = true;

                command.Execute(this);
            }
            else
            {
                canExecuteSave = false;
            }
        }
    });

    public Command GoToViewCommand { set; get; }
    public Command LoginCommand { set; get; }
    public Command RegisterCommand { set; get; }
    public Command ResetPasswordCommand { set; get; }

    public INavigationHandler NavigationHandler { private get; set; }

    /// <summary>
    /// NavigationHandler must be set before this command fires, and the parameter must be a
    /// ViewType.
    /// </summary>
    private void LoadView(object viewType)
    {
        NavigationHandler.LoadView((ViewType)viewType);
    }

    private void ExecuteLogin(object obj)
    {
        switch ((LoginType)obj)
        {
            case LoginType.Normal:
                // Runs off the UI thread so the network call does not block it; UI work below is
                // posted back with BeginInvokeOnMainThread.
                Task.Run(async () =>
                {           
                    try
                    {
                    var otpResult = await _apiServices.LoginAsync("267" + username, password);
                    if (otpResult != null)
                    {

                        // The loading dialog covers the Settings updates and the account merge,
                        // and it is hidden both on success and in the catch.
                        UserDialogs.Instance.ShowLoading("Initializing…");
                        Settings.subscriberId = otpResult.subscriberId;
                        Settings.sessionId = otpResult.id;
                        Settings.active = otpResult.active;
                        Settings.MFSactive = otpResult.mfsEnabled;
                        Settings.imageUrl = otpResult.imageUrl;
                        // Holds a JSON array of AccountSession; a null or empty string means no
                        // account has been saved yet.
                        string serList = Settings.AccountsCollection;
                        var msgSummary = new List<AccountSession>();
                     

                        if (!String.IsNullOrEmpty(serList))
                        {
                            msgSummary = JsonConvert.DeserializeObject<List<AccountSession>>(serList);

                            // Iterates over a ToList snapshot because the body removes from and
                            // adds to msgSummary.
                            foreach (var ser in msgSummary.ToList())
                            {
                                // Example: with saved [A, C] and a login returning C, A's pass
                                // adds nothing because C already exists, and C's pass replaces C
                                // with fresh session data, giving [A, C']. With saved [A, B] and a
                                // login returning D, A's pass adds D, and the Any check stops B's
                                // pass from adding it again.
                                if (ser.PhoneNumber == otpResult.subscriberId)
                                {
                                    // SingleOrDefault throws if two saved entries share the
                                    // number, and the catch below then shows that exception's
                                    // message.
                                    AccountSession existing = msgSummary
                                        .SingleOrDefault(r => r.PhoneNumber == otpResult.subscriberId);
                                    if (existing != null)
                                    {
                                        msgSummary.Remove(existing);
                                    }

                                    // A replaced account is marked "NotSelected.png" whatever its
                                    // previous value.
                                    var account = new AccountSession
                                    {
                                        SessionId = otpResult.id,
                                        PhoneNumber = otpResult.subscriberId,
                                        creationDate = otpResult.creationDate,
                                        lastActive = otpResult.lastActive,
                                        IsDefault = "NotSelected.png"
                                    };
                                    msgSummary.Add(account);
                                }
                                else if (!msgSummary.Any(r => r.PhoneNumber == otpResult.subscriberId))
                                {
                                    var account = new AccountSession
                                    {
                                        SessionId = otpResult.id,
                                        PhoneNumber = otpResult.subscriberId,
                                        creationDate = otpResult.creationDate,
                                        lastActive = otpResult.lastActive,
                                        IsDefault = "NotSelected.png"
                                    };
                                    msgSummary.Add(account);
                                }
                            }

                        }
                        else
                        {
                            // With no saved accounts, the first one is marked "Selected.png";
                            // accounts added to a non-empty list get "NotSelected.png".
                            var account = new AccountSession
                            {
                                SessionId = otpResult.id,
                                PhoneNumber = otpResult.subscriberId,
                                creationDate = otpResult.creationDate,
                                lastActive = otpResult.lastActive,
                                IsDefault = "Selected.png"
                            };
                            msgSummary.Add(account);
                        }
                        // Writes the merged list back as JSON so it is stored before HomePage2 is
                        // pushed.
                        Settings.AccountsCollection = JsonConvert.SerializeObject(msgSummary);
                        UserDialogs.Instance.HideLoading();

                        Microsoft.Maui.Controls.Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Application.Current.MainPage.Navigation.PushAsync(new HomePage2());
                        });
                    }
                    else
                    {
                        Microsoft.Maui.Controls.Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Application.Current.MainPage.DisplayAlert("Error", "This number is not recognized as a VELVERO subscriber", "ok");
                        });
                       
                    }
                   
                    }
                    catch (Exception ex)
                    {
                        // Hides the loading dialog in case the exception came after ShowLoading,
                        // then reports ex.Message on the main thread.
                        UserDialogs.Instance.HideLoading();
                        Microsoft.Maui.Controls.Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "ok");
                        });
                    }
                });

                break;
            // Only shows an alert containing Email; no request is sent here.
            case LoginType.PasswordReset:
                Application.Current.MainPage.DisplayAlert("Password Reset Requested", "Password reset for: Email:" + Email, "ok");
                break;
        }
    }

   

    /// <summary>
    /// Bound to ResetPasswordCommand; like the PasswordReset login type, it only displays Email in
    /// an alert.
    /// </summary>
    private void SubmitPasswordReset()
    {
        Application.Current.MainPage.DisplayAlert("Password Reset", "You have requested a password reset for: " + Email, "ok");
    }

    public event PropertyChangedEventHandler PropertyChanged;
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // The null-conditional invoke makes raising the event with no subscribers a no-op.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
