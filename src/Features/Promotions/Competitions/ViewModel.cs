/*
 * Fetches promotions from the service, keeps those whose launchFeature is exactly "COMPETITION",
 * and publishes them through Items for binding. The constructor starts the fetch without awaiting
 * it, so Items stays null until the request completes and the setter raises PropertyChanged.
 */
using VELVERO.Models;
using VELVERO.Service;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace VELVERO.Features.Promotions.Competitions
{
    public class ViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<Promotion> _items;
        public ObservableCollection<Promotion> Items
        {
            get { return _items; }
            set
            {
                // Reassigning the same collection instance raises no notification.
                if (Equals(value, _items))
                    return;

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


        public async Task<ObservableCollection<Promotion>> GenerateData()
        {
            // Replacing the whole collection yields one Items change rather than an event for each
            // added item.
            Items = new ObservableCollection<Promotion>((await _apiManager.GetPromotionsTask()).Where(a => a.launchFeature == "COMPETITION").ToList());

            return Items;
        }


        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
