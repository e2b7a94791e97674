/*
 * Shows the description of a spin result and, when the button is tapped, asks ServiceApi to assign
 * the reward for that result's programId. A null or empty offerId in the reply counts as failure
 * and is shown as an alert; otherwise the reply is passed to SpinSuccessPage.
 */
using Acr.UserDialogs;
using Microsoft.Maui.Controls;
using VELVERO.Service;
using VELVERO.Models;

namespace VELVERO.Features.Apps.CVM;

public partial class ShowRewardPage : ContentPage
{
    /// <summary>
    /// Kept so the click handler can read programId after construction.
    /// </summary>
    public CVMRandomRewardsResponse SpinAndWin;
    ServiceApi _apiServices = new ServiceApi();

    public ShowRewardPage(CVMRandomRewardsResponse spinresults)
	{
        InitializeComponent();
        DescriptionText.Text = spinresults.description;
        SpinAndWin = spinresults;
    }

    private async void Button_OnClicked(object sender, EventArgs e)
    {
        CVMAssignRewardsResponse cvmClaimRewardsResponse = await _apiServices.GetAssignRewardsTask(SpinAndWin.programId);
        if (string.IsNullOrEmpty(cvmClaimRewardsResponse.offerId))
        {
           await Application.Current.MainPage.DisplayAlert("FAILURE" , "Error when trying to claim reward", "ok");
        }
        else
        {
            var man = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
            var ver = Microsoft.Maui.Devices.DeviceInfo.Version;
            // On HUAWEI devices whose major version is below 7, the success page becomes a new
            // root, dropping the current navigation stack; every other device pushes it onto the
            // existing stack.
            if (man == "HUAWEI")
            {
                if (ver.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(new SpinSuccessPage(cvmClaimRewardsResponse));
                }
                else
                {
                    await Navigation.PushAsync(new SpinSuccessPage(cvmClaimRewardsResponse));
                }
            }
            else
            {
                await Navigation.PushAsync(new SpinSuccessPage(cvmClaimRewardsResponse));
            }
           
        }

    }
}
