/*
 * Page that creates its own ViewModel as binding context and sends the user back to a new AppShell
 * root. OpenDialog loads promotions through that ViewModel and pushes an AdPop for the last
 * advert. Back presses are handled here only on HUAWEI devices below major version 7.
 */
using Mopups.Services;
using System;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Account.History;

public partial class ConnectHistory : ContentPage
{

    ViewModel vm;
    public ConnectHistory()
    {
        InitializeComponent();
        BindingContext = vm = new ViewModel();

    }

    
    async void OpenDialog()
    {
        // Promotions must be loaded before the last advert is read; with no adverts LastOrDefault
        // yields null and no popup is shown.
        await vm.GetPromotions();
        var advert = vm.Adverts?.LastOrDefault();
        if (advert == null)
            return;
        var pop = new AdPop(advert.imageUrl);
        await MopupService.Instance.PushAsync(pop);
       
    }

    protected override bool OnBackButtonPressed()
    {
        var devicemanufaturer = DeviceInfo.Manufacturer;
        var versions = DeviceInfo.Version;
        if (devicemanufaturer == "HUAWEI")
        {
            // Example: Manufacturer "HUAWEI" with Version 6.0 takes this branch; Version 7.0, or
            // any other manufacturer, gets default handling.
            if (versions.Major < 7)
            {
                MopupService.Instance.PopAsync();
                Application.Current.MainPage = new NavigationPage(new AppShell());
                // Returning true marks the back press as handled, so the platform does not
                // navigate back itself.
                return true;

            }
            else
            {
                base.OnBackButtonPressed();
                // Returning false lets the platform carry out its normal back navigation.
                return false;
            }
        }
        else
        {
            base.OnBackButtonPressed();
            return false;
        }
               
    }

    /// <summary>
    /// Every branch assigns a new NavigationPage around AppShell, so the outcome is the same on any
    /// device.
    /// </summary>
    void ButtonOnclick(object sender, EventArgs e)
    {
        var devicemanufaturer = DeviceInfo.Manufacturer;
        var versions = DeviceInfo.Version;
        if (devicemanufaturer == "HUAWEI")
        {
            if (versions.Major < 7)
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

    }

}
