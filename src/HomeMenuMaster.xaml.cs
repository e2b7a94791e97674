using VELVERO.Features.Account;
using VELVERO.Features.Promotions;
using VELVERO.Features.KYC;
using VELVERO.Features.Apps.Investor;
using VELVERO.Features.Apps.SpeedTest;
using VELVERO.Features.About;
using VELVERO.Features.Contact;

namespace VELVERO;

/// <summary>
/// The menu of the HomeMenu flyout; HomeMenu opens the picked item's page as the detail.
/// </summary>
public partial class HomeMenuMaster : ContentPage
{
    public ListView ListView => MenuItemsListView;

    public HomeMenuMaster()
    {
        InitializeComponent();
        MenuItemsListView.ItemsSource = new List<HomeMenuMenuItem>
        {
            new HomeMenuMenuItem { Title = "Home", TargetType = typeof(HomeMenuDetail) },
            new HomeMenuMenuItem { Title = "My Accounts", TargetType = typeof(AccountsMenuPage) },
            new HomeMenuMenuItem { Title = "App Connect", TargetType = typeof(AppsMenuPage) },
            new HomeMenuMenuItem { Title = "VELVERO Promotions", TargetType = typeof(PromotionsMenuPage) },
            new HomeMenuMenuItem { Title = "VELVERO Shops", TargetType = typeof(StoreList) },
            new HomeMenuMenuItem { Title = "KYC", TargetType = typeof(KYCMenuPage) },
            new HomeMenuMenuItem { Title = "Investor Relations", TargetType = typeof(StocksPage) },
            new HomeMenuMenuItem { Title = "Speed Test", TargetType = typeof(OklarPage) },
            new HomeMenuMenuItem { Title = "About us", TargetType = typeof(AboutUsPage) },
            new HomeMenuMenuItem { Title = "Contact us", TargetType = typeof(ContactUsPage) },
        };
    }
}

/// <summary>An entry of the HomeMenu flyout: its text and the page it opens.</summary>
public class HomeMenuMenuItem
{
    public string Title { get; set; }
    public Type TargetType { get; set; }
}

/// <summary>The first detail page of the HomeMenu flyout: the home dashboard.</summary>
public class HomeMenuDetail : Pages.Home
{
}
