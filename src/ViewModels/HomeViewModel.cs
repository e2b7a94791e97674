/*
 * Loads promotions from the service and turns those marked as pop-ups into cached image views for
 * a bound collection. The constructor starts GenerateData without awaiting it and then sets
 * MyItemsSource to an empty collection. When the promotions arrive, GenerateData replaces that
 * collection with the images.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FFImageLoading.Maui;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.ViewModels
{
    public class HomeViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<Promotion> _items;
        

        public ObservableCollection<Promotion> Items
        {
            get { return _items; }
            set
            {
                if (Equals(value, _items)) return;
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private ServiceApi _apiManager = new ServiceApi();

        private ObservableCollection<View> myItemsSource;
    
        public HomeViewModel()
        {
            // The call is not awaited, so it runs until its first await and then returns; the
            // constructor continues before any promotions arrive.
            GenerateData();
            MyItemsSource = new ObservableCollection<View>();
       
        }

        public ObservableCollection<View> MyItemsSource
        {
            get 
            { 
                return myItemsSource; 
            }
            set 
            { 
                myItemsSource = value; 
                OnPropertyChanged(nameof(MyItemsSource)); 
            }
        }

        public Command MyCommand { get; protected set; }

        /// <summary>
        /// Each call builds a fresh collection and assigns it once at the end, so the view sees one
        /// change rather than one per image.
        /// </summary>
        public async Task<ObservableCollection<Promotion>> GenerateData()
        {
           
            var Source = new ObservableCollection<CachedImage>();
            var items = new ObservableCollection<Models.Promotion>();

            var promotions = await _apiManager.GetPromotionsTask();

            foreach (var promo in promotions)
            {
                // Only promotions whose adLocation is exactly POPUP become images; all others are
                // skipped.
                if (promo.adLocation == "POPUP")
                {

                    // Images are downsampled to their view size and fill it, cropping if needed.
                    var img = new CachedImage
                    {
                        Source = promo.imageUrl,
                        DownsampleToViewSize = true,
                        Aspect = Aspect.AspectFill
                    };
                
                    Source.Add(img);
                }
            }

            MyItemsSource = new ObservableCollection<View>(Source);
        
            // Returns whatever Items currently holds; the loaded promotions go only into
            // MyItemsSource.
            return Items;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
