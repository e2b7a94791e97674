/*
 * Holds the payment methods for binding. Nothing loads until CardList is called. That call
 * replaces PaymentMethods with whatever ServiceApi returns, and the setter notifies bindings
 * through BaseViewModel's OnPropertyChanged.
 */
using System.Collections.ObjectModel;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Shop.Prepaid.Mobile.ViewModels;

/// <summary>
/// BuyBundleModal's payment methods, loaded by CardList.
/// </summary>
public class BuyViewModel : VELVERO.ViewModel.BaseViewModel
{
    ServiceApi _apiServices = new ServiceApi();

    private ObservableCollection<PaymentData> _paymentMethods = new ObservableCollection<PaymentData>();
    public ObservableCollection<PaymentData> PaymentMethods
    {
        get => _paymentMethods;
        set { _paymentMethods = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// As async void, the caller can neither await this nor catch its failure, and the old list
    /// stays until the call returns.
    /// </summary>
    public async void CardList() => PaymentMethods = await _apiServices.GetPaymentMethodsTask();
}
