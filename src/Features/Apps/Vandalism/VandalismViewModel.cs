/*
 * Loads vandalism records from ServiceApi when constructed and exposes them as a bindable
 * collection. The constructor starts the asynchronous load without awaiting it. Items is first set
 * to an empty collection, then replaced once the request completes, and each assignment raises
 * PropertyChanged so bound views refresh.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using VELVERO.Annotations;
using VELVERO.Models;
using VELVERO.Service;
using VELVERO.Features.Apps.Vandalism;

namespace VELVERO.Features.Apps.Vandalism
{
    public class VandalismViewModel: INotifyPropertyChanged
    {
        #region Properties
        private ObservableCollection<Models.Vandalism> _items;
        public ObservableCollection<Models.Vandalism> Items
        {
            get
            {
                return _items;
            }

            set
            {
                // Skips the notification when the assigned collection equals the current one, such
                // as the same instance.
                if (object.Equals(value, _items))
                    return;

                _items = value;
                OnPropertyChanged();
            }
        }
        #endregion Properties

        #region CommandsProperties
        #endregion CommandsProperties

        #region Initialization

        ServiceApi _apiServices = new ServiceApi();
        public VandalismViewModel()
        {

            getVandalismRecords();

        }

        /// <summary>
        /// Runs past the end of the constructor, so Items stays empty until the awaited call
        /// returns.
        /// </summary>
        async void getVandalismRecords()
        {
            Items = new ObservableCollection<Models.Vandalism>();
            var vandalism = await _apiServices.
                 GetVandalismListTask();

            var vandalismList = vandalism.ToList();
            foreach (var obj in vandalismList)
            {
                // Prefixes each record's imageUrl with a fixed server base address and stores the
                // result in latitude.
                obj.latitude = "http://203.0.113.10:5559/" + obj.imageUrl;
            }

            Items = vandalism;
        }
        #endregion Initialization

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call does nothing when no handler is subscribed.
            // CallerMemberName supplies the caller's name, for example "Items".
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion PropertyChanged
    }
}
