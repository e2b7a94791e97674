/*
 * Keeps the points ledger for the page. The constructor loads every entry, and each filter method
 * sends its status id through Load. Load swaps in the returned collection, and the setter notifies
 * the binding.
 */
using System.Collections.ObjectModel;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.CVM.ViewModels;

/// <summary>
/// The points ledger of TransactionsPage, all of it or filtered by kind.
/// </summary>
public class TransactionsViewModel : VELVERO.ViewModel.BaseViewModel
{
    ServiceApi _apiServices = new ServiceApi();

    private ObservableCollection<CVMTransactions> _transactions = new ObservableCollection<CVMTransactions>();
    public ObservableCollection<CVMTransactions> Transactions
    {
        get => _transactions;
        set { _transactions = value; OnPropertyChanged(); }
    }

    public TransactionsViewModel()
    {
        GetTransactions();
    }

    public void GetTransactions() => Load("ALL");
    public void GetPointsTransactions() => Load("POINTS");
    public void GetPointTransferredTransactions() => Load("TRANSFERRED");
    public void GetPointsReceivedTransactions() => Load("RECEIVED");
    public void GetRedemptionTransactions() => Load("REDEMPTION");

    /// <summary>
    /// The status id is passed as given (ALL, POINTS, TRANSFERRED, RECEIVED or REDEMPTION), and
    /// whichever call completes last sets Transactions.
    /// </summary>
    private async void Load(string statusId) => Transactions = await _apiServices.GetCVMTransactionsTask(statusId);
}
