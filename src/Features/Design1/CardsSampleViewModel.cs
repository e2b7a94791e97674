/*
 * Backs a home screen with a banner carousel, a swipeable list of promotion cards, a fixed
 * data-usage chart and a set of balance labels, all exposed as bindable properties. The
 * constructor builds the carousel list, starts the promotion fetch and the balance fetch without
 * awaiting them, and wires two commands that move through or shrink the card list via
 * CurrentIndex. Both remote calls go through one ServiceApi instance. When they finish, Items,
 * Balances and the label properties are replaced, and each setter raises PropertyChanged so the
 * bound view refreshes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using VELVERO;
using VELVERO.Annotations;
using VELVERO.Models;
using VELVERO.Service;
using VELVERO.Helpers;
using Microcharts;
using SkiaSharp;
using System.Text.Json;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Acr.UserDialogs;


namespace VELVERO.Features.Design1
{
    public class CardsSampleViewModel : INotifyPropertyChanged
    {
        private int _currentIndex;
        private ObservableCollection<object> _items;
        private double _totalBalanceAmount;
        private ObservableCollection<Balance> _balances;
        private int _ImageCount = 500;
        private string _coreBalance;
        private string _coreName;
        private string _dataBalance;
        private string _dataName;
        private string _voiceBalance;
        private string _voiceName;
        private string _smsBalance;
        private string _smsName;
        private string _greetings;


        public CardsSampleViewModel()
        {            
            // Called for its side effect of filling CarouselItems, whose plain setter raises no
            // notification, so the list must exist before the view binds; the returned collection
            // is ignored here.
            GetCarouselItems();
            // Not awaited: GenerateData runs up to its first await and returns, so construction
            // continues while promotions load.
            GenerateData();
            // Items starts empty. If the slide-show call is still pending, GenerateData later
            // swaps in a new collection through the Items setter, which notifies the view.
            Items = new ObservableCollection<object>();
            Balances = new ObservableCollection<Balance>();
            // Fixed chart values, not fetched: 80 available against 20 used.
            Data = GetDataAvailabilityData();
            // The parameter must be a bool: true moves forward one card and false moves back one.
            // Moves are ignored while either running flag is set or when they would leave the
            // list. Example: with 3 items, CurrentIndex 2 and true gives 3, which is not below
            // Count, so the index stays at 2.
            PanPositionChangedCommand = new Command(o =>
            {
                if (IsAutoAnimationRunning || IsUserInteractionRunning)
                    return;

                var newValue = CurrentIndex + ((bool) o ? 1 : -1);
                if (newValue < 0 || newValue >= Items.Count)
                    return;

                CurrentIndex = newValue;
            });

            // Removes the card at CurrentIndex without changing CurrentIndex itself.
            RemoveCurrentItemCommand = new Command(() =>
            {
                if (!Items.Any())
                    return;

                Items.RemoveAt(CurrentIndex);
            });

            // Also not awaited, so the balance labels fill in once the call completes.
            GetBalances();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<HomeChartData> Data { get; set; }
        public ObservableCollection<CarouselItem> CarouselItems { get; set; }

        /// <summary>
        /// Field initializers run before the constructor body, so this instance is ready for the
        /// calls the constructor makes.
        /// </summary>
        private ServiceApi _apiServices = new ServiceApi();

        public ObservableCollection<CarouselItem> GetCarouselItems()
        {
            CarouselItems = new ObservableCollection<CarouselItem>()
            {
                new CarouselItem {ImageSource = "banner1.png"},
                new CarouselItem {ImageSource = "banner2.png"},
                new CarouselItem {ImageSource = "banner3.png"},
                new CarouselItem {ImageSource = "banner4.png"},
                new CarouselItem {ImageSource = "banner5.png"},
                new CarouselItem {ImageSource = "banner6.png"}
            };

            return CarouselItems;
        }

        /// <summary>
        /// Shows the nickname when the greeting response has one, and otherwise falls back to its
        /// dayState text.
        /// </summary>
        private async void GreetUser()
        {
            var getGreetings = await _apiServices.GetGreetingsTask();
            {

                if (!String.IsNullOrEmpty(getGreetings.nickname))
                {
                    Greetings = getGreetings.nickname;
                }
                else
                {
                    Greetings = getGreetings.dayState;
                }
            }
        }

        /// <summary>
        /// Matches each returned entry by its exact name and copies its display text into a label
        /// pair. If several entries share a name, the last one wins. The whole list is then
        /// published through Balances.
        /// </summary>
        public async void GetBalances()
        {
            var result = await _apiServices.GetBalancesTask();

            foreach (var balance in result)
            {
                // TotalBalanceAmount is set in every branch. Prepaid accounts always show
                // friendlyDisplay. Postpaid accounts with a totalBalance of 10000 or more show
                // "Unlimited Postpaid" with an empty label, so 12000 shows unlimited while 9999
                // shows the friendly display.
                if (balance.name == "Core Balance")
                {
                    if (Settings.isPrepaid)
                    {
                        TotalBalanceAmount = balance.totalBalance;
                        CoreBalance = balance.friendlyDisplay;
                        CoreName = "Balance: ";
                    }
                    else if(balance.totalBalance >= 10000)
                    {
                        TotalBalanceAmount = balance.totalBalance;
                        CoreBalance = "Unlimited Postpaid";
                        CoreName = "";
                    }
                    else
                    {
                        TotalBalanceAmount = balance.totalBalance;
                        CoreBalance = balance.friendlyDisplay;
                        CoreName = "Balance: ";
                    }
                }
                if (balance.name == "Data")
                {
                    DataBalance = balance.friendlyDisplay;
                    DataName = balance.name;
                }
                if (balance.name == "ON-NET Free Seconds")
                {
                    VoiceBalance = balance.friendlyDisplay;
                    VoiceName = balance.name;
                }
                if (balance.name == "SMS")
                {
                    SmsBalance = balance.friendlyDisplay;
                    SmsName = balance.name;
                }
            }
            Balances = result;
        }


        public ObservableCollection<Balance> Balances
        {
            get => _balances;
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check: any
                // new collection notifies, even one with the same contents.
                if (Equals(value, _balances))
                    return;
                _balances = value;
                OnPropertyChanged();
            }
        }

        public string CoreBalance
        {
            get => _coreBalance;
            set
            {
                // Like the other string setters, this skips notification when the value is
                // unchanged.
                if (value == _coreBalance) return;
                _coreBalance = value;
                OnPropertyChanged();
            }
        }

        public string CoreName
        {
            get => _coreName;
            set
            {
                if (value == _coreName) return;
                _coreName = value;
                OnPropertyChanged();
            }
        }

        public string Greetings
        {
            get => _greetings;
            set
            {
                if (value == _greetings) return;
                _greetings = value;
                OnPropertyChanged();
            }
        }
        public string DataBalance
        {
            get => _dataBalance;
            set
            {
                if (value == _dataBalance) return;
                _dataBalance = value;
                OnPropertyChanged();
            }
        }

        public string DataName
        {
            get => _dataName;
            set
            {
                if (value == _dataName) return;
                _dataName = value;
                OnPropertyChanged();
            }
        }

        public string VoiceBalance
        {
            get => _voiceBalance;
            set
            {
                if (value == _voiceBalance) return;
                _voiceBalance = value;
                OnPropertyChanged();
            }
        }

        public string VoiceName
        {
            get => _voiceName;
            set
            {
                if (value == _voiceName) return;
                _voiceName = value;
                OnPropertyChanged();
            }
        }

        public string SmsBalance
        {
            get => _smsBalance;
            set
            {
                if (value == _smsBalance) return;
                _smsBalance = value;
                OnPropertyChanged();
            }
        }

        public string SmsName
        {
            get => _smsName;
            set
            {
                if (value == _smsName) return;
                _smsName = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Keeps only promotions whose adLocation is exactly "POPUP". Each is wrapped in an
        /// anonymous object with source and overlayColor properties, so the card template must bind
        /// to those exact names.
        /// </summary>
        public async Task<ObservableCollection<object>> GenerateData()
        {
             ObservableCollection<object> items = new ObservableCollection<object>();
            ObservableCollection<Promotion> result = new ObservableCollection<Promotion>();
            result = await _apiServices.GetSlideShowTask();

            foreach (var model in result)
            {
                if (model.adLocation == "POPUP")
                {
                    items.Add(new
                    {
                        source = model.imageUrl,
                        overlayColor = Colors.DarkGreen
                    });
                }
            }
            // Copying into a new collection gives the setter a fresh reference, which guarantees a
            // change notification.
            Items = new ObservableCollection<object>(items);
            return Items;

        }

        private static ObservableCollection<HomeChartData> GetDataAvailabilityData()
        {
            return new ObservableCollection<HomeChartData>
            {
                new HomeChartData { Category = "Available", Value = 80 },
                new HomeChartData { Category = "Used", Value = 20 }
            };
        }

        public ICommand PanPositionChangedCommand { get; }
        public ICommand RemoveCurrentItemCommand { get; }

        /// <summary>
        /// Unlike the other setters, this one notifies on every assignment, including assignments
        /// of the same value.
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                _currentIndex = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentIndex)));
            }
        }

        /// <summary>
        /// These flags are only read in this class. They are set from outside to block pan-driven
        /// moves while an animation or a touch is in progress.
        /// </summary>
        public bool IsAutoAnimationRunning { get; set; }
        public bool IsUserInteractionRunning { get; set; }

        
        public ObservableCollection<object> Items
        {
            get => _items;
            set
            {
                if (Equals(value, _items))
                    return;
                _items = value;
                OnPropertyChanged();
            }
        }

        public double TotalBalanceAmount
        {
            get => _totalBalanceAmount;
            set
            {
                if (value.Equals(_totalBalanceAmount)) return;
                _totalBalanceAmount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName supplies the name of the property setter that calls this method, so
        /// setters pass no argument.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Holds the file name of a local banner image shown in the carousel.
    /// </summary>
    public class CarouselItem
    {
        public string ImageSource { get; set; }
    }
}
