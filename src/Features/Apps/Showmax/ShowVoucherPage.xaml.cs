/*
 * Shows the voucher passed to the constructor and copies its code to the clipboard. The button
 * replaces the app's main page with a home screen.
 */
using VELVERO.Models;

namespace VELVERO.Features.Apps.Showmax;

public partial class ShowVoucherPage : ContentPage
{
    public ReturnShowmaxVoucher MyVoucher;
    public ShowVoucherPage(ReturnShowmaxVoucher voucher)
    {
        InitializeComponent();
        MyVoucher = voucher;
        // This call is not awaited, so the constructor returns before the clipboard write
        // finishes.
        SetVoucher();
    }

    private async void SetVoucher()
    {
        await Clipboard.SetTextAsync(MyVoucher.voucherCode);
        // The label is set only after the clipboard call completes, so it stays empty if that call
        // throws.
        VoucherCode.Text = MyVoucher.voucherCode;
    }

    async void Button_OnClicked(object sender, EventArgs e)
    {
        var os = DeviceInfo.Manufacturer;
        var ver = DeviceInfo.Version;
        // This is an exact, case-sensitive match. Only HUAWEI devices below major version 7 get
        // the flyout layout.
        if (os == "HUAWEI")
        {
            if (ver.Major < 7)
                Application.Current.MainPage = new FlyoutPage
                {
                    Flyout = new Design2.HomePage2Master { Title = " VELVERO" },
                    Detail = new Design2.HomePage2(),
                };
            else
                    Application.Current.MainPage = new NavigationPage(new Design2.HomePage2());
        }
        else
            Application.Current.MainPage = new NavigationPage(new Design2.HomePage2());
    }
}
