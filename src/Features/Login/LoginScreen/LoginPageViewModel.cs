using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Acr.UserDialogs;
using VELVERO.Features.Login.LoginScreen.Modals;
using VELVERO.Service;

namespace VELVERO.Features.Login.LoginScreen;

/// <summary>
/// View model of the first-login screen and its views (the add-account screen has its own copy).
/// Proceed asks the server for a code for the typed number: by SMS when the switch is on, after
/// the user picks SIM or account number otherwise.
/// </summary>
public class LoginPageViewModel : INotifyPropertyChanged
{
    private string username;
    private string email;
    private string password;
    private bool _isEnabledSaveBtn;
    private bool _isSwitchToggled = true;
    ServiceApi _apiServices = new ServiceApi();

    public LoginPageViewModel()
    {
        GoToViewCommand = new Command(viewType => NavigationHandler.LoadView((ViewType)viewType));
        RegisterCommand = new Command(OpenVerificationType);
        // The reset view's button: as on the add-account screen, a reset request is only confirmed.
        LoginCommand = new Command(() => Application.Current.MainPage.DisplayAlert("Password Reset Requested", "Password reset for: Email:" + Email, "ok"));
    }

    public INavigationHandler NavigationHandler { private get; set; }

    public string Username { get => username; set => Set(ref username, value); }
    public string Email { get => email; set => Set(ref email, value); }
    public string Password { get => password; set => Set(ref password, value); }
    public bool IsEnabledSaveBtn { get => _isEnabledSaveBtn; set => Set(ref _isEnabledSaveBtn, value); }
    public bool IsSwitchedToggled { get => _isSwitchToggled; set => Set(ref _isSwitchToggled, value); }

    /// <summary>
    /// The same check as the add-account screen's RunLoginTask: an empty number only alerts.
    /// </summary>
    public ICommand OTPTESTCommand => new Command(() =>
    {
        if (string.IsNullOrEmpty(Username))
        {
            UserDialogs.Instance.Alert("Enter a valid subscriber number", "Error", "Ok");
            return;
        }
        OpenVerificationType();
    });

    public Command GoToViewCommand { set; get; }
    public Command LoginCommand { set; get; }
    public Command RegisterCommand { set; get; }

    /// <summary>
    /// The SMS path shows the loader, which opens the code dialog; the other path lets the user
    /// choose the verification type first, and that modal opens the code dialog itself.
    /// </summary>
    public async void OpenVerificationType()
    {
        if (IsSwitchedToggled)
        {
            var response = await _apiServices.SignUpTask("267" + Username, "SMS");
            if (response != null)
            {
                await Application.Current.MainPage.Navigation.PushAsync(new LoginLoaderPage(response));
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", "This number is not recognized as a VELVERO subscriber", "ok");
            }
        }
        else
        {
            await Application.Current.MainPage.Navigation.PushModalAsync(new VerificationTypeModal("267" + Username));
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return;
        }
        field = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}

/// <summary>
/// The kinds of login a view's button asks for; the views' XAML passes these as command
/// parameters.
/// </summary>
public enum LoginType
{
    Normal,
    PasswordReset,
    SignUp
}
