/*
 * Checks that two Constants addresses are built on the base URL set in the VELVERO_API environment
 * variable.
 */
using VELVERO;
using Xunit;

namespace VELVERO.Tests;

public class ConstantsTests
{
    [Fact]
    public void EveryAddressFollowsTheVelveroApiSetting()
    {
        var before = Environment.GetEnvironmentVariable("VELVERO_API");
        Environment.SetEnvironmentVariable("VELVERO_API", "http://127.0.0.1:5999/api/");
        try
        {
            Assert.Equal("http://127.0.0.1:5999/api/subscribers/reseller-kyc", Constants.ResellerKycAddress);
            Assert.Equal("http://127.0.0.1:5999/api/showmax/", Constants.ApiShowmax);
        }
        finally
        {
            // Restores the earlier value; a null removes the variable again.
            Environment.SetEnvironmentVariable("VELVERO_API", before);
        }
    }
}
