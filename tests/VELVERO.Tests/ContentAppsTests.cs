using Microsoft.Extensions.DependencyInjection;
using PhoneStandIn;
using Server;
using VELVERO.Features.Offline;
using Xunit;

namespace VELVERO.Tests;

/// <summary>Showmax, Premier League and investor relations.</summary>
[Collection("Phone")]
public class ContentAppsTests
{
    // Logs in, then opens the app again: with a valid session a HUAWEI phone below 7 starts on HomePage2 (App Connect, Showmax).
    static Phone Login(bool huawei6 = true)
    {
        var phone = huawei6 ? new Phone { Manufacturer = "HUAWEI", Version = new Version(6, 0) } : new Phone();
        phone.Start().WaitFor("Non Subscriber");
        phone.Tap("Login");
        phone.Type("Subscriber Number", "71234567");
        phone.Tap("Proceed");
        // The server prints SMS codes to the console instead of sending them, so the code is read
        // from the most recently added OTP.
        phone.Type("Enter OTP", State(phone).Otps.Values.Last().Code);
        phone.Tap("Verify");
        phone.WaitFor("Balance");
        if (huawei6) phone.Restart().WaitFor("showmaxb.png");
        return phone;
    }

    /// <summary>
    /// The server's State from its service container; tests read it and, in the history test, add
    /// to it while the app runs.
    /// </summary>
    static State State(Phone phone) => phone.Server.Services.GetRequiredService<State>();

    static void BuyShowmaxWithSmega(Phone phone, string pin, bool toAnotherNumber = true)
    {
        phone.Tap("showmaxb.png");
        phone.WaitFor("Showmax Mobile");
        phone.Tap("Showmax Mobile");
        if (toAnotherNumber)
        {
            // Index 1 of the recipient picker comes before typing another number; with
            // toAnotherNumber false the picker is left untouched, so the voucher goes to the own
            // number.
            phone.Pick("Select where", 1);
            phone.Type("Enter Phone Number", "72345678");
        }
        phone.Tap("NEXT");
        phone.Tap("SMEGA");
        phone.Tap("CONFIRM AND PAY");
        phone.Type("Smega Number", "71234567");
        phone.Type("Smega PIN", pin);
        phone.Tap("Purchase");
    }

    [Fact]
    public void ShowmaxVoucherPaidWithSmegaIsShownAndSentToTheOtherNumber()
    {
        using var phone = Login();
        var wallet = State(phone).Wallets.First(w => w.Number == "26771234567");
        var before = wallet.Balance;
        BuyShowmaxWithSmega(phone, "1234");
        var screen = phone.WaitFor("Showmax Voucher Code");
        var buy = State(phone).ShowmaxBuys.Single();
        Assert.Contains(buy.VoucherCode, screen);
        // The recipient is stored as typed, without the 267 prefix, unlike the own number checked
        // in the next test.
        Assert.Equal(("72345678", "Showmax Mobile"), (buy.SendTo, buy.Product.Name));
        // 49 is the price the test expects for Showmax Mobile.
        Assert.Equal(before - 49, wallet.Balance);
    }

    [Fact]
    public void WithNoRecipientPickedTheNextVoucherGoesToTheOwnNumber()
    {
        using var phone = Login();
        BuyShowmaxWithSmega(phone, "1234");
        phone.WaitFor("Showmax Voucher Code");
        phone.Restart().WaitFor("showmaxb.png");
        BuyShowmaxWithSmega(phone, "1234", toAnotherNumber: false);
        phone.WaitFor("Showmax Voucher Code");
        // First is the newest purchase, because each voucher is inserted at the front of
        // ShowmaxBuys.
        Assert.Equal("26771234567", State(phone).ShowmaxBuys.First().SendTo);
    }

    [Fact]
    public void AWrongSmegaPinBuysNoVoucher()
    {
        using var phone = Login();
        BuyShowmaxWithSmega(phone, "9999");
        Assert.Contains("Failed To Purchase: Wrong SMEGA number or PIN", phone.Screen());
        Assert.Empty(State(phone).ShowmaxBuys);
    }

    [Fact]
    public void ShowmaxHistoryListsTheSubscribersVouchers()
    {
        using var phone = Login();
        var s = State(phone);
        // Issued straight through State, skipping payment; Showmax[1] is the product the history
        // row shows at P99.00.
        var code = s.IssueShowmax(s.Find("26771234567"), s.Showmax[1], "26771234567");
        phone.Tap("showmaxb.png");
        phone.Tap("History");
        Assert.Contains($"{code} / Amount Paid: / P99.00", phone.WaitFor(code));
    }

    [Fact]
    public void PremierLeagueTeamShowsItsOwnPlayers()
    {
        using var phone = Login();
        phone.Tap("menu");
        phone.Tap("App Connect");
        phone.Tap("Premier League");
        phone.Tap("Teams");
        phone.WaitFor("Gaborone City");
        phone.Tap("Gaborone City");
        var screen = phone.WaitFor("Thabo Kgosi");
        // Any player from another team must be absent, so the page shows only the tapped team's
        // players.
        Assert.DoesNotContain(State(phone).Content["players"].AsArray().First(p => (string)p["teamName"] != "Gaborone City")["fullnames"].ToString(), screen);
    }

    [Fact]
    public void InvestorRelationsShowsThePriceAndInvestorNews()
    {
        using var phone = Login(huawei6: false);
        phone.Tap("menu");
        phone.Tap("Investor Relations");
        phone.WaitFor("4G reaches");
        // Line endings are normalised so the expected multi-line text matches on every platform.
        Assert.Contains("2.40 t\n2025-04-30\nCURRENT PRICE\n2.45 t", phone.Screen().ReplaceLineEndings("\n"));
        Assert.DoesNotContain("4G reaches", phone.Tap("Investor Relations"));
        phone.Tap("Full year results");
        Assert.Contains("NewsDetailPage \"Full year results 2024\"", phone.Screen());
    }

    [Fact]
    public void BackFromInvestorRelationsWithoutASessionGoesToTheOfflineMenu()
    {
        using var phone = new Phone().Start();
        phone.WaitFor("Non Subscriber");
        phone.Tap("Non Subscriber");
        phone.Tap("Investor");
        phone.WaitFor("2.45 t");
        phone.Back();
        phone.WaitFor("Non Subscriber Home");
        Assert.IsType<OffMenuPage>(phone.Page);
    }
}
