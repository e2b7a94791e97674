/*
 * Displays league news bound to a LeagueNewsViewModel and opens a NewsDetailedPage for a tapped
 * item, pushing it onto the navigation stack except on HUAWEI devices below OS major version 7.
 */
using VELVERO.Features.Apps.PremierLeague.ViewModels;
using VELVERO.Models;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Apps.PremierLeague;

public partial class NewsPage : ContentPage
{
    public LeagueNewsViewModel ViewModel;
  

    public NewsPage()
    {
      

        InitializeComponent();
        ViewModel = new LeagueNewsViewModel();
       
        this.BindingContext = ViewModel;
        

    }

    private async void ListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        
        // Null when the sender is not an Element or its BindingContext is not a LeagueNews.
        var item = (sender as Element)?.BindingContext as LeagueNews;
       
        var deviceMan = DeviceInfo.Manufacturer;
        var deviceVersion = DeviceInfo.Version;

        if (deviceMan == "HUAWEI")
        {
            if (deviceVersion.Major < 7)
            {
                // Replaces the root page, so this page is no longer reachable by navigating back.
                Application.Current.MainPage = new NavigationPage(new NewsDetailedPage(item));

            }
            else
            {
                await Navigation.PushAsync(new NewsDetailedPage(item));
            }
            
        }
       
        else
        {
            await Navigation.PushAsync(new NewsDetailedPage(item));
        }
    
    }
}
