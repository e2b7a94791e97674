/*
 * Holds the rewards catalog for the page and reloads it on demand. The constructor starts the full
 * list, and each period method passes its period text to the service. Each result replaces
 * Packages and notifies the binding when the call completes.
 */
using System.Collections.ObjectModel;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.CVM.ViewModels;

/// <summary>
/// The rewards catalog of PackagesPage: all packages, or those of one validity period.
/// </summary>
public class PackagesViewModel : VELVERO.ViewModel.BaseViewModel
{
    ServiceApi _apiServices = new ServiceApi();

    private ObservableCollection<CVMPackage> _packages = new ObservableCollection<CVMPackage>();
    public ObservableCollection<CVMPackage> Packages
    {
        get => _packages;
        set { _packages = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// These two are plain auto-properties that raise no PropertyChanged when set.
    /// </summary>
    public bool HasError { get; set; }
    public string PaymentMethod { get; set; }

    public PackagesViewModel()
    {
        getPackages();
    }

    public async void getPackages() => Packages = await _apiServices.GetCVMPackagesTask();
    public void getPackages1day() => GetPackagesWithPeriod("1day");
    public void getPackages1week() => GetPackagesWithPeriod("1week");
    public void getPackages2weeks() => GetPackagesWithPeriod("2weeks");

    /// <summary>
    /// Each call assigns a whole new collection, so when calls overlap, the one that finishes last
    /// decides what is shown.
    /// </summary>
    private async void GetPackagesWithPeriod(string period) => Packages = await _apiServices.GetCVMPackagesWithPeriodTask(period);
}
