/*
 * Login screen view that hides the navigation bar when built and enables the proceed button based
 * on the username's length as the user types.
 */
using VELVERO.Helpers;
using VELVERO.Models;
using Newtonsoft.Json;
using Settings = VELVERO.Helpers.Settings;
using CommunityToolkit.Maui.Core.Extensions;

namespace VELVERO.Features.Login.LoginScreen.Views;

public partial class LoginView : ContentView
{

  

    public LoginView()
    {
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }

    private async void InitializeEverything()
    {
        var networkAccess = Connectivity.NetworkAccess; // Get the current internet connection

        if (networkAccess == NetworkAccess.Internet) // If the device has internet connection
        {
            if (Settings.IsZeroRated == "True")
            {
              
            }

        }
    }

    private void IdsAvailable(string userID, string pushToken)
    {

    }

   

    private async void checkForLatestUpdate()
    {

    }
   
    private  void Username_OnTextChanged(object sender, TextChangedEventArgs e)
    {
        // Starts disabled so that clearing the field leaves the button off, since neither block
        // below enables it when the new text is empty.
        ProccedBtn.IsEnabled = false;
        if (!string.IsNullOrEmpty(e.OldTextValue) && e.OldTextValue.Length >= 1)
        {
            var oldText = e.OldTextValue;

            // Caps input at ten characters and sets the helper message whenever the previous text
            // was non-empty.
            username.MaxLength = 10;
            helperText.Text = "Incorrect number";
               

            if (oldText.Length >= 5 && !string.IsNullOrEmpty(e.NewTextValue))
            {
                ProccedBtn.IsEnabled = true;
            }
            else
            {
                ProccedBtn.IsEnabled = false;
            }
           
        }
        // Runs last and overrides the block above whenever new text exists, so the button ends
        // enabled only with five or more characters; deleting 12345 to 1234 is enabled above, then
        // disabled here.
        if (!string.IsNullOrEmpty(e.NewTextValue) && e.NewTextValue.Length >= 1)
        {
            var newText = e.NewTextValue;

            username.MaxLength = 10;
            helperText.Text = "Incorrect number";
                

            if (newText.Length >= 5)
            {
                ProccedBtn.IsEnabled = true;
            }
            else
            {
                ProccedBtn.IsEnabled = false;
            }
        }
    }

  
}
