using VELVERO.Models;
using VELVERO.Service;
using VELVERO.Validations;

namespace VELVERO.Pages;

/// <summary>
/// Shows the credit purchase filled in on BuyVelveroCredits, the page under this one, and pays
/// it by card: the top-up request gives the card payment page to open.
/// </summary>
public partial class ReviewPuchases : ContentPage
{
    ServiceApi _serviceApi = new ServiceApi();

    public ReviewPuchases()
    {
        InitializeComponent();
    }

    // Shell adds the page to the navigation stack after it appears, so the stack is read once navigated to.
    protected override void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
        BindingContext = Navigation.NavigationStack.Select(page => page?.BindingContext)
            .OfType<ValidateBuyVelveroCredits>().LastOrDefault();
    }

    async void OnPayClicked(object sender, EventArgs e)
    {
        var purchase = (ValidateBuyVelveroCredits)BindingContext;
        var result = await _serviceApi.PayResellerTopUpTask(new PayResellerTopup
        {
            amount = purchase.EnterAmount,
            paymentType = "CARD"
        });
        if (result?.success == true && result.url != null)
        {
            await Browser.OpenAsync(new Uri(result.url));
        }
        else
        {
            await DisplayAlert("Error", "Failed to pay with card", "ok");
        }
    }
}
