/*
 * Collects a number and PIN, sends them with the payment id given at construction to the service,
 * and picks an outcome from the returned string. The button stays disabled while the request is
 * awaited, then either an alert is shown or a success page appears.
 */
using System;
using VELVERO.Models;
using VELVERO.Service;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.SMEGA;

public partial class PayWithSmega : ContentPage
{
    private ServiceApi _apiServices = new ServiceApi();
    private string paymentIdentification;

    public PayWithSmega(string PaymentId)
    {
        InitializeComponent();
        // Kept for the page's lifetime and read on each click, so every submission from this page
        // uses the same id.
        paymentIdentification = PaymentId;
    }

     
    
    private void smegaNumber_OnTextChanged(object sender, TextChangedEventArgs e)
    {

    }
    private void smegaPin_OnTextChanged(object sender, TextChangedEventArgs e)
    {

    }


    async private void Button_OnClicked(object sender, EventArgs e)
    {
       

        var PID = paymentIdentification; 
        var smegaNumber = SmegaNumber.Text;
        var smegaPin = SmegaPin.Text;
        SmegaPay smegaPay = new SmegaPay { paymentRequestId= PID,smegaNumber = smegaNumber, smegaPin = smegaPin };
        var button = (VisualElement)sender;
        // Disabling stops repeat taps from sending a second request; the finally re-enables it
        // even if the call throws.
        button.IsEnabled = false;
        string response;
        try { response = await _apiServices.PayWithSmegaTask(smegaPay); }
        finally { button.IsEnabled = true; }

        // Only the exact strings "false" and "true" are handled; anything else, including null,
        // reaches the service error alert.
        if (response == "false")
        {
            await Application.Current.MainPage.DisplayAlert("Failed",
                "Payment was rejected, please check if your PIN is correct or if you have enough funds in your SMEGA account", "ok");
        }
        else if (response == "true")
        {
            string manufacturer = DeviceInfo.Manufacturer;
            Version version = DeviceInfo.Version;
            if (manufacturer == "HUAWEI")
            {
                // For manufacturer "HUAWEI", major version 6 replaces the main page with a new
                // NavigationPage, leaving no back step; version 7 pushes instead.
                if (version.Major < 7)
                {
                    Application.Current.MainPage=new NavigationPage(new PaySuccessPage());
                }
                else
                {
                    await Navigation.PushAsync(new PaySuccessPage());
                }
            }
            else
            {
                await Navigation.PushAsync(new PaySuccessPage());
            }
         
        }
        else { await Application.Current.MainPage.DisplayAlert("Service Error", "Payment was not processed, please try again later", "ok"); }
    }
}
