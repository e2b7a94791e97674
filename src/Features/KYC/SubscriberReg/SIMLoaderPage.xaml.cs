/*
 * Sets the KYC type to SIM and opens Step1Page straight from the constructor, using the same
 * manufacturer and version rule as GoSmegaPage.
 */
namespace VELVERO.Features.KYC.SubscriberReg;

public partial class SIMLoaderPage : ContentPage
{
    public SIMLoaderPage()
    {
        InitializeComponent();        
        // LoadModal is async void and not awaited, so the constructor returns at its first await;
        // on the main-page-replacement branch it runs to completion first.
        LoadModal();
    }

    private async void LoadModal()
    {
        VELVERO.Helpers.Settings.KycType = "SIM";
        var deviceName = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var deviceVersion = Microsoft.Maui.Devices.DeviceInfo.Version;
        if (deviceName == "HUAWEI")
        {
            if (deviceVersion.Major < 7)
            {
                Microsoft.Maui.Controls.Application.Current.MainPage =
                    new Microsoft.Maui.Controls.NavigationPage(new Step1Page());
            }
            else
            {
                await Navigation.PushAsync(new Step1Page());
            }            
        }
        else
        {
            await Navigation.PushAsync(new Step1Page());
        }
    }
}
