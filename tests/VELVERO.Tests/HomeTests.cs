/*
 * Drives a simulated phone logged in as the prepaid or postpaid subscriber, taps through the home,
 * flyout and accounts screens, and checks both the screen text each tap returns and the server's
 * State records. MyAccounts logs in and leaves the phone on the accounts menu. Opens taps one item
 * and checks the page name on the first screen line. EachOpens repeats that after a restart for
 * every tile. Several tests change State objects directly or read them back, so they use the
 * server instance that belongs to the same phone. The Phone collection keeps these tests from
 * running in parallel with each other.
 */
using Microsoft.Extensions.DependencyInjection;
using PhoneStandIn;
using Server;
using Xunit;

namespace VELVERO.Tests;

/// <summary>Balances, account details, profile photo, roaming, history and the home screens' menus.</summary>
[Collection("Phone")]
public class HomeTests
{
    /// <summary>
    /// Local subscriber numbers; the State lookups below use the same numbers with a 267 prefix.
    /// </summary>
    const string Prepaid = "71234567", Postpaid = "72345678";

    /// <summary>
    /// Resolves the State service from the phone's own server container, so tests read and change
    /// the objects the server works with; GetRequiredService throws if none is registered.
    /// </summary>
    static State State(Phone phone) => phone.Server.Services.GetRequiredService<State>();

    /// <summary>
    /// Logs in as the given number and opens My Accounts through the flyout; the caller owns and
    /// disposes the returned phone.
    /// </summary>
    static Phone MyAccounts(string number)
    {
        var phone = LoginTests.Login(number);
        phone.Tap("menu");
        phone.Tap("My Accounts");
        return phone;
    }

    [Fact]
    public void BalancesShowOnHomeAndInTheBalancesList()
    {
        // With no number, login lands on the prepaid account, as the 26771234567 label shows.
        using var phone = LoginTests.Login();
        Assert.Contains("Prepaid - 26771234567", phone.WaitFor("P125.50"));
        phone.Tap("menu");
        phone.Tap("My Accounts");
        Assert.Contains("item \"Data / 2.0 GB\"", phone.Tap("Balances"));
    }

    [Fact]
    public void PullToRefreshOnTheHuaweiHomeShowsTheNewBalance()
    {
        using var phone = LoginTests.Login(Postpaid);
        (phone.Manufacturer, phone.Version) = ("HUAWEI", new Version(6, 0));
        phone.Restart();
        phone.WaitFor("Unlimited Postpaid");
        // Changes only the server-side total; "P80.00" can appear only if the refresh gesture
        // fetches the balance again.
        State(phone).Core(State(phone).Find("26772345678")).Total = 80;
        Assert.Contains("P80.00", phone.Tap("pull to refresh"));

        // The app restarts offline and backs out, and the internet comes back before the next
        // refresh, which then must not crash.
        phone.SetInternet(false);
        phone.Restart();
        phone.Back();
        phone.SetInternet(true);
        Assert.DoesNotContain("[crash]", phone.Tap("pull to refresh"));
    }

    [Fact]
    public void AccountDetailsListTheSubscribersOwnRecord()
    {
        using var phone = MyAccounts(Postpaid);
        phone.Tap("Account Details");
        var screen = phone.WaitFor("Neo Dintwe");
        Assert.Contains("Mobile Number / 26772345678", screen);
        Assert.Contains("Account Type / PostPaid", screen);
    }

    [Fact]
    public void GalleryPhotoBecomesTheProfileImage()
    {
        using var phone = MyAccounts(Prepaid);
        phone.Tap("Account Details");
        var png = Path.GetTempFileName();
        // Writes fixed image bytes to a temp file, which Photo supplies as the picture that the
        // gallery choice returns.
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
        phone.Photo(png);
        phone.Tap("img/avatar.png");
        var screen = phone.Answer("Select from Gallery");
        // Read after the gallery answer, so it is the stored image address; it must contain the
        // subscriber number and also appear on the screen.
        var url = State(phone).Find("26771234567").ImageUrl;
        Assert.Contains("profile/26771234567", url);
        Assert.Contains(url, screen);
        phone.Back();
        Assert.Contains("P125.50", phone.Tap("Balances"));
        File.Delete(png);
    }

    [Fact]
    public void RoamingTogglesAndOpeningItsPageLeavesItAsItIs()
    {
        using var phone = MyAccounts(Prepaid);
        // The live State record, so the toggles below show up on it without a new lookup.
        var me = State(phone).Find("26771234567");
        phone.Tap("Account Details");
        phone.WaitFor("Roaming Status / Inactive");
        phone.Tap("Roaming Status");
        phone.Toggle("Roaming");
        Assert.True(me.Roaming);
        phone.Back();
        phone.Back();
        phone.Tap("Account Details");
        phone.WaitFor("Roaming Status / Active");
        // Opening the page a second time must leave the flag Active; only the toggle changes it.
        phone.Tap("Roaming Status");
        Assert.True(me.Roaming);
        phone.Toggle("Roaming");
        Assert.False(me.Roaming);
    }

    [Fact]
    public void HistoryListsAVoucherRechargeJustMade()
    {
        using var phone = LoginTests.Login();
        phone.Tap("recharge_main.png");
        phone.Tap("Voucher");
        // A 16-digit voucher code; the history below expects a 10.00 recharge from it.
        phone.Type("Number", "3456789012345678");
        phone.Tap("Recharge");
        phone.Answer("ok");
        phone.Back();
        phone.Tap("menu");
        phone.Tap("My Accounts");
        // The pattern needs the history header, then a bracketed index, then the voucher item with
        // amount 10.00.
        Assert.Matches("Transaction Date\\s+\\[\\d+\\] item \"VOUCHER RECHARGE / 10.00 /", phone.Tap("Account History"));
    }

    static void Opens(Phone phone, string menu, string item, string page)
    {
        // A null menu means the item can already be tapped on the current screen.
        if (menu != null) phone.Tap(menu);
        // Only the first screen line counts, and spaces on both sides make the name match whole: "
        // Home " does not match "HomePage2Detail".
        Assert.Contains($" {page} ", phone.Tap(item).Split('\n')[0] + " ");
    }

    [Fact]
    public void AppShellMenuBellAndCloseOpenTheirPages()
    {
        using var phone = LoginTests.Login(Postpaid);
        Opens(phone, null, "bellregular.png", "Notifications");
        phone.Back();
        foreach (var (item, page) in new[] { ("My Accounts", "AccountsMenuPage"), ("Recharge", "CreditVendPage"), ("VELVERO Promotions", "PromotionsMenuPage"),
            ("Investor Relations", "StocksPage"), ("VELVERO Shops", "StoreList"), ("KYC", "KYCMenuPage"), ("Contact Us", "ContactUsPage"),
            ("Speed Test", "OklarPage"), ("Privacy Policy", "PrivacyPolicy"), ("About Us", "AboutUs"), ("Home", "Home") })
            Opens(phone, "menu", item, page);
        phone.Tap("menu");
        // This flyout entry opens the browser instead of a page.
        Assert.Contains("[browser] https://www.utility-portal.example/", phone.Tap("Visit utility"));
        phone.Tap("menu");
        // Closing the flyout must leave the Home page current.
        Assert.DoesNotContain("[crash]", phone.Tap("cross.png"));
        Assert.IsType<Pages.Home>(phone.Page);
    }

    // Each from a fresh start of the app (several of these pages swallow the back button or replace the main page).
    static void EachOpens(Phone phone, string menu, params (string Item, string Page)[] tiles)
    {
        foreach (var (item, page) in tiles)
        {
            // A restart before each tile starts it from the app's main page every time.
            phone.Restart();
            // Opens the flyout so that Opens can then tap the named menu entry (such as "App
            // Connect") and then the tile.
            if (menu != null) phone.Tap("menu");
            Opens(phone, menu, item, page);
        }
    }

    [Fact]
    public void HomeShortcutsOpenTheirPages()
    {
        using var phone = LoginTests.Login(Postpaid);
        // Home shortcuts; three of them lead to RechargePage.
        EachOpens(phone, null, ("topupnow.png", "RechargePage"), ("recharge_main.png", "RechargePage"), ("paybills.png", "StartPaymentPage"),
            ("data.png", "BuyPage"), ("store.png", "StoreList"), ("speed.png", "OklarPage"), ("vandalism.png", "VandalismPageStep1"),
            ("fastconnect.png", "PrepaidOffersPage"), ("Buy Data", "BuyDetailsPage"), ("Recharge", "RechargePage"));
    }

    [Fact]
    public void AccountsMenuTilesOpenTheirPages()
    {
        using var phone = MyAccounts(Postpaid);
        foreach (var (item, page) in new[] { ("Account Details", "AccountDetailsPage"), ("Balances", "BalancesPage"), ("Account History", "ConnectHistory"),
            ("Other Accounts", "SelectAccountPage"), ("Prepaid Electricity", "CreditVendPage"), ("Recharge", "RechargePage"), ("View Bill", "PayPage") })
        {
            Opens(phone, null, item, page);
            // Back returns to the accounts menu so the next tile can be tapped.
            phone.Back();
        }
    }

    [Fact]
    public void HuaweiHomeItsFlyoutAndAppConnectTilesOpenTheirPages()
    {
        using var phone = LoginTests.Login(Prepaid);
        (phone.Manufacturer, phone.Version) = ("HUAWEI", new Version(6, 0));
        // The app restarts with the manufacturer and version set above.
        phone.Restart();
        foreach (var (item, page) in new[] { ("Home", "HomePage2Detail"), ("My Accounts", "AccountsMenuPage"), ("App Connect", "AppsMenuPage"),
            ("VELVERO Promotions", "PromotionsMenuPage"), ("VELVERO Shops", "StoreList"), ("KYC", "KYCMenuPage"), ("Investor Relations", "StocksPage"),
            ("Speed Test", "OklarPage"), ("About us", "AboutUsPage"), ("Contact us", "ContactUsPage") })
            Opens(phone, "menu", item, page);
        EachOpens(phone, "App Connect", ("Speed Test", "OklarPage"), ("Premier League", "PremierLeagueMenuPage"), ("Self Care", "ChatPage"),
            ("Store Locator", "StoreList"), ("Vandalism", "VandalismPageStep1"), ("Showmaxb", "ShowmaxPackagesPage"), ("Fast Connect", "PrepaidOffersPage"));
        EachOpens(phone, null, ("Balance:", "BalancesPage"), ("buyunclicked.png", "BuyPage"), ("speedunclicked.png", "OklarPage"),
            ("showmaxb.png", "ShowmaxPackagesPage"), ("quickyc.png", "RechargePage"), ("shopsc.png", "StoreList"), ("smsunclicked.png", "ShowProfilePage"));
        // Logout is tapped after a fresh restart, from a newly opened flyout.
        phone.Restart();
        Opens(phone, "menu", "Logout", "LoginScreen");
    }
}
