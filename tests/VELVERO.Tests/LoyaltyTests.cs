/*
 * Checks the loyalty programme screens against the server's Cvm data, reached from the Design-2
 * home. Home logs in by OTP on a phone that reports a HUAWEI below 7, then restarts it so that the
 * kept session opens HomePage2. Profile opens a member's profile through the button that
 * subscriber has. Tests compare the screen text with point totals read through Points.
 */
using Microsoft.Extensions.DependencyInjection;
using PhoneStandIn;
using Server;
using VELVERO.Features.Apps.CVM;
using Xunit;

namespace VELVERO.Tests;

/// <summary>The loyalty programme, from the Design-2 home (HomePage2), which a HUAWEI below 7 opens on a valid session.</summary>
[Collection("Phone")]
public class LoyaltyTests
{
    /// <summary>
    /// Kago starts with 1200 points and Neo with 300, the values Profile waits for. ZEN-4821 is the
    /// code shared from Kago's profile.
    /// </summary>
    const string Kago = "26771234567", Neo = "26772345678";

    static Loyalty Cvm(Phone phone) => phone.Server.Services.GetRequiredService<State>().Cvm;
    /// <summary>
    /// Single throws if the number has no profile or more than one.
    /// </summary>
    static int Points(Phone phone, string number) => Cvm(phone).Profiles.Single(p => p.Number == number).Points;

    // Logs in by OTP, then opens the app again: the session kept, its home is HomePage2.
    static Phone Home(string number)
    {
        var phone = new Phone { Manufacturer = "HUAWEI", Version = new Version(6, 0) }.Start();
        phone.WaitFor("Non Subscriber");
        phone.Tap("Login");
        // number[3..] drops the 267 prefix for the login field, so 26774123456 is typed as
        // 74123456.
        phone.Type("Subscriber Number", number[3..]);
        phone.Tap("Proceed");
        phone.WaitFor("Verify");
        phone.Type("Enter OTP", phone.Server.Services.GetRequiredService<State>().Otps.Values.Last().Code);
        phone.Tap("Verify");
        phone.WaitFor("AppShell");
        // After the restart, the kept session and the device check together open HomePage2 instead
        // of the shell.
        phone.Restart();
        phone.WaitFor("HomePage2Detail");
        return phone;
    }

    // The SMS button of a prepaid subscriber, the Pasela one of a postpaid: both open the profile of a member.
    static Phone Profile(string number)
    {
        var phone = Home(number);
        phone.Tap(number == Kago ? "smsunclicked.png" : "paselaunclicked.png");
        phone.WaitFor(number == Kago ? "1200" : "300");
        return phone;
    }

    [Fact]
    public void ANonMemberJoinsFromTheAppConnectTile()
    {
        using var phone = Home("26774123456");
        phone.Tap("menu");
        phone.Tap("App Connect");
        Assert.Contains("Subscribe to Zennodor?", phone.Tap("Zennodor"));
        phone.Answer("Subscribe");
        phone.WaitFor("Reward Points");
        Assert.IsType<ShowProfilePage>(phone.Page);
        // A member who has just joined has zero points.
        Assert.Equal(0, Points(phone, "26774123456"));
    }

    [Fact]
    public void SpinningTheWheelClaimsAReward()
    {
        using var phone = Profile(Kago);
        var screen = phone.Tap("1");
        Assert.IsType<SpinSuccessPage>(phone.Page);
        Assert.Contains(Cvm(phone).Rewards, r => screen.Contains(r.Description));
        // A spin records today as the profile's last spin date.
        Assert.Equal(DateTime.Today, Cvm(phone).Profiles.Single(p => p.Number == Kago).LastSpin?.Date);
    }

    [Fact]
    public void RedeemingAWeekPackageCostsItsPoints()
    {
        using var phone = Profile(Kago);
        phone.Tap("REDEEM POINTS");
        // Picking index 2 in the payment-method picker leaves the 500MB package out of the list.
        Assert.DoesNotContain("500MB data", phone.Pick("Select Payment Method", 2));
        phone.Tap("1GB data");
        Assert.Contains("Successfully redeemed!", phone.Tap("CONFIRM AND REDEEM"));
        // 1200 - 500 = 700, so the 1GB package costs 500 points.
        Assert.Equal(700, Points(phone, Kago));
    }

    [Fact]
    public void RedeemingWithTooFewPointsIsRefused()
    {
        using var phone = Profile(Neo);
        phone.Tap("REDEEM POINTS");
        phone.Tap("1GB data");
        Assert.Contains("Failed To Redeem: Insufficient points", phone.Tap("CONFIRM AND REDEEM"));
        // Neo's 300 points are too few, and the balance is left unchanged.
        Assert.Equal(300, Points(phone, Neo));
    }

    [Fact]
    public void ACampaignOfferIsRedeemed()
    {
        using var phone = Profile(Kago);
        phone.Tap("CAMPAIGN OFFERS");
        phone.Tap("Free 50 SMS");
        Assert.Contains("Your request is being processed!", phone.Tap("CONFIRM AND REDEEM"));
        // After the confirm, C8 is expected among the profile's redeemed entries.
        Assert.Contains("C8", Cvm(phone).Profiles.Single(p => p.Number == Kago).Redeemed);
    }

    [Fact]
    public void PointsAreTransferredToAnotherMember()
    {
        using var phone = Profile(Kago);
        phone.Tap("TRANSFER POINTS");
        phone.Type("1", Neo);
        phone.Type("2", "150");
        Assert.Contains("Successfully transferred!", phone.Tap("Transfer Points"));
        // 150 points move from 1200 and onto 300, giving 1050 and 450.
        Assert.Equal((1050, 450), (Points(phone, Kago), Points(phone, Neo)));
    }

    [Fact]
    public void TransferringMorePointsThanHeldIsRefused()
    {
        using var phone = Profile(Neo);
        phone.Tap("TRANSFER POINTS");
        phone.Type("1", Kago);
        phone.Type("2", "500");
        // 500 is more than Neo's 300 points.
        Assert.Contains("Failed To Transfer : Insufficient points", phone.Tap("Transfer Points"));
    }

    [Fact]
    public void MyReferralCodeIsShownAndShared()
    {
        using var phone = Profile(Kago);
        phone.Tap("REFERRAL CODE");
        Assert.Contains("[share] Share Referral Code: ZEN-4821", phone.Tap("SHARE CODE"));
    }

    [Fact]
    public void AnotherMembersReferralCodeCreditsBoth()
    {
        using var phone = Profile(Neo);
        phone.Tap("GET CODE");
        phone.Type("1", "ZEN-4821");
        Assert.Contains("Success: 100 points awarded", phone.Tap("Submit"));
        // Both members gain 100 points: 1200 becomes 1300 and 300 becomes 400.
        Assert.Equal((1300, 400), (Points(phone, Kago), Points(phone, Neo)));
    }

    [Fact]
    public void MyOwnReferralCodeIsRefused()
    {
        using var phone = Profile(Kago);
        phone.Tap("GET CODE");
        phone.Type("1", "ZEN-4821");
        Assert.Contains("Error: You cannot use your own code", phone.Tap("Submit"));
    }

    [Fact]
    public void TransactionsAreListedAndFiltered()
    {
        using var phone = Profile(Kago);
        Assert.Contains("Points earned on recharges / 0 / 1200", phone.Tap("TRANSACTIONS"));
        // Sort option 2 leaves no entries, so the empty message shows.
        Assert.Contains("No transactions yet", phone.Pick("Sort", 2));
    }

    [Fact]
    public void UnsubscribingRemovesTheProfile()
    {
        using var phone = Profile(Kago);
        phone.Tap("UNSUBSCRIBE");
        Assert.Contains("Success: You have left Zennodor", phone.Answer("un-subscribe"));
        Assert.DoesNotContain(Cvm(phone).Profiles, p => p.Number == Kago);
    }
}
