/*
 * Starts subscriber registration by showing a start image; Upload opens Step1Page either by
 * pushing it or, on older HUAWEI devices, by making it the root of a new navigation stack.
 */
namespace VELVERO.Features.KYC.SubscriberReg;

public partial class GoSmegaPage : ContentPage
{
    public GoSmegaPage()
    {
        InitializeComponent();

        IncidentImage.Source = $"startsmega.png";
    }

    void OnTapGestureRecognizerTappedTakePhoto(System.Object sender, System.EventArgs e)
    {
    }


    async void Upload_OnClicked(System.Object sender, System.EventArgs e)
    {
        var deviceName = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var deviceVersion = Microsoft.Maui.Devices.DeviceInfo.Version;
        if (deviceName == "HUAWEI")
        {
            // Below major version 7 the app's main page is replaced, so the current navigation
            // stack is discarded rather than extended.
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
