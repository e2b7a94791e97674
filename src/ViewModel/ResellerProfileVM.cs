/*
 * Holds a reseller profile for binding and raises PropertyChanged on every assignment, even when
 * the same object is assigned again.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VELVERO.Helpers;
using VELVERO.Service;

namespace VELVERO.ViewModel;
using Models;

public class ResellerProfileVM : INotifyPropertyChanged
{
    
    private ResellerProfile _resellerProfile;

    public ResellerProfile ResellerProfile
    {
        get => _resellerProfile;
        set 
        {
            _resellerProfile = value;
            OnPropertyChanged(nameof(ResellerProfile));
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private ServiceApi _apiServices = new ServiceApi();

    public ResellerProfileVM()
    {
    }
    
}
