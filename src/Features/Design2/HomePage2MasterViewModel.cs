/*
 * Builds the fixed list of entries for a navigation menu, where each entry pairs a title and icon
 * file with the page type to open. The list is filled once in the constructor, and change
 * notification is available through the standard property-changed event.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using VELVERO.Features.Account;
using VELVERO.Features.Promotions;
using VELVERO.Features.Apps.Investor;
using VELVERO.Features.Apps.SpeedTest;
using VELVERO.Features.About;
using VELVERO.Features.Contact;
using VELVERO.Features.Login.LoginScreen;
using VELVERO.Features.KYC;


namespace VELVERO.Features.Design2
{
    class HomePage2MasterViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// An auto-property setter raises no PropertyChanged, so a bound view only sees items added
        /// or removed in the existing collection, not a replacement of the whole collection.
        /// </summary>
        public ObservableCollection<HomePage2MenuItem> Items { get; set; }

        public HomePage2MasterViewModel()
        {
            // Entries appear in the order written here, not sorted by Id, so Id 11 (KYC) shows
            // before Id 9. Ids are not contiguous (4, 6–8 and 12 are absent).
            Items = new ObservableCollection<HomePage2MenuItem>(new[]
            {
                new HomePage2MenuItem { Id = 0, Title = "Home",Image="ic_home.png",TargetType=typeof(HomePage2) },
                new HomePage2MenuItem { Id = 1, Title = "My Accounts",Image="ic_account.png",TargetType=typeof(AccountsMenuPage)},
                new HomePage2MenuItem { Id = 2, Title = "App Connect",Image="ic_apps.png",TargetType=typeof(AppsMenuPage) },
                new HomePage2MenuItem { Id = 3, Title = "VELVERO Promotions",Image="ic_promotions.png",TargetType = typeof(PromotionsMenuPage) },
                new HomePage2MenuItem { Id = 5, Title = "VELVERO Shops",Image="ic_myshops.png",TargetType = typeof(StoreList) },
                new HomePage2MenuItem { Id = 11, Title = "KYC",Image="ic_kyc.png",TargetType = typeof(KYCMenuPage) },
                new HomePage2MenuItem { Id = 9, Title = "Investor Relations",Image="ic_investor",TargetType=typeof(StocksPage) },
                new HomePage2MenuItem { Id = 10, Title = "Speed Test",Image="ic_speedometer",TargetType=typeof(OklarPage) },
                new HomePage2MenuItem { Id = 13, Title = "About us" ,Image="ic_aboutus.png",TargetType=typeof(AboutUsPage)},
                new HomePage2MenuItem { Id = 14, Title = "Contact us" ,Image="ic_contactus.png",TargetType=typeof(ContactUsPage)},
                new HomePage2MenuItem { Id = 15, Title = "Logout" ,Image="ic_logout.png",TargetType=typeof(LoginScreen)},
            });
        }
        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling member's name, so a call from a property setter
        /// named Items passes "Items".
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The event is null when no handler is subscribed, and invoking it then would throw.
            if (PropertyChanged == null)
                return;

            PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
