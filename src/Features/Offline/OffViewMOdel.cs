using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VELVERO.Service;

namespace VELVERO.Features.Offline;

/// <summary>
/// The banner carousel of the non-subscriber menu: the advertisements the server lists, placed
/// as POPUP like the home carousel's, each shown by its image.
/// </summary>
public class OffViewMOdel : INotifyPropertyChanged
{
    private ObservableCollection<object> _items = new ObservableCollection<object>();
    private object _currentIndex;

    public OffViewMOdel()
    {
        GenerateData();
    }

    public ObservableCollection<object> Items
    {
        get => _items;
        set { _items = value; OnPropertyChanged(); }
    }

    public object CurrentIndex
    {
        get => _currentIndex;
        set { _currentIndex = value; OnPropertyChanged(); }
    }

    private async void GenerateData()
    {
        var adverts = await new ServiceApi().GetSlideShowTask();
        Items = new ObservableCollection<object>(adverts
            .Where(advert => advert.adLocation == "POPUP")
            .Select(advert => new { Source = advert.imageUrl }));
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
