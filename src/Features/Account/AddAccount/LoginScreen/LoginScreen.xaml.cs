/*
 * Hosts the login, sign-up and password-reset views in one page. It swaps Content whenever
 * LoadView is called through the INavigationHandler that the page hands to its view model.
 */
using VELVERO.Features.Account.AddAccount.LoginScreen.Views;
using VELVERO.Features.Login.LoginScreen;
using Microsoft.Maui.Controls.Xaml;


namespace VELVERO.Features.Account.AddAccount.LoginScreen;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LoginScreen : ContentPage, INavigationHandler
{
    public LoginScreen()
    {
        InitializeComponent();

        BindingContext = new LoginPageViewModel
        {
            NavigationHandler = this
        };
        Content = new LoginView();
    }

    public void LoadView(ViewType viewType)
    {
        // Any view type not listed here leaves the current content unchanged.
        switch (viewType)
        {
            case ViewType.LoginView:
                Content = new LoginView();
                break;
            case ViewType.SignUpView:
                Content = new SignUpView();
                break;
            case ViewType.PasswordResetView:
                Content = new PasswordResetView();
                break;
        }
    }
    
    protected override bool OnBackButtonPressed()
    {
        // Returning true swallows the hardware back press, so the page stays open.
        return true;
    }
    
    void ButtonOnclick(object sender, System.EventArgs e)
    {
        // Replacing MainPage discards this page instead of pushing onto a navigation stack.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }
}
