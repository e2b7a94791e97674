/*
 * Lists stores bound to a LocationListViewModel; tapping a store asks for location-when-in-use
 * permission, then opens a MapPage for that store. On HUAWEI devices whose OS major version is
 * below 7, the map replaces the app's main page instead of being pushed. For those devices, the
 * back button and the button handler return by rebuilding a NavigationPage around AppShell.
 */
using VELVERO.Features.Apps.StoreLocator;
using VELVERO.Models;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Layouts;

namespace VELVERO;

public partial class StoreList : ContentPage
{
	LocationListViewModel vm;
	public StoreList()
	{
        InitializeComponent();
        this.BindingContext = vm = new LocationListViewModel();


    }

    public async Task<Microsoft.Maui.ApplicationModel.PermissionStatus> CheckAndRequestLocationPermission()
    {
        var status = await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>();
        if (status != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
        {
            // Asks the user only when the current status is not already Granted.
            status = await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>();
        }
        return status;
    }


   

    private async void StoreListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        await CheckAndRequestLocationPermission();
        // Takes the Store from the tapped view's binding context, which is the row's item.
        Store store =(((sender as Element)as View)?.BindingContext as Store)!;

        await Navigate(store);
    }

    private async Task Navigate(Store store)
    {

        var Brand = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;

        if(Brand == "HUAWEI")
        {

            if (version.Major < 7)
            {

                // Swaps the root page instead of pushing, so no stack is left to pop;
                // OnBackButtonPressed leads back for these devices.
                Microsoft.Maui.Controls.Application.Current!.MainPage = new NavigationPage(new MapPage(store));
            }
            else
            {
                await Navigation.PushAsync(new MapPage(store));
            }
        }
        else
        {

            await Navigation.PushAsync(new MapPage(store));

        }

     

        

    }
    protected override bool OnBackButtonPressed()
    {




        var Brand = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;

        if (Brand == "HUAWEI")
        {
            if (version.Major < 7)
            {
                // Returning true marks the back press as handled once the shell is restored as
                // root, pairing with the root swap in Navigate.
                Microsoft.Maui.Controls.Application.Current!.MainPage = new NavigationPage(new AppShell());
                return true;
            }
            else
            {
                // Returning false leaves the platform's default back handling in place.
                base.OnBackButtonPressed();
                return false;
            }
        }
        else
        {
            base.OnBackButtonPressed();
            return false;
        }
        
    }

    private void ButtonOnclick(object sender, EventArgs e)
    {
        Microsoft.Maui.Controls.Application.Current!.MainPage = new NavigationPage(new AppShell());
    }
}
