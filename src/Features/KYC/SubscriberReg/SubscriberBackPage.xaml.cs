/*
 * Lets a user photograph or pick the back of an identity document, encodes it as base64 and posts
 * it to the uploadOmang endpoint with the session id and KYC subscriber number in headers. The tap
 * handler asks for a source, the capture and gallery methods turn the chosen photo into a base64
 * string, and UploadFileToService sends it and reads back a KYCSubscriber. On a non-null reply the
 * page shows the returned back-image URL, and confirming the success alert calls OkAction, which
 * moves on to Subscriberform3Page. Send or parse failures end in an error alert and leave the page
 * where it is.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Acr.UserDialogs;
using VELVERO.Helpers;
using FFImageLoading;
using FFImageLoading.Cache;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Application = Microsoft.Maui.Controls.Application;

namespace VELVERO.Features.KYC.SubscriberReg;

public partial class SubscriberBackPage : ContentPage
{
    public SubscriberBackPage()
    {
        InitializeComponent();

        // Placeholder image shown until an upload returns the stored back-image URL.
        IncidentImage.Source = "addpassportback.png";
    }

    private async void Upload_OnClicked(object sender, EventArgs e)
    {
        var upload = await DisplayActionSheet("ADD OMANG/ PASSPORT", "Cancel", null, ["Take a Picture", "Select from Gallery"]);
        // Cancel or dismissing the sheet gives a value that matches neither option, so nothing
        // runs.
        if (upload == "Take a Picture") TakePhoto();
        if (upload == "Select from Gallery") SelectFromGallery();
    }

    async void SelectFromGallery()
    {

        if (!MediaPicker.Default.IsCaptureSupported)
        {
            await DisplayAlert("Permission Error", ":( Permission not granted to photos.", "OK");
            return;
        }

        var photo = await MediaPicker.Default.PickPhotoAsync();

        if (photo == null)
            return;

        var stream = await photo.OpenReadAsync();
        // The buffer is sized from stream.Length, so the whole photo is held in memory before it
        // is encoded.
        var bytes = new byte[stream.Length];
        await stream.ReadExactlyAsync(bytes, 0, (int)stream.Length);
        string base64 = Convert.ToBase64String(bytes);
        UploadFileToService(base64);
    }

    async void TakePhoto()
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
        var bytes = new byte[stream.Length];
        await stream.ReadExactlyAsync(bytes, 0, (int)stream.Length);
        string base64 = Convert.ToBase64String(bytes);
        UploadFileToService(base64);
    }

    public async void UploadFileToService(string base64)
    {
        // Clears every FFImageLoading cache before uploading, so an image at a reused URL is
        // fetched fresh.
        await ImageService.Instance.InvalidateCacheAsync(CacheType.All);

        var SubscriberNumber = Settings.kycSubscriberNumber;

        var httpClientHandler = new HttpClientHandler();
        using (var client = new HttpClient(httpClientHandler))
        {
            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
            client.DefaultRequestHeaders.Add("SubscriberNumber", SubscriberNumber);
            // The Face header is BACK for this page's side of the document, and the base64 text
            // goes in the multipart field ImageData.
            client.DefaultRequestHeaders.Add("Face", "BACK");
            var Content = new MultipartFormDataContent {
                {new StringContent(base64), "ImageData"}
            };

            UserDialogs.Instance.ShowLoading("Uploading...");
            HttpResponseMessage response;
            try
            {
                response = await client.PostAsync(Constants.ApiAddress + "uploadOmang", Content);
            }
            catch (Exception ex)
            {
                // The loading dialog is hidden on both the failure and success paths before any
                // alert appears.
                UserDialogs.Instance.HideLoading();
                Console.WriteLine(ex);
                UserDialogs.Instance.Alert("Image was not uploaded, Please try again", "Error", "Ok");
                return;
            }
            UserDialogs.Instance.HideLoading();
            var jsonString = response.Content.ReadAsStringAsync().Result;

            try
            {
                var list = JsonConvert.DeserializeObject<Models.KYCSubscriber>(jsonString);
                if (list != null)
                {

                    IncidentImage.Source = list.identityImageUrlBack;
                    // Invalidated again after the new source is set, so a cached copy under the
                    // same URL is dropped.
                    await ImageService.Instance.InvalidateCacheAsync(CacheType.All);
                    AlertConfig alertConfig = new AlertConfig();
                    alertConfig.SetMessage("ID Image was successfully uploaded");
                    alertConfig.SetTitle("Success");
                    alertConfig.SetOkText("Ok");
                    // OkAction runs only when the success alert is confirmed, so navigation waits
                    // for the user.
                    alertConfig.SetAction(OkAction);
                    UserDialogs.Instance.Alert(alertConfig);
                }
                else UserDialogs.Instance.Alert("Image was not uploaded", "Error", "Ok");
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                UserDialogs.Instance.Alert("Image was not uploaded, Please try again", "Error", "Ok");
            }
        }
    }

    async void OkAction()
    {
        var manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var OSVer = Microsoft.Maui.Devices.DeviceInfo.Version;
        // A HUAWEI device with OS major version below 7, e.g. 6.0, gets a new NavigationPage as
        // the app root, which drops the existing back stack; a HUAWEI on version 10, or any other
        // maker, pushes onto the current stack instead.
        if (manufacturer == "HUAWEI")
        {
            if (OSVer.Major < 7)
                Application.Current.MainPage = new NavigationPage(new Subscriberform3Page());
            else
                await Navigation.PushAsync(new Subscriberform3Page());
        }
        else
        {
            await Navigation.PushAsync(new Subscriberform3Page());
        }

    }

    void OnTapGestureRecognizerTappedTakePhoto(object sender, EventArgs e)
    {

    }
}
