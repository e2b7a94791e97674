/*
 * Lets the user take or pick a photo for the back of a guardian's ID document and upload it for
 * the current KYC subscriber. The button handler shows an action sheet and hands off to TakePhoto
 * or SelectFromGallery. Each of these reads the whole image, base64-encodes it and calls
 * UploadFileToService. That method posts the image as the multipart field ImageData to the
 * uploadOmang endpoint, using headers built from Settings. On a non-null parsed reply the page
 * shows the returned back-image URL, and dismissing the success alert runs OkAction, which moves
 * on to UploadPhotoPage.
 */
using System;
using System.Net.Http;
using Acr.UserDialogs;
using VELVERO.Helpers;
using VELVERO.Models;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using FFImageLoading;
using FFImageLoading.Cache;
using FFImageLoading.Maui;
using Application = Microsoft.Maui.Controls.Application;
using NavigationPage = Microsoft.Maui.Controls.NavigationPage;
using VELVERO.Features.KYC.SubscriberReg.Minor;

namespace VELVERO.Features.KYC.SubscriberReg.Minor;

public partial class UploadBackIdPage
{
    public UploadBackIdPage()
    {
        InitializeComponent();
        // This placeholder stays until a successful upload replaces it with the server's image
        // URL.
        this.IncidentImage.Source = "addpassportback.png";
    }

   

    async void Upload_OnClicked(object sender, EventArgs e)
    {
        // Cancelling or dismissing the sheet returns a value that matches neither option, so
        // nothing happens.
        string action = await DisplayActionSheet("ADD OMANG/ PASSPORT", "Cancel",null, "Take a Picture","Select from Gallery");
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
        if (MediaPicker.IsCaptureSupported)
        {
            FileResult photo = await MediaPicker.PickPhotoAsync();
            if (photo != null)
            {
                var stream = await photo.OpenReadAsync();
                // The buffer is sized from the stream length and then filled completely, so a
                // 3,000,000-byte photo becomes a 4,000,000-character base64 string.
                byte[] bytes = new byte[stream.Length];
                await stream.ReadExactlyAsync(bytes, 0, (int)stream.Length);
                string base64 = Convert.ToBase64String(bytes);
                UploadFileToService(base64);
            }
        }
        else
        {
            await DisplayAlert("Permission Error", ":( Permission not granted to photos.", "OK");
        }
    }

    async void TakePhoto()
    {
        if (MediaPicker.IsCaptureSupported)
        {
            FileResult photo = await MediaPicker.CapturePhotoAsync();
            if (photo != null)
            {
                var stream = await photo.OpenReadAsync();
                byte[] bytes = new byte[stream.Length];
                await stream.ReadExactlyAsync(bytes, 0, (int)stream.Length);
                string base64 = Convert.ToBase64String(bytes);
                // These methods are async void, so the upload is started without being awaited by
                // the click handler.
                UploadFileToService(base64);
            }
        }
        else
        {
            DisplayAlert("No Camera", ":( No camera available.", "OK");
        }
    }

    public async void UploadFileToService(string base64)
    {
        // Every FFImageLoading cache is cleared before and after the upload, so the image shown
        // afterwards is loaded afresh rather than taken from the cache.
        await ImageService.Instance.InvalidateCacheAsync(CacheType.All);
        string msisdn = Settings.kycSubscriberNumber;
        using (HttpClient client = new HttpClient())
        {
            client.DefaultRequestHeaders.UserAgent.Clear();
            client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
            client.DefaultRequestHeaders.Add("SubscriberNumber", msisdn);
            // The guardian and Face values are fixed, so every upload from this page is sent as
            // the guardian's BACK image.
            client.DefaultRequestHeaders.Add("guardian", "true");
            client.DefaultRequestHeaders.Add("Face","BACK");
       
            var multiForm = new MultipartFormDataContent
            {
                {new StringContent(base64), "ImageData"},
            };
            UserDialogs.Instance.ShowLoading("Uploading...");
            string val;
            try
            {
                // The body is read whatever the HTTP status; only a thrown exception such as a
                // network failure takes the error path here.
                var request = await client.PostAsync(Constants.ApiAddress + "uploadOmang", multiForm);
                val = await request.Content.ReadAsStringAsync();
            }
            catch (Exception requestException)
            {
                Console.WriteLine(requestException);
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Image was not uploaded, Please try again", "Error",
                    "Ok");
                return;
            }

            // The loading dialog is hidden once the response is read or the request fails.
            UserDialogs.Instance.HideLoading();
            try
            {
                // A body of "null" gives a null result and the "not uploaded" alert, while
                // malformed JSON throws and reaches the catch below.
                KYCSubscriber result = JsonConvert.DeserializeObject<KYCSubscriber>(val);
                if (result != null)
                {
                    this.IncidentImage.Source = result.guardianIdentityImageUrlBack;
                    await ImageService.Instance.InvalidateCacheAsync(CacheType.All);
                    
                    var alertConfig = new AlertConfig();
                    alertConfig.SetMessage("ID Image was successfully uploaded");
                    alertConfig.SetTitle("Success");
                    alertConfig.SetOkText("Ok");
                    // OkAction, and so the navigation to the next step, runs only when the user
                    // taps Ok on the success alert.
                    alertConfig.SetAction(OkAction);
                    UserDialogs.Instance.Alert(alertConfig);
                }
                else
                {
                    UserDialogs.Instance.Alert("Image was not uploaded", "Error", "Ok");
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                UserDialogs.Instance.Alert("Image was not uploaded, Please try again", "Error",
                    "Ok");
            }
        }
    }

    async void OkAction()
    {
        string device = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        // On a HUAWEI device with OS major version below 7 (e.g. 6.0), the whole MainPage is
        // replaced by a new NavigationPage, which drops the back stack. Every other device pushes
        // UploadPhotoPage onto the current stack.
        if (device == "HUAWEI")
        {
            if (version.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new UploadPhotoPage());
            }
            else
            {
                await this.Navigation.PushAsync(new UploadPhotoPage());
            }
        }
        else
        {
             await this.Navigation.PushAsync(new UploadPhotoPage()); 
        }
    }

    void OnTapGestureRecognizerTappedTakePhoto(System.Object sender, System.EventArgs e)
    {
    }
}
