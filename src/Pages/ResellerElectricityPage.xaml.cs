using VELVERO.Models;
using VELVERO.ViewModel;

namespace VELVERO.Pages;

/// <summary>
/// Sells electricity to a customer's meter from the reseller's balance (ResellerPageViewModel).
/// </summary>
public partial class ResellerElectricityPage : ContentPage
{
    public ResellerElectricityPage(ResellerProfile resellerProfile)
    {
        InitializeComponent();
        BindingContext = new ResellerPageViewModel(this, resellerProfile)
        {
            CurrentBalance = $"P {resellerProfile.Balance:N2}"
        };
    }
}
