/*
 * Loads transaction history and popup promotions from ServiceApi into collections, and raises
 * PropertyChanged whenever either collection is replaced so that bound views refresh.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VELVERO.Annotations;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Account.History;

public class ViewModel : INotifyPropertyChanged
{
    private ObservableCollection<Promotion> _adverts;
    private ObservableCollection<TxHistory> _transactions;
    private ServiceApi _apiManager  = new ServiceApi();
    public ObservableCollection<Promotion> Adverts
    {
        get => _adverts;
        set
        {
            // Compares by reference, so reassigning the same instance raises no event.
            if (Equals(value, _adverts)) return;
            _adverts = value;
            OnPropertyChanged(nameof(Adverts));
        }
    }

    public ObservableCollection<DataItem> Items { get; set; }

    public ObservableCollection<TxHistory> Transactions
    {
        get => _transactions;
        set
        {
            if (Equals(value, _transactions)) return;
            _transactions = value;
            OnPropertyChanged(nameof(Transactions));
        }
    }

    public ViewModel()
    {
        // Gives bindings an empty list until the fetch completes.
        Transactions = new ObservableCollection<TxHistory>();

        // Not awaited, so the constructor returns first and the setter's notification updates the
        // view later.
        GetTransactions();

    }

    public async void GetTransactions()
    {
      // Replaces the whole collection, which raises one PropertyChanged.
      Transactions =   await _apiManager.GetTransactionHistoryTask();
    }

    public async Task<ObservableCollection<Promotion>> GetPromotions()
    {
        var items =  new ObservableCollection<Promotion>();
        foreach (var i in await _apiManager.GetPromotionsTask())
        {
            // The match is exact and case-sensitive: of "POPUP", "BANNER" and "popup", only the
            // first is kept.
            if (i.adLocation== "POPUP")
            {
                items.Add(i);
            }
        }

        // Setting through the property notifies bindings before the same collection is returned.
        Adverts = items;

        return Adverts;
    }


    public event PropertyChangedEventHandler? PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
