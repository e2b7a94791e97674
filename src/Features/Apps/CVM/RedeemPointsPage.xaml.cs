/*
 * Sends the amount typed on the page to the points-redemption service call when the button is
 * clicked, then shows the service's message in a success or error alert.
 */
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.CVM;

public partial class RedeemPointsPage : ContentPage
{
	/// <summary>
	/// Holds the most recent result and is replaced on each click.
	/// </summary>
	public CVMBoolResponse Response;
	private ServiceApi _apiServices = new ServiceApi();
	public RedeemPointsPage ()
	{
		InitializeComponent ();
	}

	private async void Button_OnClicked(object sender, EventArgs e)
	{
		var TransferPoints = EnterTransferPoints.Text;
		
		Response = await _apiServices.RedeemPointsTask(TransferPoints);

		// The success flag only picks the alert title; both branches show the service's message.
		if (Response.success)
		{
			await Application.Current.MainPage.DisplayAlert("Success", Response.cvmMessage, "ok");
		}
		else
		{
			await Application.Current.MainPage.DisplayAlert("Error", Response.cvmMessage, "ok");
		}
	}
}
