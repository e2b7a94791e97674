/*
 * Fetches a referral message from the service when the page is built, shows it in the ReferralCode
 * label, and lets the button share that same text through the platform share sheet; Response is
 * null until the fetch finishes.
 */
using System.Text.Json;
using VELVERO.Models;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace VELVERO.Features.Apps.CVM;

public partial class ReferralCodePage : ContentPage
{
	public CVMResponse Response;
	private Service.ServiceApi _apiServices = new Service.ServiceApi();
	
    public ReferralCodePage()
    {
    InitializeComponent();
    // Not awaited, so the constructor returns before the text arrives.
    LoadReferralCode();
    }
    
    private async void LoadReferralCode()
    {
        Response = await _apiServices.GetReferalCodeTask();
        ReferralCode.Text = Response.cvmMessage;
    }


    private async void Button_OnClicked(object sender, EventArgs e)
    {
        // A tap before the fetch completes finds Response still null and does nothing.
        if (Response == null)
            return;

        await Share.RequestAsync(new ShareTextRequest
        {
            Text = Response.cvmMessage,
            Title = "Share Referral Code"
        });
    }
}
