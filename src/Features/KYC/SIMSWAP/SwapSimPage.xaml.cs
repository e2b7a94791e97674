/*
 * Sends the typed SIM number, with the subscriber number given at construction, to a swap service;
 * a "true" reply opens the success page and any other reply shows an error alert.
 */
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Controls.Xaml;

namespace VELVERO.Features.KYC.SIMSWAP;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SwapSimPage : ContentPage
{
    private string subscriberNumber;
    
    private Service.ServiceApi _apiServices = new Service.ServiceApi();

    public SwapSimPage(string subscriberNo)
    {
        InitializeComponent();
        // Kept for the click handler, which pairs it with the typed SIM number.
        subscriberNumber = subscriberNo;
    }

    private void subscriberNumber_OnTextChanged(object sender, TextChangedEventArgs e)
    {
      
    }
    private async void Button_OnClicked(object sender, EventArgs e)
    {
        var simswapDetails = new Models.Swap
        {
            simNumber = subcriberSimNumber.Text,
            subscriberNumber = subscriberNumber,
        };
        string output = await _apiServices.SwapSimTask(simswapDetails);
        // Only the exact string "true" counts as success; any other reply, null included, shows
        // the alert.
        if (output == "true")
        {
            var deviceType = DeviceInfo.Manufacturer;
            if (deviceType == "HUAWEI")
            {
                var iosversion = DeviceInfo.Version;
                if (iosversion.Major <7)
                {
                   
                    // On HUAWEI devices below OS major version 7, the success page becomes a new
                    // root, so going back can't return here.
                    Application.Current.MainPage = new NavigationPage(new SwapSuccess());
                }
                else
                {
                    
                    await Navigation.PushAsync(new SwapSuccess());
                }
            }
            else
            {
               await Navigation.PushAsync(new SwapSuccess());
            }
        }
        else
        {
          await Application.Current.MainPage.DisplayAlert("Error", "Sim swap failed, please try again", "ok");
        }
    }
}
