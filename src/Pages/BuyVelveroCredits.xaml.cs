/*
 * Pushes a ReviewPuchases page only after the page's binding context passes validation.
 */
namespace VELVERO.Pages;

public partial class BuyVelveroCredits : ContentPage
{
    public BuyVelveroCredits()
    {
        InitializeComponent();
    }

    private async void OnProceedClicked(object sender, EventArgs e)
    {
        // With a binding context of any other type, tapping proceed does nothing.
        if (BindingContext is Validations.ValidateBuyVelveroCredits validator && validator.ValidateAll())
        {
            await Navigation.PushAsync(new ReviewPuchases());
        }
    }
}
