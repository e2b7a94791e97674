/*
 * Fills a reseller's header (name, ID, balance) and recent transaction list from two independent
 * service calls started in the constructor. Each call assigns its properties whenever it finishes,
 * in either order. Transactions are reshaped into display-ready strings in the Transaction class,
 * so the view binds text and colour names directly. Property setters skip assignments equal to the
 * current value and raise change notification otherwise.
 */
using System.Collections.ObjectModel;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.ViewModel;

public class TransactionResellerElectricityVM: BaseViewModel
{
    private string? _resellerName;
    private string? _resellerID;
    private string? _currentBalance;
    private ObservableCollection<Transaction> _recentTransactions;
    private ServiceApi _apiServices = new ServiceApi();

    public TransactionResellerElectricityVM()
    {
        GetResellerDetails();
        GetResellerTransactions();
    }

    private async void GetResellerTransactions()
    {
       ResellerTransactionResponse transactionList = await _apiServices.FetchResellerTransactions();
        ObservableCollection<Transaction> myTransactionList = new ObservableCollection<Transaction>();
        // A failed fetch (no Records or Transactions) leaves the list empty.
        foreach (var transaction in transactionList?.Records?.Transactions ?? new())
        {
            // An empty or null CreditMode marks a resale. Resales show type "RESALE" with payment
            // mode "MANUAL"; otherwise "TOP UP" with the credit mode itself.
            var isAResellTransaction = string.IsNullOrEmpty(transaction.CreditMode);
            myTransactionList.Add(
                 new Transaction { 
                     Date = transaction.CreatedOn.ToString("dd-MMM-yyyy"), 
                     Amount = transaction.Amount.ToString("N2"),
                     Type = isAResellTransaction? "RESALE":"TOP UP",
                     PaymentMode= isAResellTransaction?"MANUAL":transaction.CreditMode,
                     Status=transaction.Status,
                     StatusColor=transaction.Status=="SUCCESS"?"Green":"Gray"
                 });
        }
        RecentTransactions=myTransactionList;
    }

    private async void GetResellerDetails()
    {
        ResellerProfileResponse resellerProfileResponse = await _apiServices.GetResellerProfileDetails();
        // With a non-null response but a null ResellerProfile, the ?. chains yield nulls.
        // ResellerName becomes a single space, ResellerID "ResellerID: " and CurrentBalance "P ".
        if (resellerProfileResponse != null)
        {
            string firstName = resellerProfileResponse.ResellerProfile?.FirstName;
            string lastName = resellerProfileResponse.ResellerProfile?.LastName;
            ResellerName = $"{firstName} {lastName}";
            ResellerID = $"ResellerID: {resellerProfileResponse.ResellerProfile?.Msisdn}";
            CurrentBalance = $"P {resellerProfileResponse?.ResellerProfile?.Balance.ToString("N2")}";
        }
    }
    public string ResellerName
    {
        get { return _resellerName; }
        set
        {
            if (value == _resellerName)
                return;

            _resellerName = value;
        OnPropertyChanged(nameof(ResellerName));
        }
    }
    public string ResellerID
    {
        get { return _resellerID; }
        set
        {
            if (value == _resellerID)
                return;

            _resellerID = value;
        OnPropertyChanged(nameof(ResellerID));
        }
    }

    public string CurrentBalance
    {
        get { return _currentBalance; }
        set
        {
            if (value == _currentBalance)
                return;

            _currentBalance = value;
        OnPropertyChanged(nameof(CurrentBalance));
        }
    }

    public ObservableCollection<Transaction> RecentTransactions
    {
        get { return _recentTransactions; }
        set
        {
            // Reference comparison: a new collection with identical items still raises the
            // notification.
            if (value == _recentTransactions)
                return;

            _recentTransactions = value;
            OnPropertyChanged(nameof(RecentTransactions));
        }
    }
}

/// <summary>
/// Display row for one reseller transaction, every field pre-formatted as text; StatusColor holds a
/// colour name ("Green" or "Gray").
/// </summary>
public class Transaction
{
    public string Date  { get; set; }
    public string Amount  { get; set; }
    public string Type  { get; set; }
    public string Status  { get; set; }
    public string StatusColor  { get; set; }
    public string PaymentMode  { get; set; }
}
