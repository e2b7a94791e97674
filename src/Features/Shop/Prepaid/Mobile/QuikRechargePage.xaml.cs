namespace VELVERO.Features.Shop.Prepaid.Mobile;

/// <summary>
/// The card payment page of a recharge, opened in a web view.
/// </summary>
public partial class QuikRechargePage : ContentPage
{
    public QuikRechargePage(string url)
    {
        InitializeComponent();
        PaymentView.Source = url;
    }
}
