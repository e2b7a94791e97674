namespace VELVERO.Features.Apps.CVM;

public partial class TransferSuccessPage : ContentPage
{
    public TransferSuccessPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Back to the home page, as the other loyalty success pages do.
    /// </summary>
    private void Button_OnClicked(object sender, EventArgs e)
    {
        if (DeviceInfo.Manufacturer == "HUAWEI" && DeviceInfo.Version.Major < 7)
            Application.Current.MainPage = new FlyoutPage
            {
                Flyout = new Design2.HomePage2Master { Title = " VELVERO" },
                Detail = new Design2.HomePage2()
            };
        else
            Application.Current.MainPage = new NavigationPage(new Design2.HomePage2());
    }
}
