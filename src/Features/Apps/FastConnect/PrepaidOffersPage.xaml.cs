/*
 * Lists prepaid offers bound to a new ViewModel and, on a tap, opens a SelectPaymentPage for the
 * tapped offer: pushed onto the navigation stack, except on HUAWEI devices with OS major version
 * below 7, where it replaces the app's main page.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using static Microsoft.Maui.ApplicationModel.Permissions;
using VELVERO.Models;

namespace VELVERO.Features.Apps.FastConnect;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PrepaidOffersPage : ContentPage
{
    public ViewModel viewModel;

    public PrepaidOffersPage()
    {
        InitializeComponent();

        // The field and BindingContext refer to the same instance, so code reading viewModel sees
        // the state the bindings show.
        BindingContext = viewModel = new ViewModel();
    }

    private async void ListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        // post is null if the sender is not a View or its BindingContext is not Offers, and is
        // passed on as null.
        Offers post = ((sender as Element) as View)?.BindingContext as Offers;
        await Navigate(post);
    }

    async Task Navigate(Offers item)
    {
        var phone = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var platform = Microsoft.Maui.Devices.DeviceInfo.Version;

        if (phone == "HUAWEI")
        {
            if (platform.Major < 7)
            {
                // Setting MainPage drops the current navigation stack rather than adding to it, so
                // there is no back step to this page.
                Application.Current.MainPage = new NavigationPage(new SelectPaymentPage(item));
            }
            else
            {
                await Navigation.PushAsync(new SelectPaymentPage(item));
            }
        }
        else
        {
            await Navigation.PushAsync(new SelectPaymentPage(item));
        }
    }
}
