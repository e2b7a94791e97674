/*
 * Hides the back button and, from the constructor, pushes an OTP modal for the given challenge.
 */
using VELVERO.Models;

namespace VELVERO.Features.Account.AddAccount;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AddAccLoaderPage : ContentPage
{
    public AddAccLoaderPage(Challenge challenge)
    {
        InitializeComponent();
        NavigationPage.SetHasBackButton(this, false);
        LoadModal(challenge);
    }

    private async void LoadModal(Challenge challenge)
    {
        // The modal goes on the main page's navigation stack, and the constructor returns without
        // waiting for the push to finish.
        await Application.Current!.MainPage!.Navigation.PushModalAsync(new LoginScreen.Modals.OTPModal(challenge));
    }
}
