/*
 * Sets up the drawer side of a home screen. The constructor builds the view model, exposes the
 * drawer list through a public field, and shows the profile picture and phone number from
 * Settings. Menu items default to opening HomePage2Detail.
 */
using VELVERO.Helpers;

using FFImageLoading;
using FFImageLoading.Cache;
using FFImageLoading.Maui;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using System;

using Syncfusion.Maui.ImageEditor;

namespace VELVERO.Features.Design2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage2Master : ContentPage
    {
        /// <summary>
        /// Public so code holding this page can reach the drawer list.
        /// </summary>
        public ListView ListView;
        public ListView SecListView;
        public HomePage2Master()
        {
            InitializeComponent();

            BindingContext = new HomePage2MasterViewModel();
            ListView = NavigationDrawerList;
            
            ProfileImageDrawer.Source = Settings.imageUrl;

            // Drops every FFImageLoading cache type, memory and disk.
            ImageService.Instance.InvalidateCacheAsync(CacheType.All);
            PhoneNumber.Text = Settings.subscriberId;
        }

        void Selected_Menu_Tapped(object sender, SelectedItemChangedEventArgs e)
        {
        }
    }
    public class HomePage2MenuItem
    {
        public HomePage2MenuItem()
        {
            // Callers may overwrite TargetType after construction.
            TargetType = typeof(HomePage2Detail);
        }
        public int Id { get; set; }
        public string Title { get; set; }
        public string Image { get; set; }
        public Type TargetType { get; set; }
    }


}
