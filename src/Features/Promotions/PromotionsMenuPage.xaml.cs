/*
 * Shows a promotions menu with two entries, Offers and Competitions, and opens the page for
 * whichever entry is tapped. Each entry carries the page type it opens, and that page is created
 * by reflection on tap. Devices whose manufacturer is HUAWEI and whose OS major version is below 7
 * get the new page as the app's root page. All other devices push it onto the navigation stack.
 * Pressing back always resets the app to a fresh AppShell.
 */
using System;
using System.Collections.Generic;
using VELVERO.Features.Account;
using VELVERO.Features.Promotions.Competitions;
using VELVERO.Features.Promotions.Offers;
using VELVERO.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Promotions;

public partial class PromotionsMenuPage : ContentPage
{
    public List<AppMenuItem> menuList { get; set; }
    AcountViewModel vm;
    public PromotionsMenuPage()
	{
        menuList = new List<AppMenuItem>();
        
        InitializeComponent();
        BindingContext = vm = new AcountViewModel();
        VELVERO.Models.AppMenuItem appMenuItem1 = new AppMenuItem
        {
            Title = "Offers",
            Image = "offers.png",
            TargetType = typeof(OffersPage)
        };
        VELVERO.Models.AppMenuItem appMenuItem2 = new AppMenuItem
        {
            Title = "Competitions",
            Image = "competitions.png",
            TargetType = typeof(CompetitionsPage)
        };

        menuList.Add(appMenuItem1);
        menuList.Add(appMenuItem2);

        PromotionsHomeMenulistView.ItemsSource = menuList;
    }
    private void PromotionsListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        var device = DeviceInfo.Manufacturer;
        var ver = DeviceInfo.Version;
        // The tapped sender must be a View bound to an AppMenuItem, and its TargetType needs a
        // public parameterless constructor.
        var page = (AppMenuItem)((View)(sender as Element)).BindingContext;
        // Exact, case-sensitive match on the manufacturer string.
        if (device == "HUAWEI")
        {
            // Version 6.x takes this branch, while 7.0 and later push like other devices.
            if (ver.Major < 7)
            {
                // Replacing MainPage drops the current navigation stack.
                Application.Current.MainPage = new NavigationPage((Page)Activator.CreateInstance(page.TargetType));
            }
            else
            {
                Navigation.PushAsync((Page)Activator.CreateInstance(page.TargetType));
            }
        }
        else
        {
            Navigation.PushAsync((Page)Activator.CreateInstance(page.TargetType));
        }
    }
    protected override bool OnBackButtonPressed()
    {
        var device = DeviceInfo.Manufacturer;
        var ver = DeviceInfo.Version;
        Application.Current.MainPage = new NavigationPage(new AppShell());
        // Returning true marks the back press as handled, so the default back behaviour is
        // skipped.
        return true;
    }
}
