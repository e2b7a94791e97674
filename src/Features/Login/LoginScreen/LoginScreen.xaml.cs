/*
 * Hosts the login flow in one page and swaps its content among login, sign-up and password-reset
 * views. The constructor hands the view model a reference to this page as its navigation handler,
 * so that LoadView can switch views. The login view shows first, and a back press asks a platform
 * helper to close the app.
 */
using VELVERO.ExtensionModels;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using Mopups.Pages;
using Mopups.Services;
using System.Security.Cryptography;

using Microsoft.Maui.Controls;
using Application = Microsoft.Maui.Controls.Application;
using VELVERO.Features.Login.LoginScreen.Views;
using VELVERO.Features.Login.LoginScreen.Modals;
using Mopups;
















namespace VELVERO.Features.Login.LoginScreen;



[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LoginScreen : ContentPage, INavigationHandler
{

    public LoginScreen()
    {
        InitializeComponent();
        BindingContext = new LoginPageViewModel() { NavigationHandler = this };
        NavigationPage.SetHasBackButton(this, false);
        Content = new LoginView();

    }
    // Implement the interface method to change the view programmatically

    public void LoadView(ViewType viewType)
    {
        // Each switch builds a new view, so state in the old view is dropped. A value outside
        // these cases keeps the current content.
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
        INativeHelper nativeHelper = null;

        // If no implementation is registered, the helper stays null and only the default back
        // handling runs.
        nativeHelper = DependencyService.Get<INativeHelper>();
        if (nativeHelper != null)
        {
            

            nativeHelper.CloseApp();
        }
        return base.OnBackButtonPressed();
    }
}
