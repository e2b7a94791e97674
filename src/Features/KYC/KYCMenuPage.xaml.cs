/*
 * Builds the KYC menu shown in a list view and sends taps on it to registration pages. The
 * constructor starts an agent check through ServiceApi: the menu holds only "SIM" unless the check
 * returns the string "true", in which case it holds "SIM", "SMEGA" and "SIM SWAP". A tap stores
 * the entry's title in Settings.KycType and creates its target page by reflection. That page is
 * then pushed, or, on HUAWEI devices with OS major version below 7, set as the app's main page
 * inside a new NavigationPage. The back button returns to a fresh AppShell.
 */
using System;
using System.Net.Http;
using Microsoft.Maui.Devices;
using System.Collections.Generic;
using Application = Microsoft.Maui.Controls.Application;
using Microsoft.Maui.Controls;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.KYC;


public partial class KYCMenuPage : ContentPage
{
    KYCViewModel vm;
    public List<AppMenuItem> menuList { get; set; }
    private ServiceApi _apiServices = new ServiceApi();

    public KYCMenuPage()
    {
        menuList = new List<AppMenuItem>();
        InitializeComponent();

        BindingContext = vm = new KYCViewModel();

        // createMenu is async void, so the constructor returns before the agent check completes,
        // and the list shows nothing until ItemsSource is set after the await.
        createMenu();
    }


    private async void createMenu()
    {

        var page1 = new AppMenuItem()
        {

            Title = "SIM",
            Image = "kycsim.png",
            TargetType = typeof(SubscriberReg.Step1Page),

        };

        // SMEGA targets the same Step1Page as SIM, so the two flows are told apart only by the
        // title written to Settings.KycType on tap.
        var page2 = new AppMenuItem()
        {

            Title = "SMEGA",
            Image = "kycsmega.png",
            TargetType = typeof(SubscriberReg.Step1Page),

        };

        var page3 = new AppMenuItem()
        {

            Title = "SIM SWAP",
            Image = "swap.png",
            TargetType = typeof(VELVERO.Features.KYC.SIMSWAP.CheckKYCPage),

        };

        var check = await _apiServices.CheckAgent();
        // The match is exact and case-sensitive, so "True" or null yields the single-entry menu.
        if (check == "true")
        {
            menuList.Add(page1);
            menuList.Add(page2);
            menuList.Add(page3);
            AccountHomeMenulistView.ItemsSource = menuList;
        }
        else {
            menuList.Add(page1);
            AccountHomeMenulistView.ItemsSource = menuList;
        }
    }

    private void KYCMenuListView_OnItemTapped(System.Object sender, TappedEventArgs e)
    {
        var manufacturer = DeviceInfo.Manufacturer;
        var ver = DeviceInfo.Version;
        // If the tapped view's binding context is not an AppMenuItem, obj is null and the next
        // line throws.
        var obj = (sender as View)?.BindingContext as AppMenuItem;

        Type menu = obj.TargetType;
        string title = obj.Title;

        // Each branch below writes the same title again, so a title outside the three still sets
        // KycType but opens no page.
        Settings.KycType = title;

        if (title == "SIM") {
            Settings.KycType = "SIM";

            if (manufacturer == "HUAWEI")
            {
                // For example, version 6.0 has major 6, so the page becomes the new root,
                // replacing the current navigation stack instead of stacking on it.
                if (ver.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(Activator.CreateInstance(menu) as Page);
                }
                else
                {
                    // PushAsync is not awaited, so the handler returns before navigation finishes.
                    Navigation.PushAsync(Activator.CreateInstance(menu) as Page);
                }
            }
            else
            {
                Navigation.PushAsync(Activator.CreateInstance(menu) as Page);
            }
        
        }

        if (title == "SMEGA") {
            Settings.KycType = "SMEGA";
            if (manufacturer == "HUAWEI")
            {
                if (ver.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(Activator.CreateInstance(menu) as Page);
                }
                else
                {
                    Navigation.PushAsync(Activator.CreateInstance(menu) as Page);
                }
            }
            else
            {
                Navigation.PushAsync(Activator.CreateInstance(menu) as Page);
            }
        }

        if (title == "SIM SWAP") {
            Settings.KycType = "SIM SWAP";
            if (manufacturer == "HUAWEI")
            {
                if (ver.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(Activator.CreateInstance(menu) as Page);
                }
                else
                {
                    Navigation.PushAsync(Activator.CreateInstance(menu) as Page);
                }
            }
            else
            {
                Navigation.PushAsync(Activator.CreateInstance(menu) as Page);
            }
        }
    

    }

    protected override bool OnBackButtonPressed()
    {
        var manufacturer = DeviceInfo.Manufacturer;
        var ver = DeviceInfo.Version;
        if (manufacturer == "HUAWEI")
        {
            if (ver.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new AppShell());
            }
            else
            {
                Application.Current.MainPage = new NavigationPage(new AppShell());
            }
        }
        else
        {
            Application.Current.MainPage = new NavigationPage(new AppShell());
        }

        // Returning true marks the press as handled, so MAUI does not run its default back
        // navigation after the main page is replaced.
        return true;
    }
}
