using VELVERO.Models;
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Apps.StoreLocator;
public partial class VELVERONewsPage : ContentPage
{
    /// <summary>
    /// Same instance the constructor sets as BindingContext.
    /// </summary>
    private LocationListViewModel vm;

    public VELVERONewsPage()
    {
        InitializeComponent();

        //This stores the store locetion in the view model
        BindingContext = vm = new LocationListViewModel();
    }

    /// <summary>
    /// Takes the tapped view's BindingContext as a Store; if sender is not a View or its context
    /// not a Store, MapPage gets null.
    /// </summary>
    private async void StoreListView_OnItemTapped(Object sender, TappedEventArgs e)
    {

        var senderElement = sender as Element;
        var item = senderElement as View;
        var GetBind = item?.BindingContext as Store;
        string Manufacturer = DeviceInfo.Manufacturer;
        Version Ver = DeviceInfo.Version;

        if (Manufacturer == "HUAWEI")
        {
            // HUAWEI below OS major version 7: the map replaces the app's main page in a new
            // NavigationPage instead of being pushed, dropping the current navigation stack.
            if (Ver.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new MapPage(GetBind));
            }
            else
            {
                await Navigation.PushAsync(new MapPage(GetBind));
            }
        }
        else
        {
            await Navigation.PushAsync(new MapPage(GetBind));
        }
    }
}
