namespace VELVERO.Features.KYC;

/// <summary>
/// Binding context of KYCMenuPage; the menu itself is filled in the page's code-behind.
/// </summary>
public class KYCViewModel : VELVERO.ViewModel.BaseViewModel
{
}
