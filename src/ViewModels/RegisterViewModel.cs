/*
 * Holds the subscriber number, subscriber type and password entered during registration. Each
 * setter returns early on an unchanged value, so PropertyChanged fires only for real changes. The
 * login and register commands have empty bodies and are rebuilt on every property read.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using VELVERO.Annotations;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.ViewModels;

public class RegisterViewModel : INotifyPropertyChanged
{

    private String _subscriberNumber;

    private String _subscriberType;

    private String _password;


    public string SubscriberNumber
    {
        get { return _subscriberNumber; }
        set
        {
            // String equality compares contents, so typing the same text again raises no event.
            if (value == _subscriberNumber) return;
            _subscriberNumber = value;
            OnPropertyChanged(nameof(SubscriberNumber));
        }
    }
    public string SubscriberType
    {
        get { return _subscriberType; }
        set
        {
            if (value == _subscriberType) return;
            _subscriberType = value;
            OnPropertyChanged(nameof(SubscriberType));
        }
    }

    public string Password
    {
        get { return _password; }
        set
        {
            if (value == _password) return;
            _password = value;
            OnPropertyChanged(nameof(Password));
        }
    }

    /// <summary>
    /// Because this property is expression-bodied, a binding that reads it twice gets two different
    /// Command objects.
    /// </summary>
    public ICommand LoginCommand => new Command(async () =>
    {
    });

    public ICommand RegisterCommand => new Command(async () =>
    {
    });


    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }


    private ServiceApi _apiServices = new ServiceApi();

    public RegisterViewModel()
    {
            
    }
}
