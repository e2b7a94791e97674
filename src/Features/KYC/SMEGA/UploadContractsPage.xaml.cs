/*
 * Captures a contract photo with the device camera, uploads it and moves the user on based on the
 * server's reply. The constructor shows a placeholder image and pushes a PIN modal over the page.
 * Tapping upload takes a photo, reads all its bytes, Base64-encodes them and posts them as a form
 * field, with session, subscriber number and password headers read from Settings. A parsed reply
 * swaps the image for the returned URL and shows a success alert whose Ok leads to a completion
 * page. Any other reply shows the raw body and goes to the KYC menu.
 */
using System;
using System.IO;
using System.Net.Http;
using Acr.UserDialogs;
using VELVERO.Helpers;
using VELVERO.Models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using SkiaSharp;


namespace VELVERO.Features.KYC.SMEGA;

public partial class UploadContractPage : ContentPage
{
    public UploadContractPage()
    {
        InitializeComponent();
        IncidentImage.Source = "addsmega.png";
        // Delios is async void and not awaited, so the constructor returns before the PIN modal
        // appears over this page.
        Delios();
    }

    private async void Delios()
    {
        await Navigation.PushModalAsync(new NavigationPage(new SmegaPINmodal()));
    }
    
    
    
    private void Upload_OnClicked(object sender, EventArgs e)
    {
        // TakePhoto is async void, so this handler returns before the capture and upload finish.
        TakePhoto();
    }

    private async void TakePhoto()
    {
        // On a device without a capture-capable camera, an alert is shown and nothing is uploaded.
        if (!MediaPicker.IsCaptureSupported)
        {
            await DisplayAlert("No Camera", ":( No camera available.", "OK");
            return;            
        }
    
        FileResult photo = await MediaPicker.CapturePhotoAsync();
        // MediaPicker returns null when the user leaves the camera without taking a photo, so the
        // method ends without any message.
        if (photo == null)  
        {
            return;            
        }
        
        Stream stream = await photo.OpenReadAsync();
        // Sized from the stream's reported length, so the whole photo is assumed to fit in one
        // buffer under int.MaxValue bytes; the read waits until the buffer is full.
        byte[] arrImage = new byte[stream.Length];
        await stream.ReadExactlyAsync(arrImage, 0, (int)stream.Length);
        // Base64 grows the payload by about a third: a 3,000,000-byte photo becomes a
        // 4,000,000-character string.
        string base64 = System.Convert.ToBase64String(arrImage);
        UploadFileToService(base64);
    }

    public async void UploadFileToService(string base64)
    {
        // Every FFImageLoading cache tier is cleared before the upload, and again after a success,
        // so the image URL is loaded fresh rather than from a cached copy.
        await FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);
        var SubscriberNumber = Settings.kycSubscriberNumber;
        string smegapassword = Settings.SmegaPassword;

      
                 
        using (var httpClientHandler = new HttpClientHandler())
        {
            using (var client = new HttpClient(httpClientHandler))
            {
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                client.DefaultRequestHeaders.Add("SubscriberNumber", SubscriberNumber);
                client.DefaultRequestHeaders.Add("smegapassword", smegapassword);
                // The image is sent as a text form part named ImageData that holds the Base64
                // string, not as a binary file part.
                var requestContent = new MultipartFormDataContent
                {
                    { new StringContent(base64), "ImageData" }
                };
                // The loading dialog is hidden once PostAsync returns or throws; a failed request
                // shows an error and ends the upload.
                UserDialogs.Instance.ShowLoading("Uploading...");
                HttpResponseMessage upoadImageResult;
                try
                {
                    upoadImageResult = await client.PostAsync(Constants.ApiAddress + "uploadContract", requestContent);
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideLoading();
                    UserDialogs.Instance.Alert("Upload failed. Please check your connection and try again.", "Error", "Ok");
                    return;
                }
                UserDialogs.Instance.HideLoading();
                // The status code is not checked, so any body, including an error response, goes
                // to the JSON parse below.
                string resultImageContent = upoadImageResult.Content.ReadAsStringAsync().Result;
                try
                {
                    // A body that is not valid JSON for SMEGAkyc throws and lands in the catch. A
                    // literal null body deserializes to null and takes the else branch. Both paths
                    // show the raw body and open the KYC menu.
                    var jsonResult = JsonConvert.DeserializeObject<SMEGAkyc>(resultImageContent);
                    if (jsonResult != null)
                    {
                        // The page now shows the server-returned contract image instead of the
                        // placeholder.
                        IncidentImage.Source = jsonResult.contractImageUrl;
                        await FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);
                        AlertConfig config = new AlertConfig();
                        config.SetMessage("Smega Contract photo was successfully uploaded");
                        config.SetTitle("Success");
                        config.SetOkText("Ok");
                        // OkAction runs only when the user taps Ok, so the move to the completion
                        // page waits until the alert is dismissed.
                        config.SetAction(OkAction);
                        UserDialogs.Instance.Alert(config);
                    
                    }
                    else
                    {
                        UserDialogs.Instance.Alert(resultImageContent, "Error", "Ok");
                        var device = DeviceInfo.Manufacturer;
                        var os = DeviceInfo.Version;

                        // On Huawei devices whose OS major version is below 7, the root page is
                        // replaced with a new navigation stack instead of pushing a page. For
                        // example, version 6.0 takes the first branch and 9.0 takes the second.
                        if (device == "HUAWEI")
                        {
                            if (os.Major < 7)
                            {
                                Application.Current!.MainPage = new NavigationPage(new KYCMenuPage());
                            }
                            else
                            {
                                await Navigation.PushAsync(new KYCMenuPage());
                            }
                        }
                        else
                        {
                            await Navigation.PushAsync(new KYCMenuPage());

                        }
                    }
                }
                catch (Exception e)
                {
                    UserDialogs.Instance.Alert(resultImageContent, "Error", "Ok");
                    var device = DeviceInfo.Manufacturer;
                    var os = DeviceInfo.Version;

                    if (device == "HUAWEI")
                    {
                        if (os.Major < 7)
                        {
                            Application.Current!.MainPage = new NavigationPage(new KYCMenuPage());
                        }
                        else
                        {
                            await Navigation.PushAsync(new KYCMenuPage());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new KYCMenuPage());

                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same manufacturer and version split as the failure paths, but ends on the
    /// completion page instead of the KYC menu.
    /// </summary>
    private async void OkAction()
    {
        var device = DeviceInfo.Manufacturer;
        var os = DeviceInfo.Version;
        if (device == "HUAWEI")
        {
            if (os.Major < 7)
            {
                Application.Current!.MainPage = new NavigationPage(new SmegaCompletePage());
            }
            else
            {
                await Navigation.PushAsync(new SmegaCompletePage());
            }
        }
        else
        {
            await Navigation.PushAsync(new SmegaCompletePage());
        }
    }
    
    

    private void OnTapGestureRecognizerTappedTakePhoto(object sender, EventArgs e)
    {
    }
}
