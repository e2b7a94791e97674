/*
 * Takes a Smega number and PIN from two entries, writes them onto the voucher passed to the
 * constructor, and submits that voucher through the API service. If the returned voucher code is
 * present, a voucher page is shown; otherwise an alert shows the service's error text.
 */
using Microsoft.Maui.Devices;
using VELVERO.Models;
using VELVERO.Service;
using System.Security.Cryptography;
using Application = Microsoft.Maui.Controls.Application;
using Color = Microsoft.Maui.Graphics.Color;
using Font = Microsoft.Maui.Font;
using ITimer = Microsoft.Maui.Dispatching.IDispatcherTimer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace VELVERO.Features.Apps.Showmax;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SmegaPaymentPage : ContentPage
{
	public GetShowmaxVoucher MyShowmaxVoucher;
	ServiceApi _apiServices = new ServiceApi();

    public SmegaPaymentPage(GetShowmaxVoucher showmaxVoucher)
	{
		InitializeComponent();

		MyShowmaxVoucher = showmaxVoucher;
    }

    private void smegaNumber_OnTextChanged(object sender, TextChangedEventArgs e)
    {
    }

    private void smegaPin_OnTextChanged(object sender, TextChangedEventArgs e)
    {
    }

    private async void Button_OnClicked(object sender, EventArgs e)
    {
        string smegaNumber = SmegaNumber.Text;
        string smegaPin = SmegaPin.Text;

        // The entry text is stored as it is, empty or null included, with no checks before the
        // request is sent.
        MyShowmaxVoucher.smegaNumber = smegaNumber;
        MyShowmaxVoucher.smegaPin = smegaPin;


        ReturnShowmaxVoucher vouchwer = await _apiServices.BuyShowmaxWithSmegaTask(MyShowmaxVoucher);

        // A null or empty voucherCode is treated as a failed purchase.
        if(!String.IsNullOrEmpty(vouchwer.voucherCode))
        {
            string deviceManufacturer = DeviceInfo.Current.Manufacturer;
            var deviceVersion = DeviceInfo.Current.Version;

            if (deviceManufacturer == "HUAWEI")
            {
                // On HUAWEI devices below major version 7, the main page is replaced with a new
                // navigation stack instead of being pushed, so there is no back navigation to this
                // page.
                if (deviceVersion.Major < 7)
                    Application.Current.MainPage = new NavigationPage(new ShowVoucherPage(vouchwer));
                else
                    await Navigation.PushAsync(new ShowVoucherPage(vouchwer));
            }
            else
                await Navigation.PushAsync(new ShowVoucherPage(vouchwer));


        }
        else
            await Application.Current.MainPage.DisplayAlert("Failed To Purchase", vouchwer.error, "ok");

    }
}
