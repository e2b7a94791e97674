/*
 * A popup whose two buttons both close it; the confirm handler then pushes the
 * VELVEROElectricityReseller page.
 */
using VELVERO.Pages;

namespace VELVERO;

public partial class CustomPopup : CommunityToolkit.Maui.Views.Popup
{
    public CustomPopup()
    {
        InitializeComponent();
    }

    private void OnCloseButtonClicked(object sender, EventArgs e)
    {
        Close();
    }

    async void OnGotItClicked(object sender, EventArgs e)
    {
        // Handle the "Got It" button click event
        Close();

        // The page is pushed onto the main page's navigation stack after the popup has closed.
        await Application.Current.MainPage.Navigation.PushAsync(new VELVEROElectricityReseller());
    }
}
