using Microsoft.Extensions.DependencyInjection;
using PhoneStandIn;
using Server;
using Xunit;

namespace VELVERO.Tests;

/// <summary>Jobs 23–28: the electricity reseller area, from Home's shortcut and the bell.</summary>
[Collection("Phone")]
public class ResellerTests
{
    static Phone LogIn(string number)
    {
        var phone = new Phone().Start();
        phone.WaitFor("Login");
        phone.Tap("Login");
        phone.Type("Subscriber Number", number);
        phone.Tap("Proceed");
        var otp = phone.Server.Services.GetRequiredService<State>().Otps.Values.Last();
        phone.Type("Enter OTP", otp.Code);
        phone.Tap("Verify");
        phone.WaitFor("Electricity Reseller");
        return phone;
    }

    // The active reseller saves the vending credentials the approval popup asks for, and reaches the dashboard.
    static Phone Dashboard()
    {
        var phone = LogIn("71234567");
        phone.Tap("electricity.png");
        phone.Type("Please Confirm your username", "kago.vendor");
        phone.Type("Please enter your password", "vend1234");
        Assert.Contains("User saved successfully", phone.Tap("Submit"));
        phone.Answer("OK");
        return phone;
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
        phone.Tap("Proceed");
        Assert.Contains("VND000101", phone.Screen());
        Assert.Contains("[browser]", phone.Tap("Pay"));
    }
}
