/*
 * Sends the typed mobile number and point amount to the transfer service, then opens the success
 * page when the reply reports success, or shows the reply's message in an alert.
 */
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.CVM;

public partial class TransferPointsPage : ContentPage
{
    public CVMResponse Response;
    public TransferPointsPage()
    {
        InitializeComponent();
    }

    ServiceApi _apiServices = new ServiceApi();
    private async void Button_OnClicked(object? sender, EventArgs e)
    {
        string TxbMobile = MobileNumberTextBox.Text;
        string TxbPoints = EnterTransferPoints.Text;

        Response = await _apiServices.TransferPointsTask(TxbMobile, TxbPoints);

        // Success is a string compare, so any value other than exactly "true" shows the failure
        // alert.
        if (Response.success == "true")
        {
            string deviceInfo = DeviceInfo.Manufacturer;
            Version deviceVersion = DeviceInfo.Version;
            if (deviceInfo == "HUAWEI")
            {
                // For the matched manufacturer below major version 7, the success page replaces
                // the main page instead of being pushed, leaving no way back here.
                if (deviceVersion.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(new TransferSuccessPage());
                }
                else
                {
                    await Navigation.PushAsync(new TransferSuccessPage());
                }
            }
            else
            {
                await Navigation.PushAsync(new TransferSuccessPage());
            }
        }
        else
        {
            await Application.Current.MainPage.DisplayAlert("Failed To Transfer ", Response.cvmMessage, "ok");
        }
    }
}
