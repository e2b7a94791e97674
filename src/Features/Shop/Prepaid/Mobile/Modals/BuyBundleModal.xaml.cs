/*
 * Shows a modal page for buying one bundle: it fills the name and price labels from the bundle it
 * is given, loads cards through its view model, and on confirm sends that bundle's id as the offer
 * to the purchase API.
 */
using VELVERO.ExtensionModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using VELVERO.Features.Shop.Prepaid.Mobile.ViewModels;

using Mopups.Services;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.Shop.Prepaid.Mobile.Modals;

public partial class BuyBundleModal : ContentPage, IModalPage
{
    ServiceApi _apiServices;
    public BuyViewModel ViewModel;
    public Bundle SelectedBundle;

    public BuyBundleModal(Bundle bundle)
    {
        _apiServices = new ServiceApi();
        InitializeComponent();
        BindingContext =ViewModel = new BuyViewModel();
        // A bundle is kept only when both its name and its money price are set; otherwise the
        // labels keep their XAML values and SelectedBundle stays null, so the buy button does
        // nothing.
        if(bundle.name != null && bundle.moneyPrice != null)
        {
            SelectedBundle = bundle;
            BundleAmount.Text = bundle.moneyPrice.ToString();
            BundleName.Text = bundle.name;
        }

        ViewModel.CardList();
    }

    public void Dismiss()
    {
        Navigation.PopModalAsync();
    }

    private void CancelButton_OnClicked(object? sender, EventArgs e)
    {
        Navigation.PopModalAsync();
    }

    private async void Button_OnClicked(object? sender, EventArgs e)
    {
        if (SelectedBundle != null){
            Buy buy = new() {
                offerId = SelectedBundle.id.ToString()
            };
            await _apiServices.BuyTask(buy);
        }
    }
}
