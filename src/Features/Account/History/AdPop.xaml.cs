/*
 * Shows a popup with the image at the given URL; closing it pops the top page off the Mopups popup
 * stack.
 */
using Mopups.Animations;
using Mopups.Pages;
using Mopups.Services;

namespace VELVERO.Features.Account.History;

public partial class AdPop : PopupPage
{
	public AdPop(string imageUrl)
	{
		InitializeComponent();
		AdPopUp.Source = imageUrl;
    }

    async void OnClose(
        object sender,
        EventArgs e)
    {
        await MopupService.Instance.PopAsync();
    }

}
