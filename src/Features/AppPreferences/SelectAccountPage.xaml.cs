using Newtonsoft.Json;
using VELVERO.Helpers;
using VELVERO.Models;

namespace VELVERO.Features.AppPreferences;

/// <summary>
/// The accounts signed in on this phone (Settings.AccountsCollection), the default one marked
/// Selected.png. Tapping one makes it the default and the app's session; Add Account opens the
/// add-account login, which comes back here.
/// </summary>
public partial class SelectAccountPage : ContentPage
{
    List<AccountSession> accounts = new List<AccountSession>();

    public SelectAccountPage()
    {
        InitializeComponent();
        if (!string.IsNullOrEmpty(Settings.AccountsCollection))
        {
            accounts = JsonConvert.DeserializeObject<List<AccountSession>>(Settings.AccountsCollection);
        }
        AccountsListView.ItemsSource = accounts;
    }

    void Account_OnTapped(object sender, TappedEventArgs e)
    {
        var account = (AccountSession)((View)sender).BindingContext;
        foreach (var a in accounts)
        {
            a.IsDefault = a == account ? "Selected.png" : "NotSelected.png";
        }
        Settings.AccountsCollection = JsonConvert.SerializeObject(accounts);
        // The same session values the login stores, taken from the picked account.
        Settings.sessionId = account.SessionId;
        Settings.subscriberId = account.PhoneNumber;
        Settings.disableRecharge = account.IsPrepaid;
        Settings.isPrepaid = account.IsPrepaid;
        Settings.IsMobileNumber = account.PhoneNumber[3] == '7' ? "True" : "False";
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }

    async void AddAccount_OnClicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new Account.AddAccount.LoginScreen.LoginScreen());
    }

    void ButtonOnclick(object sender, EventArgs e)
    {
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }
}
