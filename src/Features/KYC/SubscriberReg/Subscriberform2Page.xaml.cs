/*
 * Lets the user photograph or pick an image of an identity document and uploads it, then moves on
 * to SubscriberBackPage. Upload_OnClicked sends the choice to TakePhoto or SelectFromGallery,
 * which read the image fully into memory and pass its base64 text to UploadFileToService. That
 * method posts the image as multipart form data with Settings.sessionId and
 * Settings.kycSubscriberNumber as headers, so both must be set first. On success it shows the
 * returned image URL, and OkAction navigates once the user dismisses the alert.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Acr.UserDialogs;
using VELVERO.Helpers;
using VELVERO.Models;
using FFImageLoading;
using FFImageLoading.Cache;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Mopups.Services;
using Newtonsoft.Json;
using Stream = System.IO.Stream;

namespace VELVERO.Features.KYC.SubscriberReg;

public partial class Subscriberform2Page : ContentPage
{
    public Subscriberform2Page()
    {
        InitializeComponent();
        // The placeholder stays until a successful upload replaces it with the server's image URL.
        IncidentImage.Source = "addpassport.png";
    }

    async void Upload_OnClicked(object sender, EventArgs e)
    {
        var action = await DisplayActionSheet("ADD OMANG/ PASSPORT", "Cancel", null, "Take a Picture",
            "Select from Gallery");
        // Cancel returns a value matching neither choice, so nothing happens.
        if (action == "Take a Picture")
        {
            TakePhoto();
        }

        if (action == "Select from Gallery")
        {
            SelectFromGallery();
        }
    }

    async void SelectFromGallery()
    {
        if (!MediaPicker.IsCaptureSupported)
        {
            await DisplayAlert("Permission Error", ":( Permission not granted to photos.", "OK");
            return;
        }

        var photo= await MediaPicker.PickPhotoAsync();
        if (photo == null)
            return;

        var stream = await photo.OpenReadAsync();
        // The buffer is sized from stream.Length, so the whole image is held in memory. Base64
        // adds about a third, so a 3 MB photo becomes a 4 MB string.
        var bytes = new byte[stream.Length];
        await stream.ReadExactlyAsync(bytes, 0, (int) stream.Length);
        var img = Convert.ToBase64String(bytes);
        UploadFileToService(img);
    }

    async void TakePhoto()
    {
        if (MediaPicker.IsCaptureSupported)
        {
            var photo = await MediaPicker.CapturePhotoAsync(new MediaPickerOptions());
            if (photo == null)
                return;

            var stream = await photo.OpenReadAsync();
            var bytes = new byte[stream.Length];
            await stream.ReadExactlyAsync(bytes, 0, (int) stream.Length);
            var img = Convert.ToBase64String(bytes);
            UploadFileToService(img);
        }
        else
        {
            DisplayAlert("No Camera", ":( No camera available.", "OK");
        }
    }

    public async void UploadFileToService(string base64)
    {
        // Clearing every FFImageLoading cache here and again after the new source is set makes the
        // displayed image load fresh rather than from a cached copy.
        await ImageService.Instance.InvalidateCacheAsync(CacheType.All);
        var subNumber = Settings.kycSubscriberNumber;
        var handler = new HttpClientHandler();

        
        using var client = new HttpClient(handler);
        client.DefaultRequestHeaders.UserAgent.Clear();
        client.DefaultRequestHeaders.Add("sessionId",Settings.sessionId);
        client.DefaultRequestHeaders.Add("SubscriberNumber", subNumber);
        // Face is fixed to FRONT for this page's upload.
        client.DefaultRequestHeaders.Add("Face", "FRONT");

        // The base64 text travels as one form field named ImageData.
        var formContent = new MultipartFormDataContent
        {
            {new StringContent(base64), "ImageData"}
        };
        UserDialogs.Instance.ShowLoading("Uploading...");
        HttpResponseMessage result;
        try
        {
            // Only transport failures throw into this catch. An HTTP error status still returns a
            // response and goes on to parsing.
            result = await client.PostAsync(Constants.ApiAddress+"uploadOmang", formContent);
        }
        catch (Exception)
        {
            UserDialogs.Instance.HideLoading();
            UserDialogs.Instance.Alert("Image was not uploaded, please try again", "Error", "Ok");
            return;
        }
        UserDialogs.Instance.HideLoading();
        var data="";
        // The body is read whatever the status code. A body that isn't KYCSubscriber JSON either
        // throws into the catch below or yields null.
        data = result.Content.ReadAsStringAsync().Result;
        try
        {
            var myObject = JsonConvert.DeserializeObject<KYCSubscriber>(data);
            // DeserializeObject gives null for an empty or "null" body, which is reported as a
            // failed upload.
            if (myObject!=null)
            {
                IncidentImage.Source = myObject.identityImageUrl;
                await ImageService.Instance.InvalidateCacheAsync(CacheType.All);
                var alertConfig = new AlertConfig();
                alertConfig.SetMessage("ID Image was successfully uploaded");
                alertConfig.SetTitle("Success");
                alertConfig.SetOkText("Ok");
                // Navigation to the back-of-document step waits until the user taps Ok.
                alertConfig.SetAction(OkAction);
                UserDialogs.Instance.Alert(alertConfig);
            }
            else
            {
                UserDialogs.Instance.Alert("Image was not uploaded", "Error", "Ok");
            }
        }
        catch (Exception)
        {
            UserDialogs.Instance.Alert("Image was not uploaded, please try again", "Error", "Ok");
        }
    }

    async void OkAction()
    {
        var manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        // On HUAWEI devices with an OS major version below 7, the app's main page is replaced with
        // a new navigation stack rather than pushed, so Back cannot return here. For example,
        // version 6.0 resets the stack, while 9.0 pushes.
        if (manufacturer=="HUAWEI")
        {
            if (version.Major<7)
            {
                Application.Current.MainPage = new NavigationPage(new SubscriberBackPage());
            }
            else
            {
                await Navigation.PushAsync(new SubscriberBackPage());
            }
        }
        else
        {
            await Navigation.PushAsync(new SubscriberBackPage());
        }
    }

    void OnTapGestureRecognizerTappedTakePhoto(object sender, EventArgs e)
    {
       
    }
}
