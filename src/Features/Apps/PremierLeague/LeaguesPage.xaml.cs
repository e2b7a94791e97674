/*
 * Builds the leagues page with a fresh view model as binding context; a tap opens the log page,
 * chosen by device maker and OS major version.
 */
using VELVERO.Features.Apps.PremierLeague.ViewModels;
using VELVERO.Models;
using System;

namespace VELVERO.Features.Apps.PremierLeague;

public partial class LeaguesPage : ContentPage
{
    public LeaguesViewModel ViewModel;

    public LeaguesPage()
    {
        InitializeComponent();
        this.ViewModel = new LeaguesViewModel();
        BindingContext = ViewModel;
    }

    private void ListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        var selectedItem = (sender as View)?.BindingContext;

        string mmod = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        Version vrsn = Microsoft.Maui.Devices.DeviceInfo.Version;

        if (mmod == "HUAWEI")
        {
            if (vrsn.Major < 7)
            {
                // Swaps the app's main page for a new navigation stack rooted at the log page,
                // rather than pushing onto the current stack.
                Application.Current.MainPage = new NavigationPage(new LogPage());
            }
            else
            {
                Navigation.PushAsync(new LogPage());
            }
        }
        else
        {
            Navigation.PushAsync(new LogPage());
        }
    }
}
