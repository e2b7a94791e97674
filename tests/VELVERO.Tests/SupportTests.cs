/*
 * Covers the support features on the phone: store locator, support chat, case reporting, vandalism
 * reports and speed test. LogIn takes a phone the caller has already built, so a test can set the
 * manufacturer and version before start, and it signs in the seeded prepaid subscriber by account
 * number. Features that depend on place get their coordinates from Locate before the step that
 * reads them. The case tests open CaseManagementPage directly instead of going through the menus.
 */
using Microsoft.Extensions.DependencyInjection;
using PhoneStandIn;
using Server;
using VELVERO.Features.Apps.Case_Management;
using Xunit;

namespace VELVERO.Tests;

/// <summary>Store locator, support chat, support cases, vandalism reports, speed test.</summary>
[Collection("Phone")]
public class SupportTests
{
    /// <summary>Logs the seeded prepaid subscriber in with the account number.</summary>
    internal static Phone LogIn(Phone phone)
    {
        // Starts the phone that is passed in instead of creating one, and the wait on the prepaid
        // header confirms that 26771234567 is signed in.
        phone.Start().WaitFor("Non Subscriber");
        phone.Tap("Login");
        phone.Type("Subscriber Number", "71234567");
        phone.Toggle("switch");
        phone.Tap("Proceed");
        phone.Tap("Account Number");
        phone.Tap("Verify");
        phone.Type("Enter OTP", "ACC100001");
        phone.Tap("Verify");
        phone.WaitFor("Prepaid - 26771234567");
        return phone;
    }

    [Fact]
    public void StoreLocatorShowsAStoreAndCallsIt()
    {
        using var phone = new Phone().Start();
        phone.WaitFor("Non Subscriber");
        phone.Tap("Non Subscriber");
        phone.Tap("Shops");
        Assert.Contains("G. Seitshiro", phone.Tap("Maun Mall"));
        // Tapping the store's number must hand it to the dialer.
        Assert.Contains("[dialer] 6868000", phone.Tap("tap \"6868000\""));
    }

    [Fact]
    public void ASignedInStoreListAsksForTheLocationAndOpensTheMap()
    {
        using var phone = LogIn(new Phone());
        // The place is set before the store list opens, and opening a store's map then raises the
        // location-permission prompt.
        phone.Locate(-19.98, 23.42);
        phone.Tap("menu");
        phone.Tap("VELVERO Shops");
        phone.WaitFor("Maun Mall");
        var map = phone.Tap("Maun Mall");
        Assert.Contains("[permission] LocationWhenInUse", map);
        Assert.Contains("G. Seitshiro", map);
    }

    [Fact]
    public void SelfCareOpensTheSupportChat()
    {
        using var phone = LogIn(new Phone { Manufacturer = "HUAWEI", Version = new Version(6, 0) });
        // Restart follows sign-in on the HUAWEI 6.0 phone, and the chat link must carry the
        // subscriber number.
        phone.Restart();
        phone.Tap("menu");
        phone.Tap("App Connect");
        Assert.Contains("[web] https://selfservice.example:8444/chat?subscriberId=26771234567", phone.Tap("Self Care"));
    }

    [Fact]
    public void ACaseGetsAReferenceAndIsListed()
    {
        using var phone = LogIn(new Phone());
        phone.Open("CaseManagementPage");
        phone.Pick("Select Category", 1);
        phone.Pick("Select Problem", 0);
        phone.Type("14", "Charged twice");
        // The reply must hold a reference of CASE followed by six digits, and the case list then
        // shows the entry with its typed description.
        Assert.Matches("CASE-\\d{6}", phone.Tap("Report Case"));
        Assert.Contains("Wrong charge / Charged twice", phone.Tap("SHOW CASES"));
    }

    [Fact]
    public void ACaseNeedsADescription()
    {
        using var phone = LogIn(new Phone());
        phone.Open("CaseManagementPage");
        phone.Pick("Select Category", 0);
        phone.Pick("Select Problem", 0);
        // With nothing typed in field "14", the report is refused.
        Assert.Contains("Please fill all required fields", phone.Tap("Report Case"));
    }

    [Fact]
    public void ARefusedCaseShowsAnErrorNotAReference()
    {
        using var phone = LogIn(new Phone());
        phone.Open("CaseManagementPage");
        phone.Pick("Select Category", 0);
        phone.Pick("Select Problem", 0);
        phone.Type("14", "No signal");
        // Clearing every server session invalidates the signed-in one, so the report is refused,
        // and after the error is dismissed the phone stays on the case page.
        phone.Server.Services.GetRequiredService<State>().Sessions.Clear();
        Assert.Contains("There was an error or with your request", phone.Tap("Report Case"));
        phone.Answer("ok");
        Assert.IsType<CaseManagementPage>(phone.Page);
    }

    static Phone Vandalism(Phone phone)
    {
        // A few bytes written to a temp file serve as the photo the gallery pick returns. The
        // description is typed but nothing is sent, so callers decide whether to set a place
        // first.
        var photo = Path.GetTempFileName();
        File.WriteAllBytes(photo, [0x89, 0x50, 0x4E, 0x47]);
        phone.Tap("vandalism.png");
        phone.Photo(photo);
        phone.Tap("addimage.png");
        phone.Answer("Select from Gallery");
        phone.Type("incident description", "Cable cut");
        return phone;
    }

    [Fact]
    public void AVandalismReportWithPhotoAndPlaceIsListed()
    {
        using var phone = Vandalism(LogIn(new Phone()));
        phone.Locate(-24.65, 25.91);
        Assert.Contains("successfully submitted", phone.Tap("Report Vandalism"));
        phone.Answer("ok");
        phone.Back();
        Assert.Contains("item \"Cable cut\"", phone.Tap("vandalism.png"));
    }

    [Fact]
    public void AVandalismReportWithoutAPlaceFails()
    {
        using var phone = Vandalism(LogIn(new Phone()));
        // No Locate call comes before the report, so without a place it is refused.
        Assert.Contains("There was an error with your request", phone.Tap("Report Vandalism"));
    }

    [Fact]
    public void SpeedTestLoadsWithThePhonesPlace()
    {
        using var phone = LogIn(new Phone());
        phone.Locate(-24.65, 25.91);
        phone.Tap("menu");
        // The speed test link carries the subscriber number and the coordinates passed to Locate.
        Assert.Contains("[web] https://speedtest.example/?subscriberId=26771234567&lat=-24.65&long=25.91", phone.Tap("Speed Test"));
    }
}
