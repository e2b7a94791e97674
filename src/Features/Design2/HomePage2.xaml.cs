/*
 * Runs a flyout menu whose taps do one of three things: open a survey in the system browser, log
 * out by swapping the app's main page to the login screen and clearing session values in Settings,
 * or build the tapped item's page and show it as the detail. NavigateTo lets other code set the
 * detail page directly.
 */
using VELVERO.Features.Login.LoginScreen;
using VELVERO.Helpers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Maps;

namespace VELVERO.Features.Design2;

public partial class HomePage2 : FlyoutPage
{
    public HomePage2()
    {
        InitializeComponent();

        NavigationPage.SetHasNavigationBar(this, false);

        // Menu items are handled on tap, so tapping the already selected row still navigates.
        MasterPage.ListView.ItemTapped += ListView_ItemSelected;
    }
    private void SecListView_ItemSelected(object sender, Microsoft.Maui.Controls.TappedEventArgs e)
    {
        var item = (sender as View)?.BindingContext as HomePage2MenuItem;
    }

    private void ListView_ItemSelected(object? sender, ItemTappedEventArgs e)
    {
        var item = e.Item as HomePage2MenuItem;

        if(item == null)
            return;
        if (item.Title == "Surveys")
        {
            Browser.Default.OpenAsync(new Uri("https://onlineapp.example/index.php/973947?lang=en"));
            MasterPage.ListView.SelectedItem = null;
        }
        else if (item.Title == "Logout")
        {
            Application.Current.MainPage = new NavigationPage(new LoginScreen());
            Settings.subscriberId = "";
            Settings.sessionId = "";
            Settings.active = false;
            Settings.MFSactive = false;
            Settings.imageUrl = "";
            Settings.AccountsCollection = null;
            MasterPage.ListView.SelectedItem = null;
        }
        else
        {
            // TargetType must derive from Page and have a parameterless constructor, or this line
            // throws.
            var page = (Page)Activator.CreateInstance(item.TargetType);
            page.Title = item.Title;

            Detail = new NavigationPage(page);
            // Closes the flyout so the new detail page is visible.
            IsPresented = false;

            MasterPage.ListView.SelectedItem = null;
        }
    }

    public void NavigateTo(ContentPage TargetPage)
    {
        // The page is used without a NavigationPage wrapper, so unlike menu navigation it has no
        // navigation stack.
        Detail = TargetPage;

        Title = Detail.Title;
	    IsPresented = false;
    }
}
