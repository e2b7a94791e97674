/*
 * Loads prepaid offers for data binding. The constructor first sets an empty collection, then
 * starts an asynchronous fetch from the service. When the fetch returns, its result replaces the
 * whole collection through the property setter, which raises PropertyChanged so bound views switch
 * to the new instance.
 */
using VELVERO.Service;
using System;
using VELVERO.Models;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VELVERO.Annotations;
using System.Runtime.CompilerServices;

namespace VELVERO.Features.Apps.FastConnect
{
    public class ViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<Offers> _prepaidOffersCollection;

        public ObservableCollection<Offers> PrepaidOffersCollection
        {
            get { return _prepaidOffersCollection; }
            set
            {
                // Assigning the same instance again raises no notification.
                if (Equals(value, _prepaidOffersCollection)) return;
                _prepaidOffersCollection = value;
                OnPropertyChanged(nameof(PrepaidOffersCollection));
            }
        }
        ServiceApi _apiServices = new ServiceApi();
        public ViewModel()
        {
          
                PrepaidOffersCollection = new ObservableCollection<Offers>();
            
            // The constructor returns before the fetch completes, so bindings first see the empty
            // collection.
            GenerateData();


        }

        private async void GenerateData()
        {
            ObservableCollection<Offers> prepaidOffers = new ObservableCollection<Offers>();
            prepaidOffers = await _apiServices.GetPrepaidOffersTask();

              
                // This swaps the instance rather than adding items, so only the setter's
                // PropertyChanged refreshes views.
                PrepaidOffersCollection = prepaidOffers;
            
                       
            
        }




        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The event is null when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
