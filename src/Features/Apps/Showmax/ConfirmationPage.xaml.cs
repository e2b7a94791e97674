using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.Showmax;

public partial class ConfirmationPage : ContentPage
{
    public string selectedpaymentMethod;
    private ServiceApi _apiServices = new ServiceApi();
    public ShowmaxPackage Package;

    public ConfirmationPage(ShowmaxPackage package, string paymentMethod)
    {
        InitializeComponent();
        selectedpaymentMethod = paymentMethod;
        Package = package;
        VoucherCode.Text = Package.name;
        PaymentMethod.Text = paymentMethod;
        TotalAmount.Text = Package.moneyPrice;
    }

    /// <summary>
    /// SMEGA asks for the wallet on SmegaPaymentPage; CARD opens the card payment page; AIRTIME and
    /// BILLED buy the voucher at once and show it.
    /// </summary>
    private async void Button_OnClicked(object sender, EventArgs e)
    {
        string productId = Package.c1OfferCode.ToString();
        Page next = null;
        if (selectedpaymentMethod == "SMEGA")
        {
            next = new SmegaPaymentPage(new GetShowmaxVoucher { showmaxProductId = productId, paymentType = "SMEGA" });
        }
        else if (selectedpaymentMethod == "CARD")
        {
            var card = await _apiServices.BuyShowmaxCardTask(new BuyShowmaxUsingCard { showmaxProductId = productId, paymentType = "CARD" });
            // A null url means the service has already shown its alert; on a refusal the url holds
            // the reason.
            if (card?.url == null) return;
            if (!card.success)
            {
                await Application.Current.MainPage.DisplayAlert("Failed To Purchase", card.url, "ok");
                return;
            }
            next = new CardPaymentPage(card.url);
        }
        else
        {
            var voucher = await _apiServices.BuyShowmaxWithAirtimeTask(new GetShowmaxVoucher { showmaxProductId = productId, paymentType = selectedpaymentMethod });
            if (String.IsNullOrEmpty(voucher?.voucherCode))
            {
                await Application.Current.MainPage.DisplayAlert("Failed To Purchase", voucher?.error, "ok");
                return;
            }
            next = new ShowVoucherPage(voucher);
        }

        if (DeviceInfo.Manufacturer == "HUAWEI" && DeviceInfo.Version.Major < 7)
            Application.Current.MainPage = new NavigationPage(next);
        else
            await Navigation.PushAsync(next);
    }
}
