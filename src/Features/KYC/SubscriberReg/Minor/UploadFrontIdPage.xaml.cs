/*
 * Lets the user take or pick a photo of an ID front and posts it as base64 to the uploadOmang
 * endpoint, tagged with session, subscriber, guardian and face headers. Upload_OnClicked sends the
 * action-sheet choice to the camera or gallery method. Both read the whole image into memory and
 * pass the base64 string to UploadFileToService. If the reply deserializes to a non-null
 * KYCSubscriber, the page shows the returned guardian image URL, and the success alert's Ok moves
 * on to UploadBackIdPage. The session ID and subscriber number come from Settings.
 */
using System;
using System.Net.Http;
using Microsoft.Maui.Controls;
using VELVERO.Features.KYC.SubscriberReg.Minor;
using Microsoft.Maui.Controls.Internals;
using VELVERO.Helpers;
using VELVERO.Models;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

namespace VELVERO.Features.KYC.SubscriberReg.Minor
{
    public partial class UploadFrontIdPage : ContentPage
    {
        public UploadFrontIdPage()
        {
            InitializeComponent();
            // The placeholder image stays until a successful upload swaps in the URL returned by
            // the service.
            IncidentImage.Source = "addpassport.png";
        }

        async void Upload_OnClicked(object sender, EventArgs e)
        {
            string? action = await DisplayActionSheet("ADD OMANG/ PASSPORT", "Cancel", null, "Take a Picture", "Select from Gallery");

            // Cancel or a dismissed sheet matches no case, so nothing happens.
            switch (action)
            {
                case "Take a Picture":
                    // These async void methods are not awaited, so the click handler returns while
                    // the photo flow keeps running.
                    TakePhoto();
                    break;
                case "Select from Gallery":
                    SelectFromGallery();
                    break;
            }
        }

        async void SelectFromGallery()
        {
            if (!MediaPicker.IsCaptureSupported)
            {
                await DisplayAlert("Permission Error", ":( Permission not granted to photos.", "OK");
                return;
            }
            var photo = await MediaPicker.PickPhotoAsync();
            // A null result means the user left the picker without choosing, so there is nothing
            // to upload.
            if (photo == null) return;

            var filePath = await photo.OpenReadAsync();
            // The whole stream is buffered in memory; the read waits until the buffer is full.
            byte[] bytes = new byte[filePath.Length];
            await filePath.ReadExactlyAsync(bytes, 0, (int)filePath.Length);
            // Base64 adds a third to the size: a 3,000,000-byte photo becomes a
            // 4,000,000-character string.
            string base64 = System.Convert.ToBase64String(bytes);
            UploadFileToService(base64);
        }
        async void TakePhoto()
        {
            if (!MediaPicker.IsCaptureSupported)
            {
                // The alert is discarded rather than awaited, so the method returns while the
                // alert is still showing.
                _ = DisplayAlert("No Camera", ":( No camera available.", "OK");
                return;
            }
            var photo = await MediaPicker.CapturePhotoAsync();
            // A null result means the user closed the camera without taking a photo.
            if (photo == null) return;

            var filePath = await photo.OpenReadAsync();
            byte[] bytes = new byte[filePath.Length];
            await filePath.ReadExactlyAsync(bytes, 0, (int)filePath.Length);
            string base64 = System.Convert.ToBase64String(bytes);
            UploadFileToService(base64);
        }

        public async void UploadFileToService(String base64)
        {
            // Every FFImageLoading cache is cleared before the request, and again once the
            // returned URL has been set on the image.
            await FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);

            string subscriberNumber = Settings.kycSubscriberNumber;

            using (var client = new HttpClient())
            {
                // The User-Agent header is emptied, so the request goes out without one.
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.Add("sessionId", Settings.sessionId);
                client.DefaultRequestHeaders.Add("SubscriberNumber", subscriberNumber);
                // These two headers are fixed strings and are the same on every upload from this
                // page.
                client.DefaultRequestHeaders.Add("guardian", "true");
                client.DefaultRequestHeaders.Add("Face", "FRONT");
                // The image is sent as a plain string part named ImageData, not as a file part.
                var content = new MultipartFormDataContent
                {
                    {new StringContent(base64), "ImageData"},
                };

                // If the request fails, the loading overlay is hidden and the upload is reported as
                // failed.
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Uploading...");
                string FileResult;
                try
                {
                    // A non-success status code does not throw here; whatever body comes back is
                    // handed to the deserializer below.
                    HttpResponseMessage response = await client.PostAsync(Constants.ApiAddress + $"uploadOmang", content);
                    FileResult = await response.Content.ReadAsStringAsync();
                }
                catch (Exception)
                {
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    Acr.UserDialogs.UserDialogs.Instance.Alert("Image was not uploaded, please try again", "Error", "Ok");
                    return;
                }
                // The overlay is hidden before parsing, so the success or error alert is not
                // hidden behind it.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                try
                {
                    KYCSubscriber kycSubscriber =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<KYCSubscriber>(FileResult);
                    // A null or empty body deserializes to null; malformed JSON throws and is
                    // caught below.
                    if (kycSubscriber != null)
                    {
                        IncidentImage.Source = kycSubscriber.guardianIdentityImageUrl;
                        await FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);

                        // OkAction runs only after the user taps Ok on this alert.
                        Acr.UserDialogs.UserDialogs.Instance.Alert(new Acr.UserDialogs.AlertConfig()
                            .SetMessage("ID Image was successfully uploaded")
                            .SetTitle("Success")
                            .SetOkText("Ok")
                            .SetAction(OkAction)
                        );
                    }
                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Alert("Image was not uploaded", "Error", "Ok");
                    }
                }
                catch (Exception ex)
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert("Image was not uploaded, please try again", "Error", "Ok");
                }
            }
        }

        /// <summary>
        /// On HUAWEI devices whose OS major version is below 7, MainPage is replaced by a new
        /// NavigationPage rooted at UploadBackIdPage, which drops the current stack. On every other
        /// device the back page is pushed onto the existing stack.
        /// </summary>
        private async void OkAction()
        {
            var deviceManufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
            var deviceVersion = Microsoft.Maui.Devices.DeviceInfo.Version;

            if (deviceManufacturer == "HUAWEI")
            {
                if (deviceVersion.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(new UploadBackIdPage());
                    return;
                }
            }
            await this.Navigation.PushAsync(new UploadBackIdPage());
        }


        void OnTapGestureRecognizerTappedTakePhoto( object sender,EventArgs e)
        {
         
        }
    }
}
