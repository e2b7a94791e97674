/*
 * Shows a page without a back button that, while being built, queues an OTP modal for the given
 * challenge. The modal is pushed onto the app's main page navigation, not onto this page's own.
 */
using VELVERO.ExtensionModels;
using VELVERO.Features.Login.LoginScreen.Modals;
using VELVERO.Models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Services;
using Mopups.Pages;
using System.Text.Json;
using System.Net.Http.Headers;
using Mopups;
using VELVERO.Features.Login.LoginScreen.Views;
namespace VELVERO.Features.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginLoaderPage : ContentPage
    {
        public LoginLoaderPage(Challenge challenge)
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            LoadModal(challenge);
           
        }

        async void LoadModal(Challenge challenge)
        {
            // Queuing the push on the main thread keeps the navigation call on the UI thread. The
            // push is not awaited.
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.Navigation.PushModalAsync(new OTPModal(challenge));
            });
        }
    }
}
