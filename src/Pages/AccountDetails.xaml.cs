/*
 * Account page code-behind that shows the saved profile image, opens the profile editor, and opens
 * the roaming page when a tapped list item matches.
 */
using System;
using VELVERO.Features.Account.Details;

namespace VELVERO.Pages;

public partial class AccountDetails : ContentPage
{
    public AccountDetails()
    {
        InitializeComponent();
        // This is set after InitializeComponent because ProfileImage exists only once the XAML has
        // loaded.
        ProfileImage.Source = Helpers.Settings.imageUrl;
    }

    private async void OnEditClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new EditProfile());
    }

    private void OnTapGestureRecognizerTappedTakePhoto(object sender, TappedEventArgs e)
    {
    }
    private async void StoreListView_OnItemTapped(object sender, TappedEventArgs e)
    {
       if((sender as Element).BindingContext is DataItem item)
        {
            // The item is matched by its exact display name, and taps on other items do nothing.
            if(item.Name == "Roaming Status")
            {
                await Navigation.PushAsync(new RoamingPage());
            }
        }
    }
}
