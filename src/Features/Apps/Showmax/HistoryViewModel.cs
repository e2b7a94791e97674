/*
 * Loads purchase history from the service into a bindable list. The constructor sets an empty
 * collection, then starts a load whose result replaces the whole collection through the property
 * setter, which raises PropertyChanged so bound views pick up the new list.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VELVERO.Models;
using VELVERO.Annotations;
using VELVERO.Service;

namespace VELVERO.Features.Apps.Showmax;

public class HistoryViewModel :INotifyPropertyChanged
{
    private ServiceApi _apiServices = new ServiceApi();

    public HistoryViewModel()
    {
        PurchaseHistories = new ObservableCollection<ReturnShowmaxPurchaseHistory>();
        GenerateData();
    }

    /// <summary>
    /// Called from the constructor without awaiting, so the empty list stays visible until the
    /// service call completes.
    /// </summary>
    public async void GenerateData()
    {
        var data = new ObservableCollection<ReturnShowmaxPurchaseHistory>();
        data = await _apiServices.GetShowmaxPurchaseHistoryTask();
        PurchaseHistories = data;
    }

    private ObservableCollection<ReturnShowmaxPurchaseHistory> _purchaseHistories;
    public ObservableCollection<ReturnShowmaxPurchaseHistory> PurchaseHistories
    {
        get => _purchaseHistories;
        set
        {
            // ObservableCollection compares by reference here, so reassigning the same instance
            // raises no notification.
            if (Equals(value, _purchaseHistories)) return;
            _purchaseHistories = value;
            OnPropertyChanged();
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        // CallerMemberName fills propertyName, so the setter reports "PurchaseHistories".
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
