/*
 * Binds one ResellerProfileVM, made in the constructor, and fills it from ServiceApi on appearing.
 */
using VELVERO.Service;
using VELVERO.ViewModel;

namespace VELVERO.Pages;

/// <summary>The signed-in reseller's profile, fetched each time the page appears.</summary>
public partial class ProfilePage : ContentPage
{
    ServiceApi _serviceApi = new ServiceApi();
    ResellerProfileVM vm;

    public ProfilePage()
    {
        InitializeComponent();
        BindingContext = vm = new ResellerProfileVM();
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // A null reply sets the profile to null instead of throwing, which clears any profile
        // shown before.
        vm.ResellerProfile = (await _serviceApi.GetResellerProfileDetails())?.ResellerProfile;
    }
}
