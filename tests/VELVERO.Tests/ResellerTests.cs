/*
 * Drives the phone app through the electricity reseller flows and checks both the returned screens
 * and the server's State service. Each test builds its own phone through helpers that chain: LogIn
 * signs a number in with the OTP read straight from server state, Dashboard adds the vending
 * credentials, and SaleOf and ApplicationForm continue from there. Assertions read the text that
 * each Tap, Type or Answer returns, and the Resellers and Payments records in State. The class
 * belongs to the xUnit "Phone" collection, so its tests do not run in parallel with the other
 * tests in that collection.
 */
using Microsoft.Extensions.DependencyInjection;
using PhoneStandIn;
using Server;
using Xunit;

namespace VELVERO.Tests;

/// <summary>The electricity reseller area, from Home's shortcut and the bell.</summary>
[Collection("Phone")]
public class ResellerTests
{
    static Phone LogIn(string number)
    {
        // The code is read from the server rather than from an SMS, and the last value in
        // State.Otps is taken as the one Proceed just issued. The final wait on the reseller
        // shortcut's text means the home screen is up before callers tap it.
        var phone = new Phone().Start();
        phone.WaitFor("Login");
        phone.Tap("Login");
        phone.Type("Subscriber Number", number);
        phone.Tap("Proceed");
        phone.Type("Enter OTP", State(phone).Otps.Values.Last().Code);
        phone.Tap("Verify");
        phone.WaitFor("Electricity Reseller");
        return phone;
    }

    /// <summary>
    /// Exposes the live data behind the phone's server, so tests can check stored balances and
    /// records as well as screens.
    /// </summary>
    static State State(Phone phone) => phone.Server.Services.GetRequiredService<State>();

    // The active reseller reaches the dashboard, saving the vending credentials the approval popup asks for.
    static Phone Dashboard(string password = "vend1234")
    {
        var phone = LogIn("71234567");
        phone.Tap("electricity.png");
        phone.Type("Please Confirm your username", "kago.vendor");
        phone.Type("Please enter your password", password);
        // The popup appears only on this first open, and the password is saved as entered, so a
        // wrong one is not caught here but only later, at the sale.
        Assert.Contains("User saved successfully", phone.Tap("Submit"));
        phone.Answer("OK");
        return phone;
    }

    static Phone SaleOf(string meter, string amount, string password = "vend1234")
    {
        // Fills the sale form without submitting it, so each test decides whether to tap Sell and
        // confirm.
        var phone = Dashboard(password);
        phone.Tap("Sell Electricity");
        phone.Type("Enter Meter Number", meter);
        phone.Type("Enter Amount", amount);
        phone.Type("Enter Customer Mobile Number", "71234567");
        return phone;
    }

    static Phone ApplicationForm()
    {
        // 75345678 has no reseller profile, so opening the area shows the apply prompt, and
        // dismissing it with Ok leads to the application form.
        var phone = LogIn("75345678");
        Assert.Contains("Please apply before you can access this", phone.Tap("electricity.png"));
        phone.Answer("Ok");
        phone.Tap("Apply To Reseller");
        return phone;
    }

    [Fact]
    public void TheActiveResellerOpensTheDashboard()
    {
        using var phone = Dashboard();
        var screen = phone.WaitFor("TOP UP / CARD");
        Assert.Contains("Kago Molefe", screen);
        // The reseller ID is the login number with the 267 prefix, so 71234567 becomes
        // 26771234567.
        Assert.Contains("ResellerID: 26771234567", screen);
    }

    [Fact]
    public void APendingApplicationKeepsTheAreaClosed()
    {
        using var phone = LogIn("72345678");
        Assert.Contains("your reseller application is still pending", phone.Tap("electricity.png"));
    }

    [Fact]
    public void ASubscriberWithoutProfileAppliesToResell()
    {
        using var phone = ApplicationForm();
        Assert.Contains("Mpho Kgosi", phone.WaitFor("OMANG"));
        phone.Type("Email", "mpho@example.com");
        phone.Toggle("check");
        Assert.Contains("pending approval from VELVERO. Vendor ID: VND", phone.Tap("Submit"));
        // State keeps the prefixed number, so 75345678 is looked up as 26775345678; Single also
        // fails if the submit created two records.
        Assert.Equal("Pending", State(phone).Resellers.Single(r => r.Number == "26775345678").Status);
    }

    [Fact]
    public void TheApplicationNeedsAnEmail()
    {
        using var phone = ApplicationForm();
        phone.WaitFor("OMANG");
        phone.Toggle("check");
        Assert.Contains("Please enter a valid email address.", phone.Tap("Submit"));
    }

    [Fact]
    public void TheApplicationNeedsTheTermsAccepted()
    {
        using var phone = ApplicationForm();
        phone.WaitFor("OMANG");
        phone.Type("Email", "mpho@example.com");
        Assert.Contains("You must accept the terms and conditions to proceed.", phone.Tap("Submit"));
    }

    [Fact]
    public void WithoutKycTheApplicationGoesBackHome()
    {
        using var phone = LogIn("74123456");
        phone.Tap("electricity.png");
        Assert.Contains("No kyc found for reseller", phone.Answer("Ok"));
        // Without KYC, Apply To Reseller returns to Home instead of opening the form.
        Assert.Contains("Home \"Home\"", phone.Tap("Apply To Reseller"));
    }

    [Fact]
    public void TheSavedCredentialsAreNotAskedAgain()
    {
        using var phone = Dashboard();
        // After Back, reopening the area goes straight to the dashboard, which shows the
        // credentials saved in Dashboard were kept.
        phone.Back();
        Assert.Contains("Sell Electricity", phone.Tap("electricity.png"));
    }

    [Fact]
    public void TheApprovalPopupNeedsBothCredentials()
    {
        using var phone = LogIn("71234567");
        phone.Tap("electricity.png");
        phone.Type("Please Confirm your username", "kago.vendor");
        // Only the username is typed, so the empty password triggers the check.
        Assert.Contains("Username and Password cannot be empty or whitespace.", phone.Tap("Submit"));
    }

    [Fact]
    public void TheResellerSellsElectricity()
    {
        using var phone = SaleOf("04123456789", "50");
        Assert.Contains("T. Seretse", phone.Tap("Sell"));
        Assert.Contains("Transaction processing, please wait for SMS.", phone.Answer("Confirm"));
        // The numbers imply the starting balance: 1450 left after a 50 sale means it began at
        // 1500.
        Assert.Equal(1450m, State(phone).Resellers.Single(r => r.Number == "26771234567").Balance);
    }

    [Fact]
    public void ASaleAboveTheBalanceIsRefused()
    {
        // 1500.01 is one cent above the 1500 balance implied by the sale test, so the limit is
        // passed by the smallest amount.
        using var phone = SaleOf("04123456789", "1500.01");
        Assert.Contains("Insufficient credit.", phone.Tap("Sell"));
    }

    [Fact]
    public void ASaleWithWrongStoredCredentialsShowsTheServersStatus()
    {
        // The wrong password is accepted when saved, and only the confirmed sale reports the
        // server's refusal.
        using var phone = SaleOf("04123456789", "50", "wrong");
        phone.Tap("Sell");
        Assert.Contains("Invalid reseller credentials", phone.Answer("Confirm"));
    }

    [Fact]
    public void TheBuyCreditsReviewPaysByCard()
    {
        using var phone = Dashboard();
        phone.Tap("Buy Credits");
        phone.Type("Enter Customer Name", "Kago Molefe");
        phone.Type("Enter Reseller ID", "VND000101");
        phone.Type("Enter Amount", "200");
        phone.Type("Enter Units", "150");
        Assert.Contains("VND000101", phone.Tap("Proceed"));
        Assert.Contains("/pay/card/", phone.Tap("Pay"));
        // Exactly one RESELLER payment must exist, recorded at the 200 entered as the amount, not
        // the 150 units.
        Assert.Equal(200m, State(phone).Payments.Values.Single(p => p.Kind == "RESELLER").Amount);
    }

    [Fact]
    public void BuyingCreditsNeedsEveryField()
    {
        using var phone = Dashboard();
        phone.Tap("Buy Credits");
        // A single space counts as empty for the required-name check.
        phone.Type("Enter Customer Name", " ");
        Assert.Contains("Customer Name is required", phone.Tap("Proceed"));
    }

    [Fact]
    public void NotificationsTurnOldOnceRead()
    {
        using var phone = LogIn("71234567");
        var screen = phone.Tap("bellregular.png");
        Assert.Contains("New", screen);
        Assert.Contains("Top up received", screen);
        phone.Back();
        // Opening the list once is what marks its items read, so the second open after Back must
        // show no New marker.
        Assert.DoesNotContain("New", phone.Tap("bellregular.png").Replace("Notifications", ""));
    }
}
