/*
 * Shows the offers of one offer group in a picker, displays the price of the chosen offer and
 * sends a purchase for it through ServiceApi.BuyTask. When Settings.disableRecharge is true, the
 * stored core balance is compared with the offer's bundlePrice first, and an alert replaces the
 * purchase if funds are short. Back presses on some devices reset the app to a fresh AppShell.
 */
using VELVERO.Models;
using VELVERO.Service;
using VELVERO.Helpers;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace VELVERO.Features.Shop.Prepaid.Mobile;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BuyDetailsPage : ContentPage
{
    private ServiceApi _apiServices = new ServiceApi();

    /// <summary>
    /// Maps picker names back to Offer objects; assigned only when the constructor receives a
    /// non-null Offers collection.
    /// </summary>
    public ICollection<Offer> currentBundleList;

    public BuyDetailsPage(OffersParent offer)
    {

        InitializeComponent();
        // With null Offers the title, list and picker all stay unset.
        if (offer.Offers != null)
        {
            Title = offer.groupName;
            currentBundleList = offer.Offers;

        AssignToUi(offer);
            BundleAmount.Text = "0.0"; 
        
        }
        

    }
 

    public void AssignToUi(OffersParent offer)
    {
        List<string> names = new List<string>();

        // The picker holds names only, so later lookups match by name and duplicate names resolve
        // to the first offer.
        foreach (Offer offer1 in offer.Offers)
        {
            names.Add(offer1.name);
        }
        selectBundleCombo.ItemsSource = names;
    }

    private async void BuyButton_OnClicked(object sender, EventArgs e)
    {
        var checkTransaction = Settings.disableRecharge;
        string name = selectBundleCombo.SelectedItem.ToString();
        Offer offer = currentBundleList.FirstOrDefault(a => a.name == name);
        // The balance is stored as text and parsed with the invariant culture, so "12.50" reads as
        // 12.5 on any device locale.
        double amount = Double.Parse(Settings.CoreBalanceAmount, CultureInfo.InvariantCulture);
        double otherDouble = offer.bundlePrice;

        // Example: balance 10.0 and bundlePrice 12.5 shows the alert and sends nothing; with the
        // flag false no balance check happens.
        if (checkTransaction)
        {
            if (amount < otherDouble)
            {
                await DisplayAlert("Error", "You do not have enough funds to purchase this bundle, please recharge and try again", "Ok");
            }
            else
            {
                Buy buy = new Buy()
                {
                    offerId = offer.id.ToString()
                };


                await _apiServices.BuyTask( buy);



            }

        }
        else
        {
            Buy buy = new Buy()
            {
                offerId = offer.id.ToString()
            };



            await _apiServices.BuyTask(buy);


        }



    }

    private void SelectBundleCombo_OnSelectionChanged(object sender, EventArgs e)
    {
        string name = selectBundleCombo.SelectedItem.ToString();
        Offer offer = currentBundleList.FirstOrDefault(a => a.name == name);
        // Displays moneyPrice, while the purchase check compares against bundlePrice.
        BundleAmount.Text = offer.moneyPrice;
        BuyBundleBtn.IsEnabled = true;
    }

    private void ButtonOnclick(object sender, EventArgs e)
    {

        Application.Current.MainPage = new NavigationPage(new AppShell());

    }
    protected override bool OnBackButtonPressed()
    {
        var type = DeviceInfo.Manufacturer;
        var systemOs = DeviceInfo.Version;

        // HUAWEI devices below OS major version 7 get a new AppShell and return true to consume
        // the press; all others use default handling.
        if (type == "HUAWEI")
        {
            if (systemOs.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new AppShell()); return true;
            }
            else
            {

                base.OnBackButtonPressed();
                return false;
            }

        }
        else
        {

            base.OnBackButtonPressed();
            return false;
        }
    }

}
