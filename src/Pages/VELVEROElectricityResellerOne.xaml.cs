/*
 * Fetches the reseller KYC response each time the page appears and routes the apply button by it:
 * back to the root page when the service reports no KYC, otherwise on to the application page.
 */
using Newtonsoft.Json;
using VELVERO.Service;
using VELVERO.Models;
using Acr.UserDialogs;

namespace VELVERO.Pages;

public partial class VELVEROElectricityResellerOne : ContentPage
{
    /// <summary>
    /// Null until the first fetch returns, so an early click does nothing.
    /// </summary>
    ResellerKYCResponse resellerKycData;
    ServiceApi _serviceApi = new ServiceApi();

    public VELVEROElectricityResellerOne()
    {
        InitializeComponent();
    }

	protected override async void OnAppearing()
	{
		base.OnAppearing();
		await GetKycResellerDetails();
	}

    async void OnApplyToResellClicked(object sender, EventArgs e)
    {
        try
        {
            if (this.resellerKycData != null)
            {
                // Exact, case-sensitive match; any other error text still opens the application
                // page.
                if (resellerKycData.ErrorMessage != null && resellerKycData.ErrorMessage.Equals("No kyc found for reseller"))
                {
                    await Navigation.PopToRootAsync();
                    return;
                }
                // Navigate to the ApplicationToResell page
                await Navigation.PushAsync(new ApplicationToResell());
            }
        }
        catch (Exception ex)
        {
            _ = UserDialogs.Instance.Alert("An error occurred. Please try again later.");
        }
    }

    public async Task GetKycResellerDetails()
    {
        this.resellerKycData = await _serviceApi.GetResellerKycData();
    }

}
