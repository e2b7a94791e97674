/*
 * Loads balance records from the service once, at construction, and exposes them for data binding.
 * Balances holds the full list, and four name and display pairs are picked out of it by exact name
 * match. Every setter raises PropertyChanged only when its value changes, so bound views refresh
 * once the asynchronous load finishes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VELVERO.Annotations;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Design2.ViewModel;

public class BalancesViewModel : INotifyPropertyChanged
{
    private ServiceApi _apiServices = new();
    private ObservableCollection<Balance> _balances;
    private string _coreBalance;
    private string _coreName;
    private string _dataBalance;
    private string _dataName;
    private string _voiceBalance;
    private string _voiceName;
    private string _smsBalance;
    private string _smsName;

    public BalancesViewModel()
    {
        // Balances starts empty, so bindings have a non-null list before the load completes.
        // GetBalances is not awaited, so the constructor returns before any data arrives.
        Balances = new ObservableCollection<Balance>();

        GetBalances();
    }

    private async void GetBalances()
    {
        var result = await _apiServices.GetBalancesTask();
        // A null result leaves every property at its previous value.
        if (result == null) return;

        // Name matches are exact, case-sensitive comparisons. An entry that matches none of them
        // appears only in Balances. If two entries share a name, the later one overwrites the
        // earlier.
        foreach (var b in result)
        {
            if (b.name == "Core Balance") { CoreBalance = b.friendlyDisplay; CoreName = b.name; }
            if (b.name == "Data") { DataBalance = b.friendlyDisplay; DataName = b.name; }
            if (b.name == "ON-NET Free Seconds") { VoiceBalance = b.friendlyDisplay; VoiceName = b.name; }
            // SMS shows the raw totalBalance, not friendlyDisplay.
            if (b.name == "SMS") { SmsBalance = b.totalBalance.ToString(); SmsName = b.name; }
        }

        // The returned collection replaces the empty one instead of being copied into it, so
        // bindings see a single Balances change.
        Balances = result;
    }

    public ObservableCollection<Balance> Balances
    {
        get => _balances;
        set
        {
            if (Equals(value, _balances)) return;
            _balances = value;
            OnPropertyChanged();
        }
    }
    public string CoreBalance
    {
        get => _coreBalance;
        set
        {
            // String == compares by value, so setting the same text again raises no event.
            if (value == _coreBalance) return;
            _coreBalance = value;
            OnPropertyChanged();
        }
    }
    public string CoreName
    {
        get => _coreName;
        set
        {
            if (value == _coreName) return;
            _coreName = value;
            OnPropertyChanged();
        }
    }
    public string DataBalance
    {
        get => _dataBalance;
        set
        {
            if (value == _dataBalance) return;
            _dataBalance = value;
            OnPropertyChanged();
        }
    }
    public string DataName
    {
        get => _dataName;
        set
        {
            if (value == _dataName) return;
            _dataName = value;
            OnPropertyChanged();
        }
    }
    public string VoiceBalance
    {
        get => _voiceBalance;
        set
        {
            if (value == _voiceBalance) return;
            _voiceBalance = value;
            OnPropertyChanged();
        }
    }
    public string VoiceName
    {
        get => _voiceName;
        set
        {
            if (value == _voiceName) return;
            _voiceName = value;
            OnPropertyChanged();
        }
    }
    public string SmsBalance
    {
        get => _smsBalance;
        set
        {
            if (value == _smsBalance) return;
            _smsBalance = value;
            OnPropertyChanged();
        }
    }
    public string SmsName
    {
        get => _smsName;
        set
        {
            if (value == _smsName) return;
            _smsName = value;
            OnPropertyChanged();
        }
    }
    
    public event PropertyChangedEventHandler PropertyChanged;
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
