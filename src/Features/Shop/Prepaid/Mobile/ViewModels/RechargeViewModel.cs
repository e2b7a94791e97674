namespace VELVERO.Features.Shop.Prepaid.Mobile.ViewModels;

/// <summary>
/// RechargePage's payment method picker: the chosen method and the error shown under it.
/// </summary>
public class RechargeViewModel : VELVERO.ViewModel.BaseViewModel
{
    private string _paymentType;
    public string paymentType
    {
        get => _paymentType;
        set { _paymentType = value; OnPropertyChanged(); }
    }

    private string _paymentMethodErrorText;
    public string PaymentMethodErrorText
    {
        get => _paymentMethodErrorText;
        set { _paymentMethodErrorText = value; OnPropertyChanged(); }
    }

    private bool _paymentMethodHasError;
    public bool PaymentMethodHasError
    {
        get => _paymentMethodHasError;
        set { _paymentMethodHasError = value; OnPropertyChanged(); }
    }
}
