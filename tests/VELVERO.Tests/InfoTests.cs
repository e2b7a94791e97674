/*
 * Drives the app through its information screens and asserts on the rendered screen text. Most
 * tests log in first. Menu logs in through SupportTests.LogIn, then opens one item of the side
 * menu, so every test except the offline one starts from a signed-in home page. Dialling a number
 * or opening a link is not performed. It appears in the screen text as a bracketed marker such as
 * [dialer] or [browser], and the assertions match that marker.
 */
using PhoneStandIn;
using VELVERO.Features.Account;
using VELVERO.Features.Offline;
using Xunit;

namespace VELVERO.Tests;

/// <summary>Promotions, contact us, about, terms, privacy policy, the offline menu, external links.</summary>
[Collection("Phone")]
public class InfoTests
{
    /// <summary>
    /// Returns the phone still running. The caller owns it and disposes it with using.
    /// </summary>
    static Phone Menu(string item)
    {
        var phone = SupportTests.LogIn(new Phone());
        phone.Tap("menu");
        phone.Tap(item);
        return phone;
    }

    [Fact]
    public void PromotionsListOffersAndCompetitionsApart()
    {
        using var phone = Menu("VELVERO Promotions");
        // The view model loads its banners from a task nothing awaits: wait for the value itself.
        Assert.EndsWith("img/banner2.png", phone.WaitFor(p => ((AcountViewModel)p.BindingContext).AppsBannerUrl));
        phone.Tap("Offers");
        var offers = phone.WaitFor("item \"Data deals\"");
        Assert.DoesNotContain("Win a phone", offers);
        Assert.Contains("CompetitionDetailPage \"Showmax on us\"", phone.Tap("Showmax on us"));
        // Back is tapped twice to leave the detail page and the Offers list before the
        // Competitions tab is tapped.
        phone.Back();
        phone.Back();
        phone.Tap("Competitions");
        var competitions = phone.WaitFor("item \"Win a phone\"");
        Assert.DoesNotContain("Data deals", competitions);
    }

    [Fact]
    public void ContactUsCallsACentre()
    {
        using var phone = Menu("Contact Us");
        Assert.Contains("[dialer] 102", phone.Tap("item \"102\""));
    }

    [Fact]
    public void AboutUsReads()
    {
        using var phone = Menu("About Us");
        Assert.Contains("Kestrel Signal Company (VELVERO)", phone.Screen());
    }

    [Fact]
    public void TermsOpenFromRecharge()
    {
        using var phone = SupportTests.LogIn(new Phone());
        // The terms are reached from the recharge screen, which opens from its image button, not
        // from the side menu.
        phone.Tap("topupnow.png");
        Assert.Contains("TERMS AND CONDITIONS", phone.Tap("Terms and Conditions"));
    }

    [Fact]
    public void PrivacyPolicyReads()
    {
        using var phone = Menu("Privacy Policy");
        Assert.Contains("PRIVACY POLICY", phone.Screen());
    }

    [Fact]
    public void OfflineMenuWithoutAnAccount()
    {
        using var phone = new Phone().Start();
        phone.WaitFor("Non Subscriber");
        Assert.Contains("img/ad2.png", phone.Tap("Non Subscriber"));
        Assert.Contains("Kalahari Linkworks Limited", phone.Tap("About"));
        phone.Back();
        phone.Tap("Investor");
        phone.Back();
        // After About and Investor are each closed with Back, the offline menu must be the current
        // page again.
        Assert.IsType<OffMenuPage>(phone.Page);
        Assert.Contains("[browser] https://www.facebook.com/examplecompany/", phone.Tap("Facebook"));
    }

    [Fact]
    public void TheWebsiteLinkOpensTheBrowser()
    {
        using var phone = Menu("Visit utility-portal.example");
        Assert.Contains("[browser] https://www.utility-portal.example/", phone.Screen());
    }
}
