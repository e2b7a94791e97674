/*
 * Binds the page to a new LeagueTeamViewModel and, on a tap, opens TeamPlayers for the tapped
 * LeagueTeam, either pushing it or replacing the main page depending on device maker and OS
 * version.
 */
using Microsoft.Maui.Controls.Xaml;
using VELVERO.Features.Apps.PremierLeague.ViewModels;
using VELVERO.Models;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Apps.PremierLeague;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TeamPage : ContentPage
{
	public LeagueTeamViewModel ViewModel;
	public TeamPage()
	{
		InitializeComponent();
		ViewModel = new LeagueTeamViewModel();
		BindingContext = ViewModel;

	}

    async void ListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        // Stays null when the sender is not an Element or its context is not a LeagueTeam, and is
        // still passed on.
        LeagueTeam clickedContent = (sender as Element)?.BindingContext as LeagueTeam;

        if (DeviceInfo.Manufacturer == "HUAWEI")
        {
            var androidVersion = DeviceInfo.Version;
            var getAndroidVersion = androidVersion.Major;
            if(getAndroidVersion < 7)
            {
                // Replaces the whole main page with a fresh NavigationPage, so the previous page
                // is not on a back stack.
                Application.Current.MainPage = new NavigationPage(new TeamPlayers(clickedContent)); 
            }
            else
            {
                await Navigation.PushAsync(new TeamPlayers(clickedContent));
            }
           
        }
        else
        {
            await Navigation.PushAsync(new TeamPlayers(clickedContent));
        }
    }
}
