/*
 * Loads the promotions from ServiceApi and exposes the offers as Items for binding. The
 * constructor starts the load without waiting for it, so Items is null until the call returns. The
 * whole collection is then replaced at once, and the setter raises PropertyChanged for Items so
 * bound lists refresh.
 */
using VELVERO.Models;
using VELVERO.Service;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace VELVERO.Features.Promotions.Offers
{
    /// <summary>
    /// The banner promotions that are offers, that is every one that does not launch a competition
    /// (Competitions.ViewModel lists those).
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<Promotion> _items;
        public ObservableCollection<Promotion> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        ServiceApi _apiManager = new ServiceApi();
        public event PropertyChangedEventHandler PropertyChanged;

        public ViewModel()
        {
            GenerateData();
        }

        public async void GenerateData()
        {
            // The comparison is exact and case-sensitive, so a promotion whose launchFeature is
            // null, or "competition" in other casing, is kept as an offer. Because the method is
            // async void, the constructor cannot await it or observe its failure.
            Items = new ObservableCollection<Promotion>((await _apiManager.GetPromotionsTask()).Where(a => a.launchFeature != "COMPETITION"));
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
