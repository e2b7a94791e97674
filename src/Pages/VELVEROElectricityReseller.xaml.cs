using CommunityToolkit.Maui.Views;
using VELVERO.Service;

namespace VELVERO.Pages;

/// <summary>
/// The reseller's dashboard (TransactionResellerElectricityVM): name, id, balance and recent
/// sales and top-ups, with the way to sell electricity and to buy credits.
/// </summary>
public partial class VELVEROElectricityReseller : ContentPage
{
    ServiceApi _serviceApi = new ServiceApi();

    public VELVEROElectricityReseller()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Sales are made with the vending credentials kept on the device: until they are saved, the
    /// approval popup asks for them.
    /// </summary>
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        var msisdn = Helpers.Settings.subscriberId;
        if (await App.Database.GetUserAsync(msisdn.StartsWith("267") ? msisdn.Substring(3) : msisdn) == null)
            this.ShowPopup(new ResellerApprovePopup());
    }

    /// <summary>
    /// The sale page gets the profile as it is now, since its balance caps the amount sold.
    /// </summary>
    async void OnSellElectricityClicked(object sender, EventArgs e)
    {
        var response = await _serviceApi.GetResellerProfileDetails();
        if (response?.ResellerProfile == null)
        {
            await DisplayAlert("Error", response?.Message, "Ok");
            return;
        }
        await Navigation.PushAsync(new ResellerElectricityPage(response.ResellerProfile));
    }

    async void OnBuyCreditsClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new BuyVelveroCredits());
    }
}
