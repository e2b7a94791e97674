/*
 * Fetches a stock price series from the service API and turns each entry into a chart point keyed
 * by its price date. The constructor starts the load without waiting for it, so StockData is first
 * an empty collection and is replaced by the filled one when the fetch finishes, with each
 * replacement raising PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using VELVERO.Annotations;
using VELVERO.Models;
using SkiaSharp;


namespace VELVERO.Features.Apps.Investor;

public class StocksChartViewModel : INotifyPropertyChanged
{
    ObservableCollection<ChartDataPoint>? _stockData;
    public event PropertyChangedEventHandler? PropertyChanged;
    private Service.ServiceApi _apiServices = new Service.ServiceApi();
    
    public StocksChartViewModel()
    {
        InitializeStockData();
    }

    public async void InitializeStockData()
    {
        StockData = new ObservableCollection<ChartDataPoint>();

        // Points go into a separate collection that is assigned once at the end, so listeners get
        // one property change rather than one per point.
        ObservableCollection<ChartDataPoint> LocalStockData = new ObservableCollection<ChartDataPoint>();
        var VELVEROSocks = await _apiServices.GetVELVEROStockListTask();

        var stock1 = VELVEROSocks.ToList();

        foreach (var item in stock1)
        {
            var newdata = new ChartDataPoint {name=item.priceDate,amount=item.price };
            LocalStockData.Add(newdata);
        }
        StockData = LocalStockData;
    }


    public ObservableCollection<ChartDataPoint> StockData
    {
        get => _stockData;
        set
        {
            // Reassigning the same collection instance raises no notification.
            if (Equals(value, _stockData)) return;
            _stockData = value;
            OnPropertyChanged();
        }
    }

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
