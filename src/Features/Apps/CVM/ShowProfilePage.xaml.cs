/*
 * Code-behind for a profile page that sends taps to other pages and runs a reward wheel. Each
 * navigation handler reads the device manufacturer and OS major version: on HUAWEI below 7 it
 * replaces the app's main page with a new NavigationPage wrapping the target, and on any other
 * device it pushes the target onto this page's navigation stack. A wheel tap sets a busy flag and
 * starts the animation. LoadPoints waits, then CallSpinAndWindApi requests a reward for the
 * profile's programId, shows either a failure alert or the success page, and clears the flag.
 * Unsubscribing asks for confirmation before handing off to the view model.
 */
using System;
using VELVERO.Features.Apps.CVM.ViewModels;
using VELVERO.Service;
using VELVERO.Models;
using SkiaSharp.Extended.UI.Controls;

namespace VELVERO.Features.Apps.CVM;

public partial class ShowProfilePage : ContentPage
{
    /// <summary>
    /// CallSpinAndWindApi reads Profile.programId from this instance when claiming a reward.
    /// </summary>
    public ProfileViewModel ViewModel;

    /// <summary>
    /// One service instance per page, used only for the reward claim.
    /// </summary>
    private ServiceApi _apiServices;
    /// <summary>
    /// True from a wheel tap until CallSpinAndWindApi finishes; while it is true, further taps
    /// return early.
    /// </summary>
    private bool _isSpinning;
    public ShowProfilePage()
    {
        _apiServices = new ServiceApi();

        InitializeComponent();
        // One assignment makes the XAML bindings and ViewModel refer to the same object.
        BindingContext = ViewModel = new CVM.ViewModels.ProfileViewModel();
        // The animation stays off until a wheel tap turns it on.
        animationView.IsAnimationEnabled = false;
    }
    private async void OpenRedeemPage(System.Object sender, System.EventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        Version versionI = DeviceInfo.Version;
        // The manufacturer match is case-sensitive. On that maker below major 7, setting MainPage
        // throws away the current stack, this page included. Elsewhere a push keeps this page, so
        // Back returns here.
        if (manufacturer == "HUAWEI")
        {
            if (versionI.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new PackagesPage());
            }
            else
            {
                await Navigation.PushAsync(new PackagesPage());
            }
        }
        else
        {
            await Navigation.PushAsync(new PackagesPage());
        }

    }

    private async void OpenTransferPage(System.Object sender, System.EventArgs e)
    {
        // Only this navigation handler switches the wheel animation off before leaving.
        animationView.IsAnimationEnabled = false;

        string manufacturer = DeviceInfo.Manufacturer;
        Version versionI = DeviceInfo.Version;
        // Same device routing as OpenRedeemPage, with TransferPointsPage as the target.
        if (manufacturer == "HUAWEI")
        {
            if (versionI.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new TransferPointsPage());
            }
            else
            {
                await Navigation.PushAsync(new TransferPointsPage());
            }
        }
        else
        {
            await Navigation.PushAsync(new TransferPointsPage());
        }

    }
    private async void UnSubscribePage(System.Object sender, System.EventArgs e)
    {
        // DisplayAlert returns true only for the "un-subscribe" button, so Cancel leaves
        // everything unchanged.
        if (await DisplayAlert("Are you sure?", "You are about to un-subscribe from VELVERO Zennodor, please note you will loose your points", "un-subscribe", "Cancel"))
        {
            ViewModel.Unsubscribe();
        }
    }
    private void AnimationView_OnOnClick(object sender, EventArgs e)
    {
        if (_isSpinning)
        {
            return;
        }
        // The flag is set before the animation starts and the delay begins, so a second tap during
        // the wait is ignored.
        _isSpinning = true;
        animationView.IsAnimationEnabled = true;
        // LoadPoints is async void and not awaited, so this handler returns at once while the
        // delay runs.
        LoadPoints();
    }

    private async void LoadPoints()
    {
        // The wait lets the wheel animation play before the reward call; it ends only when the
        // call's result replaces or covers the page, and taps are ignored until the claim
        // finishes.
        await Task.Delay(2800);//The length of the animation
        CallSpinAndWindApi();
    }

    private async void CallSpinAndWindApi()
    {
        CVMAssignRewardsResponse data = await _apiServices.GetAssignRewardsTask(ViewModel.Profile.programId);
        // A null or empty offerId counts as a failed claim; the alert is shown on the app's main
        // page, not through this page.
        if (String.IsNullOrEmpty(data.offerId))
        {
            await Application.Current.MainPage.DisplayAlert("FAILURE", "Error when trying to claim reward", "ok");
        }
        else
        {
            string manufacturer = DeviceInfo.Manufacturer;
            Version versionI = DeviceInfo.Version;
            // Same device routing as the handlers, passing the reward response to SpinSuccessPage.
            if (manufacturer == "HUAWEI")
            {
                if (versionI.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(new SpinSuccessPage(data));
                }
                else
                {
                    await Navigation.PushAsync(new SpinSuccessPage(data));
                }
            }
            else
            {
                await Navigation.PushAsync(new SpinSuccessPage(data));
            }


        }
        // Runs after either branch, once the alert is dismissed or the success page is shown, so
        // taps work again; the animation flag is not reset here.
        _isSpinning = false;

    }

    private async void campaignOffersPage(System.Object sender, System.EventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        Version versionI = DeviceInfo.Version;
        // Same device routing, with CampaignOffersPage as the target.
        if (manufacturer == "HUAWEI")
        {
            if (versionI.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new CampaignOffersPage());
            }
            else
            {
                await Navigation.PushAsync(new CampaignOffersPage());
            }
        }
        else
        {
            await Navigation.PushAsync(new CampaignOffersPage());
        }

    }
    private async void referralPage(System.Object sender, System.EventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        Version versionI = DeviceInfo.Version;
        // Same device routing, with ReferralCodePage as the target.
        if (manufacturer == "HUAWEI")
        {
            if (versionI.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new ReferralCodePage());
            }
            else
            {
                await Navigation.PushAsync(new ReferralCodePage());
            }
        }
        else
        {
            await Navigation.PushAsync(new ReferralCodePage());
        }
    }
    private async void OpenTransactionsPage(System.Object sender, System.EventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        Version versionI = DeviceInfo.Version;
        // Same device routing, with TransactionsPage as the target.
        if (manufacturer == "HUAWEI")
        {
            if (versionI.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new TransactionsPage());
            }
            else
            {
                await Navigation.PushAsync(new TransactionsPage());
            }
        }
        else
        {
            await Navigation.PushAsync(new TransactionsPage());
        }
    }

    private async void OpenRedeemReferralCodePage(System.Object sender, System.EventArgs e)
    {
        // Despite the handler's name, the target here is RedeemPointsPage, using the same device
        // routing.
        string manufacturer = DeviceInfo.Manufacturer;
        Version versionI = DeviceInfo.Version;
        if (manufacturer == "HUAWEI")
        {
            if (versionI.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new RedeemPointsPage());
            }
            else
            {
                await Navigation.PushAsync(new RedeemPointsPage());
            }
        }
        else
        {
            await Navigation.PushAsync(new RedeemPointsPage());
        }
    }
}
