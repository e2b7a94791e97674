/*
 * Defines the Phone test collection, which runs on its own, and checks where a phone without a
 * valid session starts.
 */
using PhoneStandIn;
using VELVERO.Features.WalkThrough;
using Xunit;

namespace VELVERO.Tests;

/// <summary>Application.Current, the dispatcher and Essentials are process-wide: Phone tests run one at a time.</summary>
[CollectionDefinition("Phone", DisableParallelization = true)]
public class PhoneCollection { }

/// <summary>
/// Both tests start the app fresh with no saved session.
/// </summary>
[Collection("Phone")]
public class StartTests
{
    [Fact]
    public void WithNoValidSessionTheSplashLeadsToTheWalkthrough()
    {
        using var phone = new Phone().Start();
        phone.WaitFor("Non Subscriber");
        Assert.IsType<WalkPage>(phone.Page);
    }

    [Fact]
    public void LosingTheInternetOnTheWalkthroughShowsNoInternetPage()
    {
        using var phone = new Phone().Start();
        phone.WaitFor("Non Subscriber");
        // Losing the connection while on the walkthrough replaces it with the no-internet page.
        phone.SetInternet(false);
        Assert.IsType<NoInternetPage>(phone.Page);
    }
}
