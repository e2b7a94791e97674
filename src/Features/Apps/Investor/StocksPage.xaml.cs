/*
 * Shows stock news through a StocksViewModel set as the binding context, reloads that list from
 * four buttons that each call a different collect method on the view model, and opens news detail,
 * address, chat and events pages. Every navigation handler checks the device manufacturer and OS
 * major version: on HUAWEI devices below major version 7 it replaces the app's main page with a
 * new NavigationPage rooted at the target, and otherwise it pushes the target onto this page's
 * navigation stack. The hardware back button is intercepted and leads to the shell or the offline
 * menu, depending on a session check.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.Investor;

public partial class StocksPage : ContentPage
{
    ServiceApi _apiServices = new ServiceApi();
    
    /// <summary>
    /// Assigned in the constructor; the button handlers below rely on it being set there.
    /// </summary>
    StocksViewModel vm;
    
    public StocksPage()
    {
        InitializeComponent();
        BindingContext = vm = new StocksViewModel();
    }
    
    private void ListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        var stk = (sender as Element)as View;
        // The tapped news item is taken from the tapped view's BindingContext; if the sender is
        // not a View, or its context is not a StockNews, NewsDetailPage receives null.
        var n=(sender as Element) is View ?(stk).BindingContext :null;
        StockNews stockNews = n as StockNews;
        string manufacturer = DeviceInfo.Manufacturer;
        var Versions = DeviceInfo.Version;
        // With no braces, the first else pairs with the version check and the second with the
        // manufacturer check.
        if (manufacturer == "HUAWEI")
            if (Versions.Major < 7)
            {
                // Replacing MainPage discards the current navigation stack, so this page is not
                // underneath the new one.
                Application.Current.MainPage = new NavigationPage(
                    new NewsDetailPage(stockNews));
            }
            else
            {
                Navigation.PushAsync(new NewsDetailPage(stockNews));
            }
        else
        {
            Navigation.PushAsync(new NewsDetailPage(stockNews));
        }
    }

    private void ContactsMenu(object sender, EventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        var Versions = DeviceInfo.Version;
        if (manufacturer == "HUAWEI")
            if (Versions.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(
                    new InvestorAddressPage());
            }
            else
            {
                Navigation.PushAsync(new InvestorAddressPage());
            }
        else
        {
            Navigation.PushAsync(new InvestorAddressPage());
        }
    }

    private void InvestorButton_OnClicked(object sender, EventArgs e)
    {
        vm.CollectStockNewsInvestor();
    }


    private void FoundationButton_OnClicked(object sender, EventArgs e)
    {
        vm.CollectStockNewsFoundation();
    }

    private void CompanyButton_OnClicked(object sender, EventArgs e)
    {
        vm.CollectStockNewsVELVERO();
    }
    
    private void AllNewsButton_OnClicked(object sender, EventArgs e)
    {
        vm.CollectStockNews();
    }

    private void OnViewStockImageTapped(object sender, EventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        var Versions = DeviceInfo.Version;
        if (manufacturer == "HUAWEI")
            if (Versions.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(
                    new StockChatPage());
            }
            else
            {
                Navigation.PushAsync(new StockChatPage());
            }
        else
        {
            Navigation.PushAsync(new StockChatPage());
        }
    }

    private void EventsMenu(object sender, EventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        var Versions = DeviceInfo.Version;
        if (manufacturer == "HUAWEI")
            if (Versions.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(
                    new InvestorEventsPage());
            }
            else
            {
                Navigation.PushAsync(new InvestorEventsPage());
            }
        else
        {
            Navigation.PushAsync(new InvestorEventsPage());
        }
    }
    
    /// <summary>
    /// Returning true consumes the back press, so no default back navigation happens; Goback swaps
    /// the main page instead.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        Goback();
        return true;
    }
    /// <summary>
    /// Runs asynchronously, so the main page changes only after OnBackButtonPressed has already
    /// returned.
    /// </summary>
    public async void Goback()
    {
        if (await _apiServices.CheckSessionValidity())
        {
            Application.Current.MainPage = new NavigationPage(new AppShell());
        }
        else
        {
            Application.Current.MainPage = new NavigationPage(new Offline.OffMenuPage());
        }
    }
}
