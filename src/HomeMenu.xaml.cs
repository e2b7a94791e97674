/*
 * Hosts a flyout menu: picking an entry in the menu list creates that entry's target page by
 * reflection, titles it, shows it as the detail inside a new NavigationPage and closes the flyout.
 */
using VELVERO.Features.Apps.StoreLocator;
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace VELVERO;

[global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class HomeMenu : FlyoutPage
{
    public HomeMenu()
    {
        InitializeComponent();

        this.MasterPage.ListView.ItemSelected += ListView_ItemSelected;
        NavigationPage.SetBackButtonTitle(this, string.Empty);
        NavigationPage.SetHasBackButton(this, false);
    }

    private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        HomeMenuMenuItem selectedItem = e.SelectedItem as HomeMenuMenuItem;

        if (selectedItem == null)
        {
            return;
        }
        var page = (Page)Activator.CreateInstance(selectedItem.TargetType);
        page.Title = selectedItem.Title;

       
        Detail = new NavigationPage(page);
        IsPresented = false;

        // Clearing the selection lets the same entry be picked again; it raises ItemSelected with
        // null, which the early return above ignores.
        MasterPage.ListView.SelectedItem = null;

    }

}
