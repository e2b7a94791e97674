/*
 * Shows a list of promotions and opens a detail page for a tapped item. The back button and item
 * taps branch on device manufacturer and OS major version. On HUAWEI devices below version 7, the
 * code replaces Application.Current.MainPage outright. Everywhere else it uses normal navigation:
 * taps push onto the stack and back presses are left unhandled.
 */
using VELVERO.Features.Promotions.Competitions;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Promotions.Offers;

public partial class OffersPage : ContentPage
{
    ViewModel vm;
    public OffersPage()
    {
        InitializeComponent();

        // vm keeps the same ViewModel instance that the XAML bindings read.
        BindingContext = vm = new ViewModel();
    }

    protected override bool OnBackButtonPressed()
    {

        var manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        if (manufacturer == "HUAWEI")
        {
            // Only older HUAWEI devices rebuild the AppShell root here.
            if (version.Major < 7)
            {

                Application.Current.MainPage = new NavigationPage(new AppShell());

                // Do not call base.OnBackButtonPressed() to prevent default close behavior
                return true; // Prevents the app from closing
            }
            else
            {
                base.OnBackButtonPressed();
                return false;
            }
        }
        else
        {

            base.OnBackButtonPressed();
            return false;
        }
    }

    private void ButtonOnclick(object sender, EventArgs e)
    {
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }

    private void OfferslistView_OnItemTapped(object sender, ItemTappedEventArgs e)
    {
        // The direct cast requires every list item to be a Promotion.
        VELVERO.Models.Promotion b = (VELVERO.Models.Promotion)e.Item;
        var manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        if (manufacturer == "HUAWEI")
        {
            if (version.Major < 7)
            {

                // The detail page becomes the root of a new NavigationPage, so this list is not on
                // its back stack.
                Application.Current.MainPage = new NavigationPage(new CompetitionDetailPage(b));
            }
            else
            {
                Navigation.PushAsync(new CompetitionDetailPage(b));
            }
        }
        else
        {
            Navigation.PushAsync(new CompetitionDetailPage(b));
        }

    }
}
