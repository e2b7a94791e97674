/*
 * Runs the home screen: the constructor makes a CardsSampleViewModel the binding context, wires
 * pull-to-refresh to a page-level command and writes the account label from saved settings.
 * Refresh copies values the view model already holds into labels, and each click handler pushes
 * another page onto the navigation stack. The electricity-reseller handler first fetches the
 * customer's reseller profile and opens a page or shows an alert depending on its status.
 */
using System.Windows.Input;
using Mopups.Services;
using VELVERO.Features.Shop.Postpaid.Mobile;
using VELVERO.Features.Design1;
using VELVERO.Features.Apps.FastConnect;
using VELVERO.Features.Apps.Vandalism;
using VELVERO.Features.Shop.Prepaid.Mobile;
using VELVERO.Models;
using VELVERO.Service;
using VELVERO.ViewModel;
using VELVERO.Features.Shop.Prepaid.Mobile;
using static VELVERO.Pages.VelveroTouchSpotDetailsPage;
using VELVERO.Features.Apps.SpeedTest;

namespace VELVERO.Pages;

public partial class Home : ContentPage
{
    /// <summary>
    /// The same object as BindingContext, so Refresh reading vm and OnDataClicked casting
    /// BindingContext see the same data.
    /// </summary>
    public CardsSampleViewModel vm;
    public ICommand RefreshCommand;
    public string _accountType;

    private ServiceApi _apiServices = new ServiceApi();

    public Home()
    {
        InitializeComponent();
        // Created before the pullToRefresh wiring below, which hands this command to the control.
        RefreshCommand = new Command(Refresh);

        BindingContext = vm = new CardsSampleViewModel();
        // The page's own command: the view model has no RefreshCommand for the XAML binding.
        pullToRefresh.Command = RefreshCommand;

        GetSubscriberId();


    }

    /// <summary>
    /// Builds the label text only from settings and makes no API call. For example, with
    /// disableRecharge true and subscriberId "123" the label reads "Prepaid - 123"; any value other
    /// than true gives "Postpaid - 123".
    /// </summary>
    public void GetSubscriberId()
    {

        if (Helpers.Settings.disableRecharge == true)
        {
            _accountType = "Prepaid";
        }
        else
        {
            _accountType = "Postpaid";
        }

        subscriberno.Text = _accountType + " - " + Helpers.Settings.subscriberId;

    }

    /// <summary>
    /// Fetches nothing. The labels show whatever the view model holds at this moment. Clearing
    /// IsRefreshing ends the spinner that the pull gesture started.
    /// </summary>
    public void Refresh()
    {
        // Update the properties
        CoreNameLbl.Text = vm.CoreName;
        CoreBalaceLbl.Text = vm.CoreBalance;

        pullToRefresh.IsRefreshing = false; // Hide the refresh indicator
    }

    private async void OnAppClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new AppConnect());
    }

    private async void OnRechargeClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new RechargePage());
    }



    private async void OnElectricityResellerClicked(object sender, EventArgs e)
    {

        // The result may be null; the null-conditional check below covers both a missing result
        // and a missing profile.
        var resellerProfile = await _apiServices.ResellerProfileRecord(CustDetails.CustomerId);

        ////strings
        string[] accepted = { "None", "Accepted", "Active" };
        string[] declined = { "Declined" };
        string[] pending = { "Pending", "Pending Approval" };

        // No reseller record, or a record without a profile, gets the "apply first" alert, then
        // the page to apply from.
        if (resellerProfile?.ResellerProfile == null)
        {
            await Application.Current.MainPage.DisplayAlert("Error", "Dear customer, Please note that you do not have a reseller profile. Please apply before you can access this.", "Ok");
            await Navigation.PushAsync(new VELVEROElectricityResellerOne());
        }
        else
        {
            // Statuses are checked pending, then declined, then accepted. For example, "Pending
            // Approval" shows the pending alert and opens no page.
            if (pending.Contains(resellerProfile.ResellerProfile.Status))
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Dear customer, Please note that your reseller application is still pending. Please wait or contact VELVERO contact center.", "Ok");
            }
            else if (declined.Contains(resellerProfile.ResellerProfile.Status))
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Dear customer, Please note that your reseller profile does not allow you to proceed. Please contact VELVERO contact center.", "Ok");
            }
            else if (accepted.Contains(resellerProfile.ResellerProfile.Status))
            {
                // Only an accepted status reaches the reseller page; each other branch just shows
                // an alert and stays on this page.
                await Navigation.PushAsync(new VELVEROElectricityReseller());
            }
            else
            {
                // Reached by any status in none of the three lists, including a null status.
                await Application.Current.MainPage.DisplayAlert("Error", "Dear customer, Please note that your reseller profile is unknown. Please contact VELVERO contact center.", "Ok");
            }
        }
    }

    private async void OnPayBillsClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new StartPaymentPage());
    }

    private async void OnSpeedClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new OklarPage());
    }
    private async void OnStoresClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new StoreList());
    }

    private async void On_RechargeClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new RechargePage());
    }

    private async void OnBuyDataClicked(object sender, EventArgs e)
    {
        // The details page is given a newly constructed OffersParent.
        await Navigation.PushAsync(new BuyDetailsPage(new OffersParent()));
    }

    //Apps///////
    private async void OnVandalismClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new VandalismPageStep1());
    }

    private async void OnFastConnectClicked(object sender, EventArgs e)
    {

        await Navigation.PushAsync(new PrepaidOffersPage());
    }



    private async void OnDataClicked(object sender, EventArgs e)
    {
        // Stores the view model's total balance as a string in settings just before BuyPage is
        // pushed, so the value is saved at the moment of the tap.
        Helpers.Settings.CoreBalanceAmount = ((CardsSampleViewModel)BindingContext).TotalBalanceAmount.ToString();
        await Navigation.PushAsync(new BuyPage());
    }

    private async void OnTopUpNowClicked(object sender, EventArgs e)
    {

        await Navigation.PushAsync(new RechargePage());
    }
}
