/*
 * Exercises each way into and out of a session, starting a fresh phone per test and reading codes
 * and sessions from the in-process server's State. AtLogin, Proceed and Login build on one
 * another. Login is also used by the tests that first need an open session. Some views are opened
 * by Run, which calls page or view-model members on the page's dispatcher instead of tapping.
 * Helpers.Settings is read afterwards to check what the app kept.
 */
using Microsoft.Maui.Controls;
using Microsoft.Extensions.DependencyInjection;
using PhoneStandIn;
using Server;
using VELVERO.Features.AppPreferences;
using VELVERO.Features.Design2;
using VELVERO.Features.Login.LoginScreen;
using VELVERO.Features.Offline;
using Xunit;
using AddAccountModel = VELVERO.Features.Account.AddAccount.LoginScreen.LoginPageViewModel;

namespace VELVERO.Tests;

/// <summary>Walkthrough, OTP login, password login, register, reset password, log out, add and switch accounts.</summary>
[Collection("Phone")]
public class LoginTests
{
    /// <summary>The last code the server sent.</summary>
    public static string Otp(Phone phone)
    {
        var otps = phone.Server.Services.GetRequiredService<State>().Otps;
        // The greatest key is taken as the latest code, whichever number it was sent to.
        return otps[otps.Keys.Max()].Code;
    }

    /// <summary>From the walkthrough to the login screen (then its Proceed for the number, without 267).</summary>
    static Phone AtLogin()
    {
        var phone = new Phone().Start();
        phone.WaitFor("Non Subscriber");
        phone.Tap("Login");
        return phone;
    }

    static Phone Proceed(string number)
    {
        var phone = AtLogin();
        // The number is typed without 267. Login then waits for the 267 form on the home page.
        phone.Type("Subscriber Number", number);
        phone.Tap("Proceed");
        return phone;
    }

    /// <summary>Logs the number in by SMS code and waits for the home page.</summary>
    public static Phone Login(string number = "71234567")
    {
        var phone = Proceed(number);
        phone.Type("Enter OTP", Otp(phone));
        phone.Tap("Verify");
        phone.WaitFor("267" + number);
        return phone;
    }

    /// <summary>The number of the k-th entry on the screen.</summary>
    static string Entry(Phone phone, int k) =>
        System.Text.RegularExpressions.Regex.Matches(phone.Screen(), @"\[(\d+)\] entry")[k].Groups[1].Value;

    static void Run(Phone phone, Action<Page> action)
    {
        // The page is captured first, so the action runs on that page even if navigation changes
        // phone.Page. Dispatch queues the action and does not wait for it to finish.
        var page = phone.Page;
        page.Dispatcher.Dispatch(() => action(page));
    }

    [Fact]
    public void WalkthroughLeadsToLoginAndNonSubscriberMenu()
    {
        using var phone = AtLogin();
        Assert.IsType<LoginScreen>(phone.Page);
        // Back from the login screen returns to the walkthrough, where Non Subscriber is tapped.
        phone.Back();
        phone.Tap("Non Subscriber");
        Assert.IsType<OffMenuPage>(phone.Page);
    }

    [Fact]
    public void OtpLoginLandsOnHomeWithOwnBalance()
    {
        using var phone = Login();
        // P125.50 is the balance shown for 71234567. Waiting for it makes sure the balance has
        // loaded.
        phone.WaitFor("P125.50");
        Assert.IsType<VELVERO.Pages.Home>(phone.Page);
    }

    /// <summary>A wrong code is refused with the loader gone, so the right one can be typed.</summary>
    static void WrongCodeFirst(Phone phone)
    {
        phone.Type("Enter OTP", "0000");
        phone.Tap("Verify");
        Assert.DoesNotContain("[loading]", phone.WaitFor("OTP verification failed"));
        // Ok closes the failure alert before the right code is typed.
        phone.Answer("Ok");
        phone.Type("Enter OTP", Otp(phone));
        phone.Tap("Verify");
    }

    [Fact]
    public void AWrongCodeIsRefusedThenTheRightOneLogsIn()
    {
        using var phone = Proceed("71234567");
        WrongCodeFirst(phone);
        // The prepaid label for the same number shows that the second code logged in.
        phone.WaitFor("Prepaid - 26771234567");
    }

    [Fact]
    public void UnknownNumberIsNotRecognized()
    {
        using var phone = Proceed("79999999");
        phone.WaitFor("This number is not recognized as a VELVERO subscriber");
    }

    [Fact]
    public void EmptyNumberIsRefused()
    {
        using var phone = AtLogin();
        phone.Type("Subscriber Number", "71234");
        // Clearing the field after typing leaves it empty, and Proceed must then show as disabled.
        phone.Type("Subscriber Number", "");
        Assert.Contains("button \"Proceed\" (disabled)", phone.Screen());
    }

    [Fact]
    public void AccountNumberVerificationWhenNoSms()
    {
        using var phone = AtLogin();
        phone.Type("Subscriber Number", "72345678");
        // The switch chooses verification without an SMS, which offers the Account Number option.
        phone.Toggle("switch");
        phone.Tap("Proceed");
        phone.Tap("Account Number");
        phone.Tap("Verify");
        // The account number of 72345678 goes into the same code field.
        phone.Type("Enter OTP", "ACC100002");
        phone.Tap("Verify");
        phone.WaitFor("Postpaid - 26772345678");
    }

    [Fact]
    public void PasswordLoginFromTheAddAccountScreen()
    {
        using var phone = Login();
        OpenAddAccount(phone);
        // Switches the add-account page to SignUpView. Its entries have no labels, so Entry picks
        // them by position.
        Run(phone, p => ((INavigationHandler)p).LoadView(ViewType.SignUpView));
        phone.WaitFor("Create an Account");
        phone.Type(Entry(phone, 0), "72345678");
        phone.Type(Entry(phone, 1), "neo12345");
        // LoginType.Normal logs in with the typed number and password.
        Run(phone, p => ((AddAccountModel)p.BindingContext).LoginCommand.Execute(LoginType.Normal));
        phone.WaitFor("HomePage2Detail");
        // The added account becomes the current subscriber.
        Assert.Equal("26772345678", Helpers.Settings.subscriberId);
    }

    [Fact]
    public void WrongPasswordIsNotRecognized()
    {
        using var phone = Login();
        OpenAddAccount(phone);
        Run(phone, p => ((INavigationHandler)p).LoadView(ViewType.SignUpView));
        phone.WaitFor("Create an Account");
        phone.Type(Entry(phone, 0), "72345678");
        phone.Type(Entry(phone, 1), "wrong");
        Run(phone, p => ((AddAccountModel)p.BindingContext).LoginCommand.Execute(LoginType.Normal));
        phone.WaitFor("This number is not recognized");
    }

    [Fact]
    public void RegisterRunsTheOtpFlow()
    {
        using var phone = AtLogin();
        Run(phone, p => ((INavigationHandler)p).LoadView(ViewType.SignUpView));
        phone.WaitFor("Create an Account");
        phone.Type("1", "74123456");
        phone.Tap("SIGNUP");
        phone.Type("Enter OTP", Otp(phone));
        phone.Tap("Verify");
        phone.WaitFor("Prepaid - 26774123456");
    }

    [Fact]
    public void ResetPasswordConfirmsTheNumber()
    {
        using var phone = AtLogin();
        Run(phone, p => ((INavigationHandler)p).LoadView(ViewType.PasswordResetView));
        phone.WaitFor("Forgot Your Password?");
        phone.Type("1", "71234567");
        phone.Tap("RESET PASSWORD");
        // The confirmation repeats the typed number.
        phone.WaitFor("Password reset for: Email:71234567");
    }

    [Fact]
    public void LogoutFromTheShellReturnsToLogin()
    {
        using var phone = Login();
        phone.Tap("menu");
        phone.Tap("Logout");
        Assert.IsType<LoginScreen>(phone.Page);
        // Logout from the shell clears the saved session id.
        Assert.True(string.IsNullOrEmpty(Helpers.Settings.sessionId));
    }

    [Fact]
    public void LogoutFromHomePage2ClearsTheAccounts()
    {
        using var phone = Login();
        // Replaces the main page with the Design-2 home so that its own logout runs, which also
        // drops the saved accounts.
        Run(phone, p => Application.Current.MainPage = new NavigationPage(new HomePage2()));
        phone.WaitFor("menu");
        phone.Tap("menu");
        phone.Tap("Logout");
        Assert.IsType<LoginScreen>(phone.Page);
        Assert.Null(Helpers.Settings.AccountsCollection);
    }

    [Fact]
    public void ExpiredSessionReturnsToLogin()
    {
        using var phone = Login();
        // Clearing the server's sessions makes the next account call fail as expired.
        phone.Server.Services.GetRequiredService<State>().Sessions.Clear();
        phone.Tap("menu");
        phone.Tap("My Accounts");
        phone.Tap("Account Details");
        phone.WaitFor("Session Expired");
        phone.Answer("ok");
        Assert.IsType<LoginScreen>(phone.Page);
    }

    static void OpenAddAccount(Phone phone)
    {
        phone.Tap("menu");
        phone.Tap("My Accounts");
        phone.Tap("Other Accounts");
        phone.Tap("Add Account");
    }

    [Fact]
    public void AddingTheSignedInNumberAgainKeepsItsAccount()
    {
        using var phone = Login();
        OpenAddAccount(phone);
        phone.Type("Subscriber Number", "71234567");
        phone.Tap("Proceed");
        phone.Type("Enter OTP", Otp(phone));
        phone.Tap("Verify");
        // Adding the signed-in number again updates its session instead of adding a second
        // account.
        Assert.Contains("Updated session for: 26771234567", phone.WaitFor("26771234567"));
        Assert.IsType<SelectAccountPage>(phone.Page);
    }

    [Fact]
    public void AddSecondAccountAndSwitchBack()
    {
        using var phone = Login();
        OpenAddAccount(phone);
        phone.Type("Subscriber Number", "72345678");
        phone.Tap("Proceed");
        WrongCodeFirst(phone);
        phone.WaitFor("26772345678");
        Assert.IsType<SelectAccountPage>(phone.Page);
        // Tapping the first number in the account list switches back to it.
        phone.Tap("26771234567");
        phone.WaitFor("Prepaid - 26771234567");
    }
}
