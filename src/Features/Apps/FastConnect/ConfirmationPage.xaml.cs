/*
 * Shows the chosen offer's name, payment method and price, and on a button press starts payment
 * for that offer by that method. For "SMEGA" it builds a BuyBundle request and hands it to
 * SmegaPaymentPage, either replacing the app's main page or pushing onto the navigation stack,
 * depending on manufacturer and OS major version. For "CARD" it sends a BuyBundleCard request
 * through ServiceApi and opens the returned url in the browser, or shows an alert. The handler
 * reads the offer and method that the constructor stores.
 */
using System;
using System.Net.Http.Json;
using System.Net.Mime;
using System.Text.Json;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using ZXing.Net.Maui;

namespace VELVERO.Features.Apps.FastConnect;

public partial class ConfirmationPage : ContentPage
{
    public string selectedpaymentMethod;
    private ServiceApi _apiServices = new ServiceApi();
    public Offers Package;
    
    public ConfirmationPage(Offers offer, string paymentMethod)
    {
        // The labels are filled once here from the offer and are not refreshed later.
        InitializeComponent();
        selectedpaymentMethod = paymentMethod;
        Package = offer;
        VoucherCode.Text = Package.name;
        PaymentMethod.Text = paymentMethod;
        TotalAmount.Text = Package.moneyPrice;
    }

    private async void Button_OnClicked(object sender, EventArgs e)
    {
        // The two method checks are separate ifs, so any other method string makes the button do
        // nothing.
        if (selectedpaymentMethod == "SMEGA")
        {
            var smegaPaymentPage = new BuyBundle();
            smegaPaymentPage.paymentType = "SMEGA";
            smegaPaymentPage.offerId = Package.id.ToString();

            // Check if the device is a Huawei device
            var deviceManufacturer = DeviceInfo.Manufacturer;
            var osVersion = DeviceInfo.Version;

            if (deviceManufacturer == "HUAWEI")
            {
                // A major version below 7, such as 6.x, swaps in a new root NavigationPage instead
                // of pushing, leaving the current stack behind.
                if (osVersion.Major < 7)
                {
                    // Navigate using Application.Current.MainPage
                    Application.Current.MainPage = new NavigationPage(new SmegaPaymentPage(smegaPaymentPage));
                }
                else
                {
                    // Navigate using PushAsync
                    await Navigation.PushAsync(new SmegaPaymentPage(smegaPaymentPage));
                }
            }
            else
            {
                // Not a Huawei device, just use PushAsync
                await Navigation.PushAsync(new SmegaPaymentPage(smegaPaymentPage));
            }
        }

        if (selectedpaymentMethod == "CARD")
        {
            var smegaPaymentPage = new BuyBundleCard()
            {
                offerId = Package.id.ToString(),
                paymentType = "CARD"
            };

            var responseBody = await _apiServices.BuyPrepaidBundleCard(smegaPaymentPage);

            if (responseBody.success)
            {
                if (responseBody.url != null)
                {
                    // The browser call is not awaited, so the handler finishes without waiting for
                    // it.
                    _ = Browser.OpenAsync(new Uri(responseBody.url));
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "An error has occurred",
                        "ok");
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", responseBody.url, "ok");
            }
        }
    }
}
