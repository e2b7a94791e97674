namespace VELVERO.Features.Apps.Showmax;

/// <summary>
/// The card payment page of a payment request, opened in a web view.
/// </summary>
public partial class CardPaymentPage : ContentPage
{
    public CardPaymentPage(string url)
    {
        InitializeComponent();
        PaymentView.Source = url;
    }
}
