/*
 * Exercises the subscriber's shopping flows on the phone: bill payment, airtime and voucher
 * recharge, data bundles, Fast Connect, electricity and SMEGA wallet payment. Tests sign in
 * through LogIn's account-number path, drive the screens, and check the text a step returns, the
 * phone's current Page type, or balances read back through State. For card payments, Url pulls the
 * /pay/card/ link out of the screen; one test posts to that link to complete the payment before
 * checking the bill. Recharge and PayWithSmega build the recharge form with a chosen payment
 * method index and amount.
 */
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using PhoneStandIn;
using Server;
using Xunit;

namespace VELVERO.Tests;

/// <summary>Bills, airtime and voucher recharge, bundles, Fast Connect, electricity, SMEGA.</summary>
[Collection("Phone")]
public class ShopTests
{
    // Logs in with the account number instead of an SMS code (the OTP modal accepts either).
    static Phone LogIn(string number = "71234567", string account = "ACC100001")
    {
        // The wait for the Non Subscriber entry makes sure the start screen is up before Login is
        // tapped. The inputs are addressed as "1" and "2" as the phone exposes them, and the final
        // wait on Shortcuts marks the home screen.
        var phone = new Phone().Start();
        phone.WaitFor("Non Subscriber");
        phone.Tap("Login");
        phone.Type("1", number);
        phone.Toggle("2");
        phone.Tap("Proceed");
        phone.Tap("Account Number");
        phone.Tap("Verify");
        phone.Type("2", account);
        phone.Tap("Verify");
        phone.WaitFor("Shortcuts");
        return phone;
    }

    static State State(Phone phone) => phone.Server.Services.GetRequiredService<State>();

    static string Url(string screen) => Regex.Match(screen, @"http://\S+/pay/card/PR-\d+").Value;

    /// <summary>
    /// method is the index in the payment picker; the screen returned after the NotSelected.png tap
    /// is what tests read for amount validation.
    /// </summary>
    static string Recharge(Phone phone, int method, string amount)
    {
        phone.Tap("recharge_main.png");
        phone.Pick("Select Payment Method", method);
        phone.Type("airtime", amount);
        return phone.Tap("NotSelected.png");
    }

    static void PayWithSmega(Phone phone, string pin)
    {
        // Uses method index 1 and 30 pula; fields "5" and "6" take the paying number and the PIN,
        // so the PIN decides between approval and rejection.
        Recharge(phone, 1, "30");
        phone.Tap("Recharge");
        phone.Type("5", "71234567");
        phone.Type("6", pin);
        phone.Tap("Purchase");
    }

    [Fact]
    public void ViewBillShowsTheBillAmount()
    {
        using var phone = LogIn("72345678", "ACC100002");
        phone.Tap("menu");
        phone.Tap("My Accounts");
        Assert.Contains("350.75", phone.Tap("View Bill"));
    }

    [Fact]
    public void PayingTheBillByCardLowersItOnceTheCardPageIsPaid()
    {
        using var phone = LogIn("72345678", "ACC100002");
        phone.Tap("paybills.png");
        phone.Type("Amount", "100");
        phone.Pick("Select Payment Method", 0);
        phone.Tap("NotSelected.png");
        var url = Url(phone.Tap("Make Payment"));
        // Posting to the card link completes the payment, and only then does the bill fall from
        // 350.75 to 250.75 for the 100 paid. Wait blocks because the test is synchronous.
        new HttpClient().PostAsync(url, null).Wait();
        Assert.Equal(250.75m, State(phone).Find("26772345678").Bill.Balance);
    }

    [Fact]
    public void ABillRefusedForAWalletPaymentStaysOnThePaymentPage()
    {
        using var phone = LogIn();
        phone.Tap("paybills.png");
        phone.Type("Amount", "100");
        phone.Pick("Select Payment Method", 1);
        phone.Tap("NotSelected.png");
        Assert.Contains("Failed to make payment", phone.Tap("Make Payment"));
        // Staying on StartPaymentPage shows that the refusal keeps the user on the payment form.
        Assert.Equal("StartPaymentPage", phone.Page.GetType().Name);
    }

    [Fact]
    public void AirtimeRechargeAsksForAPaymentMethodThenShowsTheCardPage()
    {
        using var phone = LogIn();
        phone.Tap("recharge_main.png");
        phone.Type("airtime", "50");
        phone.Tap("NotSelected.png");
        // With no method picked, the tap must warn, and the screen text must carry no [crash]
        // marker.
        var screen = phone.Tap("Recharge");
        Assert.Contains("Please select a payment method", screen);
        Assert.DoesNotContain("[crash]", screen);
        phone.Pick("Select Payment Method", 0);
        Assert.Contains("[web] http", phone.Tap("Recharge"));
        Assert.Equal("QuikRechargePage", phone.Page.GetType().Name);
    }

    [Fact]
    public void ANumberTypedThenSwitchedOffIsNotTheOneRecharged()
    {
        using var phone = LogIn();
        phone.Tap("recharge_main.png");
        // The switch is turned on to enter another number and then off again, so the one payment
        // created must target the subscriber's own 26771234567, not the typed 72345678.
        phone.Toggle("switch");
        phone.Type("Enter Rechange Number", "72345678");
        phone.Toggle("switch");
        phone.Pick("Select Payment Method", 0);
        phone.Type("airtime", "50");
        phone.Tap("NotSelected.png");
        phone.Tap("Recharge");
        Assert.Equal("26771234567", State(phone).Payments.Values.Single().Target);
    }

    [Fact]
    public void ALoneDecimalPointIsNoAmount()
    {
        using var phone = LogIn();
        phone.Tap("recharge_main.png");
        phone.Tap("NotSelected.png");
        // A lone decimal point must not crash and must leave Recharge disabled.
        var screen = phone.Type("airtime", ".");
        Assert.DoesNotContain("[crash]", screen);
        Assert.Contains("button \"Recharge\" (disabled)", screen);
    }

    [Fact]
    public void RechargeAmountUnderFiveIsRefused()
    {
        using var phone = LogIn();
        // 3 is below the 5 pula minimum, so the warning shows and Recharge stays disabled.
        var screen = Recharge(phone, 0, "3");
        Assert.Contains("Enter a minimum of 5 pula", screen);
        Assert.Contains("button \"Recharge\" (disabled)", screen);
    }

    [Fact]
    public void VoucherRechargeAddsItsValueOnce()
    {
        using var phone = LogIn();
        phone.Tap("recharge_main.png");
        phone.Tap("Voucher");
        phone.Type("Number", "1234567890123456");
        Assert.Contains("being processed", phone.Tap("Recharge"));
        phone.Answer("ok");
        // Sending the same voucher again is refused as incorrect, and the core total must show a
        // single credit.
        Assert.Contains("incorrect", phone.Tap("Recharge"));
        Assert.Equal(145.50m, State(phone).Core(State(phone).Find("26771234567")).Total);
    }

    [Fact]
    public void VoucherOfFifteenDigitsCannotBeSent()
    {
        using var phone = LogIn();
        phone.Tap("recharge_main.png");
        phone.Tap("Voucher");
        // Fifteen digits, one short of the 16 accepted in the test above, keep Recharge disabled.
        Assert.Contains("button \"Recharge\" (disabled)", phone.Type("Number", "123456789012345"));
    }

    [Fact]
    public void BundleBoughtWithAirtime()
    {
        using var phone = LogIn();
        phone.Tap("data.png");
        phone.Tap("Data");
        phone.Pick("Select bundle", 0);
        Assert.Contains("Bundle offer added", phone.Tap("Buy"));
        // Picker index 0 is the first bundle; it is paid from airtime, so the core total read
        // through State drops to 100.50.
        Assert.Equal(100.50m, State(phone).Core(State(phone).Find("26771234567")).Total);
    }

    [Fact]
    public void BundleDearerThanTheBalanceIsRefused()
    {
        // 74123456 with ACC100004 is a subscriber whose funds cannot cover the first bundle.
        using var phone = LogIn("74123456", "ACC100004");
        phone.Tap("data.png");
        phone.Tap("Data");
        phone.Pick("Select bundle", 0);
        Assert.Contains("You do not have enough funds", phone.Tap("Buy"));
    }

    [Fact]
    public void FastConnectOfferByCardOpensTheCardPage()
    {
        using var phone = LogIn();
        phone.Tap("fastconnect.png");
        phone.Tap("Weekly");
        phone.Tap("CARD");
        Assert.NotEmpty(Url(phone.Tap("CONFIRM AND PAY")));
    }

    [Fact]
    public void ElectricityForAKnownMeterGoesToTheCardPage()
    {
        using var phone = LogIn();
        phone.Tap("menu");
        phone.Tap("Recharge");
        // Fields "6" and "7" take the amount (40) and the meter number, and the Confirm popup
        // names the meter's owner before Proceed gives the card link.
        phone.Type("6", "40");
        phone.Type("7", "04123456789");
        phone.Tap("NotSelected.png");
        phone.Pick("Select Payment Method", 0);
        Assert.Contains("Confirm: T. Seretse", phone.Tap("Make Payment"));
        Assert.NotEmpty(Url(phone.Answer("Proceed")));
    }

    [Fact]
    public void SmegaPaymentCreditsTheRecharge()
    {
        using var phone = LogIn();
        PayWithSmega(phone, "1234");
        // The test waits for the approval text before reading the total, which the 30 pula
        // recharge brings to 155.50.
        phone.WaitFor("Approved!");
        Assert.Equal(155.50m, State(phone).Core(State(phone).Find("26771234567")).Total);
    }

    [Fact]
    public void SmegaPaymentWithAWrongPinIsRejected()
    {
        using var phone = LogIn();
        PayWithSmega(phone, "9999");
        // The wrong PIN 9999 ends in the rejection message instead of approval.
        phone.WaitFor("Payment was rejected");
    }
}
