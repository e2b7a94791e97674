/*
 * Shows a selected package's name and redeem points, then redeems it through ServiceApi when the
 * button is clicked. The type string passed to the constructor decides whether the points panel
 * shows and which redeem call runs. A reply whose success is "true" leads to a success page; any
 * other reply shows an alert with the server's message.
 */
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.CVM;

public partial class SelectedPackagePage : ContentPage
{
	public CVMPackage Package;
    public string packagetype;
    ServiceApi _apiServices = new ServiceApi();

    public SelectedPackagePage(CVMPackage selectedPackage,string type)
	{
		InitializeComponent();
		Package = selectedPackage;
		RewardsCode.Text = Package.packageName;
        TotalPoints.Text = Package.redeemPoints;
        // Only the exact value "campagnoffer" hides the points panel; any other type, including
        // "rewardscatalog", shows it.
        packagetype = type;
        if(packagetype == "campagnoffer")
        {
            ShowPoints.IsVisible = false;
        }
		else
            ShowPoints.IsVisible = true;
    }

    /// <summary>
    /// Only "campagnoffer" and "rewardscatalog" trigger a redeem call; any other type makes the
    /// click do nothing.
    /// </summary>
    private async void Button_OnClicked(object sender, EventArgs e)
    {
        if (packagetype =="campagnoffer")
        {
            CVMResponse response = await _apiServices.RedeemCampaignOffersTask(Package.packageId);
            // Success is a string compared exactly, so "True" or null counts as failure and
            // reaches the alert.
            if (response.success == "true")
            {
                string manufacturer = DeviceInfo.Manufacturer;
                Version os_version = DeviceInfo.Version;

                // On HUAWEI devices with OS major version below 7, MainPage is replaced by a new
                // NavigationPage rooted at the success page, which drops the current back stack;
                // all other devices push onto it.
                if (manufacturer == "HUAWEI")
                {
                    if (os_version.Major < 7)
                    {
                        Application.Current.MainPage = new NavigationPage(new RedeemCampaignSuccessPage());
                    }

                    else
                    {
                        await Navigation.PushAsync(new RedeemCampaignSuccessPage());
                    }


                }
                else
                {
                    await Navigation.PushAsync(new RedeemCampaignSuccessPage());
                }

            }

            else 
            {
                await Application.Current.MainPage.DisplayAlert("Failed To Redeem", response.cvmMessage, "ok");

            }


        }



        // Mirrors the campaign branch but calls RedeemPackageTask and opens RedeemSuccessPage.
        if (packagetype == "rewardscatalog")
        {
            CVMResponse response = await _apiServices.RedeemPackageTask(Package.packageId);

            if (response.success == "true")
            {

                string manufacturer = DeviceInfo.Manufacturer;
                Version os_version = DeviceInfo.Version;

                if (manufacturer == "HUAWEI")
                {
                    if (os_version.Major < 7)
                    {
                        Application.Current.MainPage = new NavigationPage(new RedeemSuccessPage());
                    }

                    else
                    {
                        await Navigation.PushAsync(new RedeemSuccessPage());
                    }


                }
                else
                {
                    await Navigation.PushAsync(new RedeemSuccessPage());
                }
            }

            else 
            {
                await Application.Current.MainPage.DisplayAlert("Failed To Redeem", response.cvmMessage, "ok");
            }
        }
    }
}
