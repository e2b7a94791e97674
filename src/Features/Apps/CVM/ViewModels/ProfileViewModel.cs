using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Apps.CVM.ViewModels;

/// <summary>
/// The Zennodor profile shown by ShowProfilePage (points, spin-and-win) and its unsubscribe.
/// </summary>
public class ProfileViewModel : VELVERO.ViewModel.BaseViewModel
{
    ServiceApi _apiServices = new ServiceApi();

    private CVMProfile _profile = new CVMProfile();
    public CVMProfile Profile
    {
        get => _profile;
        set { _profile = value; OnPropertyChanged(); }
    }

    public ProfileViewModel()
    {
        GenerateData();
    }

    public async void GenerateData() => Profile = await _apiServices.GetCVMProfileTask();

    public async void Unsubscribe()
    {
        CVMResponse response = await _apiServices.GetCVMUnsubscribeTask();
        // A null success means the call failed and the service has already shown its alert.
        if (response.success == null) return;
        await Application.Current.MainPage.DisplayAlert(response.success == "true" ? "Success" : "Failed To Unsubscribe", response.cvmMessage, "ok");
    }
}
