using VELVERO.ExtensionModels;
using Microsoft.Maui.Controls.Xaml;
using NavigationPage = Microsoft.Maui.Controls.NavigationPage;

namespace VELVERO.Features.KYC.SMEGA;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SmegaPINmodal : ContentPage, IModalPage{
    public SmegaPINmodal(){
        InitializeComponent();
    }
    /// <summary>
    /// Closes this page by popping the top modal from the navigation stack; the pop is not awaited,
    /// so this returns before the page is gone.
    /// </summary>
    public void Dismiss()
    {
        Navigation.PopModalAsync();
    }
    private void smegaPINText_OnTextChanged(object sender, TextChangedEventArgs e)
    {
        // Disable first, then let the old-text and new-text checks decide; the new-text check runs
        // last, so it wins whenever the new text is non-empty.
        VerifyOTPBtn.IsEnabled = false;

        if (!string.IsNullOrEmpty(e.OldTextValue))
        {
            if (e.OldTextValue.Length >= 1)
            {

                if (e.OldTextValue.Length >= 3)
                {
                    VerifyOTPBtn.IsEnabled = true;
                }
                else
                {
                    VerifyOTPBtn.IsEnabled = false;
                }
            }
        }

        if (!string.IsNullOrEmpty(e.NewTextValue))
        {
            if (e.NewTextValue.Length >= 1)
            {

                // Three or more characters enables the button, so "123" enables it and "12"
                // disables it.
                if (e.NewTextValue.Length >= 3)
                {
                    VerifyOTPBtn.IsEnabled = true;
                }
                else
                {
                    VerifyOTPBtn.IsEnabled = false;
                }
            }
        }
    }

    private void SmegaPINButton_OnClicked(object sender, EventArgs e)
    {
        // The text is saved to the shared setting before the modal closes, so the value persists
        // after the page is gone.
        Helpers.Settings.SmegaPassword = PaymentotpText.Text;
        Navigation.PopModalAsync();
    }
}
