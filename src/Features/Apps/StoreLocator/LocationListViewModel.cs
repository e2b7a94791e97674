using System.Collections.ObjectModel;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.StoreLocator;

/// <summary>
/// The stores listed by StoreList and VELVERONewsPage; a tap opens one on MapPage.
/// </summary>
public class LocationListViewModel : VELVERO.ViewModel.BaseViewModel
{
    ServiceApi _apiServices = new ServiceApi();

    private ObservableCollection<Store> _items = new ObservableCollection<Store>();
    public ObservableCollection<Store> Items
    {
        get => _items;
        set { _items = value; OnPropertyChanged(); }
    }

    public LocationListViewModel()
    {
        GenerateData();
    }

    public async void GenerateData() => Items = await _apiServices.GetStoresTask();
}
