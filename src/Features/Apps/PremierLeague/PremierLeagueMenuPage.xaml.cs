/*
 * Shows a list of four menu entries, each pairing a title and image with a page type. Tapping an
 * entry creates a page of that type. On HUAWEI devices below major version 7, that page replaces
 * the app's main page inside a new NavigationPage; everywhere else it is pushed onto the
 * navigation stack. Pressing back replaces the main page with a NavigationPage around a new
 * AppShell.
 */
using System.Collections.Generic;
using VELVERO.Models;
using Microsoft.Maui.Controls.Xaml;

namespace VELVERO.Features.Apps.PremierLeague;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PremierLeagueMenuPage : ContentPage
{
	public List<AppMenuItem> menuList { get; set; }
    public PremierLeagueMenuPage()
	{
		menuList = new List<AppMenuItem>();
		InitializeComponent();

		var menu1 = new AppMenuItem { Title = "News", Image = "footballnews.png", TargetType = typeof(NewsPage) };
        var menu2 = new AppMenuItem { Title = "League Log", Image = "footballlog.png", TargetType = typeof(LogPage) };
        var menu3 = new AppMenuItem { Title = "Fixtures", Image = "footballfixtures.png", TargetType = typeof(FixturesPage) };
        var menu4 = new AppMenuItem { Title = "Teams", Image = "footballteam.png", TargetType = typeof(TeamPage) };
        menuList.Add(menu1);
        menuList.Add(menu2);
        menuList.Add(menu3);
        menuList.Add(menu4);
        

        // Assigned once the list is full, since a plain List raises no change notifications for
        // later additions.
        AppsHomeMenulistView.ItemsSource = menuList;
    }

    private void PremierLeagueMenulistView_OnItemTappedMenuListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        var DEVICE_TYPE = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var DEVICE_VERSION = Microsoft.Maui.Devices.DeviceInfo.Version;

        // Each row's binding context is the AppMenuItem from menuList that it displays.
        var tappedViewItem = (sender as View)?.BindingContext as AppMenuItem;

        var targetType = tappedViewItem.TargetType;

        if (DEVICE_TYPE == "HUAWEI")
        {
            if(DEVICE_VERSION.Major < 7)
            {
                // Replacing the main page discards the existing navigation stack.
                Application.Current.MainPage = new NavigationPage((Page?)Activator.CreateInstance(targetType));
            }
            else
            {
                Navigation.PushAsync((Page?)Activator.CreateInstance(targetType));
            }
        }
        else
        {
            Navigation.PushAsync((Page?)Activator.CreateInstance(targetType));
        }
        

    }

    protected override bool OnBackButtonPressed()
    {
        var DEVICE_TYPE = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var DEVICE_VERSION = Microsoft.Maui.Devices.DeviceInfo.Version;

        Application.Current.MainPage = new NavigationPage(new AppShell());
        // Returning true marks the press as handled, so the default back behaviour does not run.
        return true;
    }
}
