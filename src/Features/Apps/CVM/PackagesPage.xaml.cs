/*
 * Lists packages, opens a detail page for a tapped one, and reloads the list from the sort
 * picker's choice. The constructor makes one view model the binding context, so taps and picker
 * changes act on that same instance.
 */
using VELVERO.Features.Apps.CVM.ViewModels;
using VELVERO.Models;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Devices;

namespace VELVERO.Features.Apps.CVM;

public partial class PackagesPage : ContentPage
{
    public PackagesViewModel ViewModel;
    public string getSelection;

    public PackagesPage()
    {
        InitializeComponent();

        // Sharing one instance means the loader calls made from the picker change what the XAML
        // bindings show.
        BindingContext = ViewModel = new PackagesViewModel();
    }

    
    private async void ListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        // The tapped view's BindingContext is its row's package. Any other context yields null,
        // which is still passed on.
        var item = ((sender as Element) as View)?.BindingContext as CVMPackage;

        await Navigate(item);
    }

    private async Task Navigate(CVMPackage item)
    {
        var manufacturer = DeviceInfo.Manufacturer; // Gets the device manufacturer.

        #region SeHuaweiBackup
        var version = DeviceInfo.Version; // Gets the Android version.

        // On HUAWEI devices below major version 7, the main page is replaced by a new navigation
        // root, dropping the back stack. Every other device pushes the detail page.
        if (manufacturer == "HUAWEI")
            if (version.Major < 7)

            {
                Application.Current.MainPage = new NavigationPage(new SelectedPackagePage(item, "rewardscatalog"));
            }
            else
            {
                await Navigation.PushAsync(new SelectedPackagePage(item, "rewardscatalog"));
            }
        else
            await Navigation.PushAsync(new SelectedPackagePage(item, "rewardscatalog"));
        #endregion


    }

    private void SortMethod_OnSelectionChanged(object sender, EventArgs e)
    {
        var picker = sender as Picker;
        if (picker != null)
        {
            // Index -1 means nothing is selected, so returning here avoids calling ToString on a
            // null SelectedItem.
            if (picker.SelectedIndex == -1)
            {
                return;
            }

            string relation = (picker.SelectedItem).ToString();

            getSelection = relation;

            
            // These must match the Picker's Items strings in the XAML exactly; any other
            // text reloads nothing.
            if (getSelection == "All offers") { 
                ViewModel.getPackages(); 
            }

            if (getSelection == "1 day validity offers") { 
                ViewModel.getPackages1day();
            }

            if (getSelection == "1 week validity offers") { 
                ViewModel.getPackages1week();
            }

            if (getSelection == "2 weeks validity offers") { 
                ViewModel.getPackages2weeks();
            }

            


        }
    }


}
