/*
 * Sets up a fixtures page whose bindings read from a new FixturesViewModel, and opens a
 * GameTimelinePage for a tapped fixture. On HUAWEI devices whose OS major version is below 7, it
 * replaces the app's main page with a new NavigationPage instead of pushing onto the current
 * stack.
 */
using VELVERO.Features.Apps.PremierLeague.ViewModels;
using VELVERO.Models;
using Microsoft.Maui.Controls;
using System;
using Microcharts;
using Microsoft.Maui.Devices;
using System.Net.Http;
using Microsoft.Maui.Controls.Xaml;
namespace VELVERO.Features.Apps.PremierLeague;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FixturesPage : ContentPage
{
    public FixturesViewModel ViewModel;
    public FixturesPage()
	{
		InitializeComponent();

        this.ViewModel = new FixturesViewModel();
        BindingContext = this.ViewModel;
    }

    private async void ListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        // Null if the sender is not a View or its context is not a LeagueFixtures; it is still
        // passed on.
        LeagueFixtures data = (sender as View)?.BindingContext as LeagueFixtures;

        string manu = DeviceInfo.Manufacturer;
        Version ve = DeviceInfo.Version;

        // Exact, case-sensitive comparison.
        if (manu == "HUAWEI")
        {
            if (ve.Major < 7)
            {
                NavigationPage navPage = new NavigationPage(new GameTimelinePage(data));
                // Replacing MainPage drops the current navigation stack, so this page is not
                // underneath the timeline.
                Application.Current.MainPage = navPage;
            }
            else
            {
                await Navigation.PushAsync(new GameTimelinePage(data));
            }
        }
        else
        {
            await Navigation.PushAsync(new GameTimelinePage(data));
        }
    }
}
