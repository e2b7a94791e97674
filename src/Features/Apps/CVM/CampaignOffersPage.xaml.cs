/*
 * Lists campaign offers through a CampaignOffersViewModel and opens SelectedPackagePage for a
 * tapped package, either pushing it or replacing the main page depending on the device.
 */
using System;
using System.Threading.Tasks;
using VELVERO.Features.Apps.CVM.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using VELVERO.Models;
namespace VELVERO.Features.Apps.CVM
{
    public partial class CampaignOffersPage : ContentPage
    {
        public CampaignOffersViewModel ViewModel;
        public CampaignOffersPage()
        {
            InitializeComponent();
            // The same instance is kept in ViewModel for direct access.
            BindingContext = ViewModel = new CampaignOffersViewModel();
        }
        private async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A tapped item that is not a CVMPackage becomes null and is still passed on.
            var item = e.Item as CVMPackage;
            await Navigate(item);
        }
        private async Task Navigate(CVMPackage item)
        {
            var manufacturer = DeviceInfo.Manufacturer;
            var version = DeviceInfo.Version;
            if (manufacturer == "HUAWEI")
            {
                // HUAWEI below major version 7, e.g. 6.0, replaces the main page, dropping the
                // back stack; 7.0 and later push.
                if (version.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(new SelectedPackagePage(item, "campagnoffer"));
                }
                else
                {
                    await Navigation.PushAsync(new SelectedPackagePage(item, "campagnoffer"));
                }
            }
            else
            {
                await Navigation.PushAsync(new SelectedPackagePage(item, "campagnoffer"));
            }
        }
    }
}
