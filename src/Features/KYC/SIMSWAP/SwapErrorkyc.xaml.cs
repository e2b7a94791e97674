/*
 * A page whose XAML is compiled at build time; constructing it builds the controls its markup
 * declares.
 */
using System.Diagnostics.CodeAnalysis;
// Ignore Spelling: kyc

namespace VELVERO.Features.KYC.SIMSWAP;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SwapErrorkyc : ContentPage
{
    public SwapErrorkyc()
    {
        // Creates the controls declared in this page's XAML.
        InitializeComponent();
    }

    private void Button_OnClicked(object sender, EventArgs e)
    {
    }
}
