/*
 * Loads Showmax packages from the service API, tags each one with a package name chosen from its
 * offer code, and exposes the result as a bindable collection. The constructor starts the load.
 * When the awaited call returns, the whole collection is swapped in through the Showmax setter,
 * which raises PropertyChanged so bound views refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Newtonsoft.Json;
using System.Collections.ObjectModel;
using VELVERO.Annotations;
using VELVERO.Models;

namespace VELVERO.Features.Apps.Showmax;

public class ViewModel : INotifyPropertyChanged{


    private ObservableCollection<ShowmaxPackage> _showmax;
    public ObservableCollection<ShowmaxPackage> Showmax {
        get { return _showmax; }
        set {
            // Assigning the same instance again raises no notification.
            if (Equals(value, _showmax)) return;
            _showmax = value;
            OnPropertyChanged();
        }
    }

    Service.ServiceApi _apiServices = new Service.ServiceApi();


    public ViewModel()
    {
        // Starts with an empty collection so Showmax is non-null until the fetch finishes.
        Showmax = new ObservableCollection<ShowmaxPackage>();
        GenerateData();
    }

    public async void GenerateData()
    {
        ObservableCollection<ShowmaxPackage> showmaxPackages = new ObservableCollection<ShowmaxPackage>();
        showmaxPackages = await _apiServices.GetShowmaxPackagesTask();
        foreach(ShowmaxPackage package in showmaxPackages)
        {
            // Three known offer codes each get their own name; any other code, such as 1234, gets
            // the default name.
            if (package.c1OfferCode == 6876)
            {
                package.packagename = "smallxpackage";
            }
            else if (package.c1OfferCode == 6877)
            {
                package.packagename = "mediumxpackage";
            }
            else if (package.c1OfferCode == 6878)
            {
                package.packagename = "proxpackage";
            }
            else
            {
                package.packagename = "showmaxdefault";
            }
        }

        Showmax = showmaxPackages;

    }

    public event PropertyChangedEventHandler? PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

}
