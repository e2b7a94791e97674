/*
 * Lets the user pick a payment method for an offer and opens a confirmation page carrying that
 * offer plus a method tag, "SMEGA" or "CARD". The offer given to the constructor is kept and
 * passed on by both click handlers. On HUAWEI devices with an OS major version below 7, the
 * handlers replace the app's main page instead of pushing onto the navigation stack.
 */
using VELVERO.Models;
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Apps.FastConnect;

public partial class SelectPaymentPage : ContentPage
{
    public SelectPaymentPage(Offers offer)
    {
        InitializeComponent();
        this.offerModel = offer;
    }

    /// <summary>
    /// Set by the constructor; both handlers read it when building the confirmation page.
    /// </summary>
    public Offers offerModel { get; set; }

    private async void OpenSmegaPage(object sender, EventArgs e)
    {
        string manufacturer = DeviceInfo.Current.Manufacturer;
        Version version = DeviceInfo.Current.Version;

        // Check if the device is Huawei and the Android version is 6.x or earlier
        if (manufacturer == "HUAWEI")
        {
            // Version 6.1 has Major 6, so it takes this branch; 7.0 pushes instead.
            if (version.Major < 7)
            {
                // Replacing MainPage with a new NavigationPage drops the existing stack, so back
                // navigation cannot return here.
                Application.Current.MainPage = new NavigationPage(new ConfirmationPage(offerModel, "SMEGA"));
            }
            else
            {
                await Navigation.PushAsync(new ConfirmationPage(offerModel, "SMEGA"));
            }
        }
        else
        {
            await Navigation.PushAsync(new ConfirmationPage(offerModel, "SMEGA"));
        }
    }

    private async void OpenCardPage(object sender, EventArgs e)
    {
        string manufacturer = DeviceInfo.Current.Manufacturer;
        Version version = DeviceInfo.Current.Version;

        // Check if the device is Huawei and the Android version is 6.x or earlier
        if (manufacturer == "HUAWEI")
        {
            if (version.Major < 7)
            {
                // Same root replacement as the SMEGA handler, but with the "CARD" tag.
                Application.Current.MainPage = new NavigationPage(new ConfirmationPage(offerModel, "CARD"));
            }
            else
            {
                await Navigation.PushAsync(new ConfirmationPage(offerModel, "CARD"));
            }
        }
        else
        {
            await Navigation.PushAsync(new ConfirmationPage(offerModel, "CARD"));
        }
    }
}
