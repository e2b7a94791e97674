/*
 * Loads a subscriber's account record from ServiceApi when the view model is created and turns it
 * into a fixed list of twelve labeled rows with icons for a bound view. The property setters raise
 * PropertyChanged so bindings refresh. Rows are built in a local collection and then assigned to
 * Items, so the view sees one replacement instead of twelve separate additions. SetRoaming writes
 * into AccountDetails, so it needs GetAccountDetails to have finished, because AccountDetails
 * stays null until then.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VELVERO.Annotations;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Account.Details;

public class AccountDetailsViewModel : INotifyPropertyChanged
{
    public string fullnames
    {
        get => _fullnames;
        set
        {
            if (value == _fullnames) return;
            _fullnames = value;
            OnPropertyChanged(nameof(fullnames));
        }
    }

    public ObservableCollection<DataItem> Items
    {
        get => _items;
        set
        {
            if (Equals(value, _items))
                return;
            _items = value;
            OnPropertyChanged(nameof(Items));
        }
    }

    /// <summary>
    /// This setter has no equality check, so assigning the current value still raises
    /// PropertyChanged.
    /// </summary>
    public bool IsSwitchedToggled
    {
        get => _isSwitchToggled;
        set
        {
            _isSwitchToggled = value;
            OnPropertyChanged(nameof(IsSwitchedToggled));
        }
    }

    private readonly ServiceApi _apiServices = new ServiceApi();

    public AccountDetailsViewModel()
    {
        Items = new ObservableCollection<DataItem>();
        // The load is started but not awaited, because GetAccountDetails is async void. The
        // instance is returned with an empty Items and a null AccountDetails, and the rows appear
        // once the request completes.
        GetAccountDetails();
    }

    public async void GetAccountDetails()
    {
        AccountDetails = await _apiServices.GetAccountDetailsTask();
        // The account type comes from the local disableRecharge setting, not from the server
        // record: true shows "Prepaid" and false shows "PostPaid".
        var rechargeDisabled = Settings.disableRecharge;
        fullnames = AccountDetails.fullnames;
        var items = new ObservableCollection<DataItem>();
        var mobileNumber = new DataItem
        {
            Name = "Mobile Number",
            ShortDescription = AccountDetails.mobileNumber,
            ImagePath = "mobile.png"
        };
        var fixedNumber = new DataItem
        {
            Name = "Fixed Number",
            ShortDescription = AccountDetails.fixedNumber,
            ImagePath = "telephone.png"
        };
        var language = new DataItem
        {
            Name = "Language",
            ShortDescription = AccountDetails.language,
            ImagePath = "alanguage.png"
        };
        var simNumber = new DataItem
        {
            Name = "SIM Number",
            ShortDescription = AccountDetails.simNumber,
            ImagePath = "simnumber.png"
        };
        var pUK1 = new DataItem
        {
            Name = "PUK 1",
            ShortDescription = AccountDetails.puk1,
            ImagePath = "password.png"
        };
        var pUK2 = new DataItem
        {
            Name = "PUK 2",
            ShortDescription = AccountDetails.puk2,
            ImagePath = "password.png"
        };
        var pIN1 = new DataItem
        {
            Name = "PIN 1",
            ShortDescription = AccountDetails.pin1,
            ImagePath = "key.png"
        };
        var pIN2 = new DataItem
        {
            Name = "PIN 2",
            ShortDescription = AccountDetails.pin2,
            ImagePath = "key.png"
        };
        var simStatus = new DataItem
        {
            Name = "SIM Status",
            ShortDescription = AccountDetails.simStatus,
            ImagePath = "simstatus.png"
        };
        var broadbandNumber = new DataItem
        {
            Name = "Broadband Number",
            ShortDescription = AccountDetails.broadbandNumber,
            ImagePath = "wifi.png"
        };
        var roamingStatus = new DataItem
        {
            Name = "Roaming Status"
        };
        // The two opposite checks together set exactly one text: true gives "Active" and false
        // gives "Inactive".
        if (AccountDetails.roamingStatus)
            roamingStatus.ShortDescription = "Active";
        if (!AccountDetails.roamingStatus)
            roamingStatus.ShortDescription = "Inactive";
        roamingStatus.ImagePath = "airplane.png";

        var accountType = new DataItem
        {
            Name = "Account Type"
        };
        if (rechargeDisabled)
            accountType.ShortDescription = "Prepaid";
        if (!rechargeDisabled)
            accountType.ShortDescription = "PostPaid";
        accountType.ImagePath = "accountype.png";
        // The order of these Add calls sets the display order, from Mobile Number first to Account
        // Type last.
        items.Add(mobileNumber);
        items.Add(fixedNumber);
        items.Add(language);
        items.Add(simNumber);
        items.Add(pUK1);
        items.Add(pUK2);
        items.Add(pIN1);
        items.Add(pIN2);
        items.Add(simStatus);
        items.Add(broadbandNumber);
        items.Add(roamingStatus);
        items.Add(accountType);
        // The switch starts in the position that matches the loaded roaming state shown in the
        // "Roaming Status" row.
        IsSwitchedToggled = AccountDetails.roamingStatus;
        // The new collection is a different reference from the empty one built in the constructor,
        // so the equality check passes and the view is notified.
        Items = items;
    }

    /// <summary>
    /// Sends no target state and updates neither IsSwitchedToggled nor Items (only the state the
    /// server returns). The roaming row keeps its old text until GetAccountDetails runs again.
    /// </summary>
    public async void SetRoaming()
    {
        // The result is written to a field of the existing record, which bypasses the
        // AccountDetails setter, so no PropertyChanged is raised for this change.
        AccountDetails.roamingStatus = await _apiServices.ChangeRoamingStateTask();
    }


    public SubscriberData AccountDetails
    {
        get => _accountDetails;
        set
        {
            // Assigning the same record returns early without notifying, and so does a record that
            // Equals treats as equal.
            if (Equals(value, _accountDetails))
                return;
            _accountDetails = value;
            OnPropertyChanged(nameof(AccountDetails));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    private SubscriberData _accountDetails;
    private ObservableCollection<DataItem> _items;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // The null-conditional call raises nothing while no handler is subscribed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private string _fullnames;

    private bool _isSwitchToggled;
}
