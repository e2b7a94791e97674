/*
 * Loads the campaign offers once, from the constructor, and swaps the returned collection into
 * Packages. The setter notifies the page; until the call completes, the list is the empty
 * collection created with the field.
 */
using System.Collections.ObjectModel;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.CVM.ViewModels;

/// <summary>
/// The campaign offers listed by CampaignOffersPage.
/// </summary>
public class CampaignOffersViewModel : VELVERO.ViewModel.BaseViewModel
{
    ServiceApi _apiServices = new ServiceApi();

    private ObservableCollection<CVMPackage> _packages = new ObservableCollection<CVMPackage>();
    public ObservableCollection<CVMPackage> Packages
    {
        get => _packages;
        set { _packages = value; OnPropertyChanged(); }
    }

    public CampaignOffersViewModel()
    {
        GenerateData();
    }

    /// <summary>
    /// This is async void, so the constructor returns before the data arrives and only the setter's
    /// notification updates the page.
    /// </summary>
    public async void GenerateData() => Packages = await _apiServices.GetCVMCampaignOffersTask();
}
