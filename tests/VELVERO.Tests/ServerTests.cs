/*
 * Calls the subscriber HTTP API directly, without the phone, to check that a login OTP works only
 * once and that a wrong answer is refused without using it up.
 */
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Server;
using Xunit;

namespace VELVERO.Tests;

public class ServerTests
{
    [Fact]
    public async Task LoginOtpIsAcceptedOnceAndAWrongOneRefused()
    {
        await using var app = await ServerHost.StartAsync();
        using var http = new HttpClient { BaseAddress = new Uri(app.ApiAddress() + "subscribers/") };
        // Form fields are passed as alternating name and value strings, and Chunk(2) pairs them
        // into the posted form.
        async Task<string> Post(string path, params string[] form) =>
            await (await http.PostAsync(path, new FormUrlEncodedContent(form.Chunk(2).Select(p => KeyValuePair.Create(p[0], p[1]))))).Content.ReadAsStringAsync();

        var otpId = JsonDocument.Parse(await Post("signup", "subscriberNumber", "26771234567", "verificationType", "SMS")).RootElement.GetProperty("otpId").ToString();
        var code = app.Services.GetRequiredService<State>().Otps[int.Parse(otpId)].Code;

        // A wrong answer returns the body null, yet the correct answer below still succeeds, so
        // the failed try did not spend the OTP.
        Assert.Equal("null", await Post("verifyOTP", "otpId", otpId, "answer", "000000"));
        var session = JsonDocument.Parse(await Post("verifyOTP", "otpId", otpId, "answer", code)).RootElement.GetProperty("id").GetString();
        http.DefaultRequestHeaders.Add("sessionId", session);
        Assert.Equal("true", await http.GetStringAsync("checkSession"));
        // Reusing the accepted code returns null again, because the OTP is spent once it has been
        // verified.
        Assert.Equal("null", await Post("verifyOTP", "otpId", otpId, "answer", code));
    }
}
