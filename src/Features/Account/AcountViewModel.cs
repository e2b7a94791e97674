/*
 * Loads promotions from ServiceApi, keeps those placed at the bottom, and publishes them to bound
 * views through change notifications. The constructor starts the load without awaiting it, so
 * Items and the three image URLs stay null until the task completes. GenerateData then sets Items
 * and copies the first three image URLs into the banner properties in order.
 */
using VELVERO.Models;
using VELVERO.Service;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace VELVERO.Features.Account
{
    public class AcountViewModel : INotifyPropertyChanged
    {
       
        private ObservableCollection<Promotion> _items;
        private string _imageUrl;
        private string _appsBannerUrl;
        private string _marketingBannerUrl;

        public string AppsBannerUrl
        {
            get => _appsBannerUrl;
            set
            {
                _appsBannerUrl = value;
                OnPropertyChanged(nameof(AppsBannerUrl));
            }
        }
        public string MarketingBannerUrl
        {
            get => _marketingBannerUrl;
            set
            {
                _marketingBannerUrl = value;
                OnPropertyChanged(nameof(MarketingBannerUrl));
            }
        }
        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                OnPropertyChanged(nameof(ImageUrl));
            }
        }
        public ObservableCollection<Promotion> Items
        {
            get => _items;
            set
            {
                // A new collection is built on every load, so this check only skips notification
                // when the same instance is assigned again.
                if (Equals(value, _items))
                    return;
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }
        ServiceApi _apiManager = new ServiceApi();

        public AcountViewModel() {
            GenerateData();
        }
        public async Task<ObservableCollection<Promotion>> GenerateData()
        {
            var promotion = new ObservableCollection<Promotion>();
           foreach (var item in await _apiManager.GetPromotionsTask())
            {
                // The comparison is exact and case-sensitive, so a location of "bottom" is not
                // included.
                if(item.adLocation == "BOTTOM") 
                    promotion.Add(item);
               
            }
            Items = promotion;
            // Each banner is filled by position; with two matches, ImageUrl and AppsBannerUrl are
            // set while MarketingBannerUrl keeps its earlier value.
            if (promotion.Count > 0)
                ImageUrl = promotion[0].imageUrl;
            if (promotion.Count > 1)
                AppsBannerUrl = promotion[1].imageUrl;
            if (promotion.Count > 2)
                MarketingBannerUrl= promotion[2].imageUrl;
            return Items;
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so this check avoids a null invocation.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); 
            }
           
        }
    }
}
