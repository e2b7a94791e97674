/*
 * Shows Showmax packages and opens either a contacts page for a tapped package or a purchase
 * history page. Both routes check the device maker and OS major version. On HUAWEI devices below
 * major version 7, the app's main page is replaced by a new NavigationPage rooted at the target
 * page. Otherwise the target page is pushed onto this page's navigation stack.
 */
using VELVERO.Models;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Maui.Alerts;

namespace VELVERO.Features.Apps.Showmax;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShowmaxPackagesPage : ContentPage
{
    public ViewModel viewModel;

    public ShowmaxPackagesPage()
    {
        InitializeComponent();
        // The field and BindingContext hold the same instance, so code and XAML bindings see the
        // same data.
        BindingContext = viewModel= new ViewModel();
    }

    async void ListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        // This is null when the sender is not a View or its context is not a ShowmaxPackage, and
        // ContactsPage still receives it.
        var item = (sender as View)?.BindingContext as ShowmaxPackage;

        await Navigate(item);
    }

    async Task Navigate(ShowmaxPackage item)
    {
        string ipda=Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        Version ipda2 = Microsoft.Maui.Devices.DeviceInfo.Version;
        // The match is exact and case-sensitive.
        if (ipda == "HUAWEI")
        {
            // For example, version 6.0 gives Major 6, so the new stack holds only ContactsPage and
            // this page is not behind it.
            if (ipda2.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new ContactsPage(item));
            }
            else
            {
                await Navigation.PushAsync(new ContactsPage(item));
            }
        }
        else
        {
            await Navigation.PushAsync(new ContactsPage(item));
        }
    }

    async void HistoryMenu(object sender, EventArgs e)
    {
        string ipda=Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        Version ipda2 = Microsoft.Maui.Devices.DeviceInfo.Version;
        if (ipda == "HUAWEI")
        {
            if (ipda2.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new PurchaseHistoryPage());
            }
            else
            {
                await Navigation.PushAsync(new PurchaseHistoryPage());
            }
        }
        else
        {
            await Navigation.PushAsync(new PurchaseHistoryPage());
        }
        
    }
}
