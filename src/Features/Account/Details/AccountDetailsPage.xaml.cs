/*
 * Shows the subscriber's profile image and account items, lets the user replace the image from the
 * camera or gallery, and handles navigation away. A chosen photo is read fully into memory,
 * Base64-encoded and posted as a multipart field with the stored session id. The reply's session
 * id and image URL replace the values in Settings, the image is reloaded and the image-loading
 * cache is cleared. Tapping the roaming item opens the roaming page, and the back button or a
 * button can reset the app to a new shell.
 */
using VELVERO.Helpers;
using VELVERO.Models;

using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using FFImageLoading;

namespace VELVERO.Features.Account.Details;

public partial class AccountDetailsPage : ContentPage
{
    public AccountDetailsViewModel ViewModel;

    public AccountDetailsPage()
	{
        InitializeComponent();

        // The stored URL is shown before the view model is created.
        ProfileImage.Source = Settings.imageUrl;
        BindingContext = ViewModel = new AccountDetailsViewModel();
    }

    private async void OnTapGestureRecognizerTappedTakePhoto(object sender, EventArgs e)
    {
        // The sheet returns the tapped button's text, so Cancel or dismissal matches neither
        // literal and nothing happens.
        string action = await DisplayActionSheet("ADD PROFILE IMAGE", "Cancel", null, "Take a Picture", "Select from Gallery");
        if (action == "Take a Picture")
        {
            TakePhoto();
        }

        if (action == "Select from Gallery")
        {
            SelectFromGallery();
        }
    }

    private async void SelectFromGallery()
    {
        if (!MediaPicker.Default.IsCaptureSupported)
        {

            await DisplayAlert("Permission Error", ":( Permission not granted to photos.", "OK");
            return;
        }
        var photo = await Microsoft.Maui.Media.MediaPicker.Default.PickPhotoAsync();
        if (photo == null)
            return;
        var stream = await photo.OpenReadAsync();

        // The buffer is sized from the stream's length, so the stream must report a length, and
        // the int cast caps the read below 2 GB.
        byte[] bytes = new byte[stream.Length];
        await stream.ReadExactlyAsync(bytes, 0, (int)stream.Length);
        string base64 = Convert.ToBase64String(bytes);
        UploadFileToService(base64);
    }
    private async void TakePhoto()
    {
        if (!MediaPicker.Default.IsCaptureSupported)
        {

            DisplayAlert("No Camera", ":( No camera available.", "OK");
            return;
        }
        var photo = await MediaPicker.Default.CapturePhotoAsync();
        if (photo == null)
            return;
        var stream = await photo.OpenReadAsync();

        byte[] bytes = new byte[stream.Length];
        await stream.ReadExactlyAsync(bytes, 0, (int)stream.Length);
        string base64 = Convert.ToBase64String(bytes);
        UploadFileToService(base64);
    }


    /// <summary>
    /// Callers do not await this method, and any exception from the request or parsing returns
    /// early, leaving Settings and the image unchanged.
    /// </summary>
    public async void UploadFileToService(string base64)
    {
        using (var client = new HttpClient())
        {
            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
            var form = new MultipartFormDataContent
                {
                    { new StringContent(base64), "ImageData" }
                };
            SubscriberSessionData session;
            try
            {
                var httpResponse = await client.PostAsync(Constants.ApiAddress + "uploadPicture", form);
                var jsonContent = await httpResponse.Content.ReadAsStringAsync();
                // A body that deserializes to null skips every update below.
                session = JsonConvert.DeserializeObject<SubscriberSessionData>(jsonContent);
            }
            catch (Exception)
            {
                return;
            }
            if (session != null)
            {
                // Later requests send the new session id from this response.
                Settings.sessionId = session.id;
                Settings.imageUrl = session.imageUrl;
                ProfileImage.Source = Settings.imageUrl;

                // All cache levels are cleared so an image at an unchanged URL is fetched again
                // instead of reusing the cached copy.
                await ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);
            }
        }
    }


    private async void StoreListView_OnItemTapped(object sender, EventArgs e)
    {
        // The item's data comes from the tapped view's binding context, and only the item named
        // "Roaming Status" navigates.
        var view = sender as Element;
        var binding = (view as View)?.BindingContext;
        var account = (binding as DataItem);
        if (account.Name == "Roaming Status")
        {
            await Navigation.PushAsync(new RoamingPage());
        }
    }

    protected override bool OnBackButtonPressed()
    {
        var manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var version = Microsoft.Maui.Devices.DeviceInfo.Version;
        // For this manufacturer on major version below 7, the main page is replaced and true
        // consumes the press; otherwise default handling runs and false is returned.
        if (manufacturer == "HUAWEI")
        {
            if (version.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new AppShell());

                return true;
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

    private void ButtonOnclick(object sender, EventArgs e)
    {
        // Replacing MainPage discards the whole current navigation stack.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }
}
